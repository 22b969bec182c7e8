/*
 * Handlers for the settings screen. Each runs the transition check first, and all but the
 * alert-mute handler then play the click sound. Three of them open external pages in the browser,
 * and the wallpaper handler also logs a link event. The restore handler shows the settings view's
 * input-blocking overlay, which the purchase-close listener in SettingContentsView hides again. It
 * then asks the purchase manager to restore purchases.
 */
using UnityEngine;
using Dortefen.Analytics;
using Dortefen.PageFlow;

/// <summary>設定画面用ボタンコントローラー</summary>
public class SettingButton : SimpleBaseButton
{
    // アラート音を消す過去Ver.では使われているメソッドなので残しておく
    public void OnSetAlertMute()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }
    }

    // ポータルページを開く
    public void OnOpenDalbeZoUrl()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }

        // SE再生
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // The browser opens outside the app, and the handler returns without waiting.
        Application.OpenURL("http://portal.example/r/");
    }

    // 壁紙ダウンロードページを開く
    public void OnBgDownloadUrl()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }

        // SE再生
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // 統計情報タグ
        SimpleGoogleAnalytics.Instance.TrackEvent("Link", string.Empty, "Wallpaper", 0);

        Application.OpenURL("http://portal.example/_cms-resource_/wallpapers/wallpresent.html");
    }

    // 利用規約ページを開く
    public void OnOpenTermUrl()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }

        // SE再生
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        Application.OpenURL("http://portal.example/_cms-resource_/acceptable_use_policy/acceptable_use_policy_top.html");
    }

    // 購入情報リストア処理
    public void OnRestore()
    {
        // クリック可能かどうかの判定
        if (CheckTransition() == false) { return; }

        // SE再生
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // ゲーム状態を通信中に変える
        SingletonBehaviour<SettingContentsView>.Instance.SetActiveBuyProcessInputBlockObj();
        // 購入処理開始
        SingletonBehaviour<InAppPurchaseManager>.Instance.RestorePurchases();
    }
}
