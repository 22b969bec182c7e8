/*
 * After the transition check and click sound, opens the unlock-confirmation popup for one story
 * and passes it the major and minor ID set through SetId.
 */
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>
/// インタビュー解放用ポップアップ開くボタン
/// </summary>
public class InterviewStoryUnlockButton : SimpleBaseButton
{
    /// <summary>
    /// Both IDs default to 1, so a button that never gets SetId opens the popup for story 1-1.
    /// </summary>
    public int majorId = 1;
    public int minorId = 1;

    // ストーリーのメジャーIDとマイナーIDをセット
    public void SetId(int majorId, int minorId)
    {
        this.majorId = majorId;
        this.minorId = minorId;
    }

    public void OnOpenUnlockConfirm()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }

        // SE再生
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // インタビュー解放するための広告を見るかの確認ポップアップを開く
        var popup = PopupManager.CreatePopup("UI_Popup_InterviewStoryUnlockConfirm", false);
        popup.GetComponent<InterviewStoryUnlockConfirmContentsView>().Init(majorId, minorId);
    }
}
