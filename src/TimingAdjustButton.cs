/*
 * Stop button for the timing check: after the transition check, it ends the measurement in the
 * timing view, which opens the settings popup, then runs the inherited close animation.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>ポップアップを閉じるアニメーションに関するボタン挙動管理コントローラー</summary>
public class TimingAdjustButton : ButtonPopupCloseAnimation
{
    // 簡易的にタイミング調整が上手くいかぬ端末(特にiOSのSEキャッシュが効かないもの)のために
    // プレイヤー側で止められる選択肢を作る
    public void OnStopToClose()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }

        // チェックを止める
        SingletonBehaviour<TimingAdjustContentsView>.Instance.Close();

        OnClose(false, true, true);
    }
}
