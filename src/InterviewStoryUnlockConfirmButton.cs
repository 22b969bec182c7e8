/*
 * Confirm button inside the story unlock popup: after the transition check and click sound, it has
 * the linked view unlock the story, then closes the popup through the inherited close animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Casual.Advertisements;
using Dortefen.PageFlow;

/// <summary>インタビュー解放用のポップアップを閉じるボタン</summary>
public class InterviewStoryUnlockConfirmButton : ButtonPopupCloseAnimation
{
    public InterviewStoryUnlockConfirmContentsView view;

    public void OnUnlock()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }
        // SE再生
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // インタビューの解放メソッドに移行する
        view.UnlockInterviewStory();

        Close();
    }

    // ポップアップを閉じる
    public void Close()
    {
        OnClose(false, true, false);
    }
}
