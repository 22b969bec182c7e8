/*
 * Draws an immediate-mode GUI test screen with a title and two buttons that call
 * AdBrixPluginIOS.FirstTimeExperience with fixed strings, and quits on the Escape key. The other
 * public methods do nothing but log. Some split their string argument on '&', '=' or ',' and print
 * fixed positions, and the rest print their own name or their argument. The class has no fields,
 * so no state carries between calls.
 */
using UnityEngine;

public class IgaworksSample : MonoBehaviour
{
    void Start()
    {
    }

    /// <summary>
    /// OnGUI can run several times per frame, so the style and layout values are rebuilt on each
    /// call and the layout is recomputed from scratch.
    /// </summary>
    void OnGUI()
    {
        GUIStyle titleTextStyle = new GUIStyle();
        titleTextStyle.alignment = TextAnchor.MiddleCenter;
        titleTextStyle.normal.textColor = Color.white;
        titleTextStyle.wordWrap = true;
        // Screen.width / 2 is integer division done before the float conversion, so a width of
        // 1081 gives 540, not 540.5.
        float titleXPosition = Screen.width / 2;
        float lineBetween = 50f;
        float buttonWidth = 300f;
        float buttonMarginTop = 50f;
        float buttonHeight = 50f;
        float buttonFontSize = 20f;
        float buttonPositionYDelta = 70f;

        // Press back key to exit.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // GetKeyDown stays true for the whole frame, so every OnGUI pass in that frame reaches
            // Quit.
            Application.Quit();
        }

        // On a 1080-wide screen the label is 400 wide at x 340, centered on x 540, at y 70.
        GUI.Label(new Rect(titleXPosition - 200f, buttonPositionYDelta, 400, 25), "Igaworks AD Sample App", titleTextStyle);
        // The y cursor advances by font size plus 10, from 70 to 100, not by lineBetween.
        buttonPositionYDelta = buttonPositionYDelta + buttonFontSize + 10f;

        // Buttons are 300 wide and centered, at x = 540 - 150 = 390 on a 1080-wide screen. The
        // first button sits at y 100 and the second at y 150.
        if (GUI.Button(new Rect(titleXPosition - buttonWidth / 2, buttonPositionYDelta, buttonWidth, buttonHeight), "AdBrix FirstTimeExperience Activity"))
        {
            // Both buttons call the same method, and only the string argument differs.
            AdBrixPluginIOS.FirstTimeExperience("NotifyPid");
        }
        buttonPositionYDelta = buttonPositionYDelta + lineBetween;

        if (GUI.Button(new Rect(titleXPosition - buttonWidth / 2, buttonPositionYDelta, buttonWidth, buttonHeight), "AdBrix CPE Call"))
        {
            AdBrixPluginIOS.FirstTimeExperience("kakaologin");
        }
        buttonPositionYDelta = buttonPositionYDelta + lineBetween;

    }

    public void HandleOnRewardRequestResult(string rewardRequestResult)
    {
        // Expects at least eight '&'-separated fields. With fewer, indexing into results throws
        // IndexOutOfRangeException.
        string[] results = rewardRequestResult.Split('&');
        Debug.Log("IgaworksSample : OnRewardRequestResult : " + results[0] + ", " + results[1] + ", " + results[2] + ", " + results[3] + ", " + results[4] + ", " + results[5] + ", " + results[6] + ", " + results[7]);

        // Field 6 must contain '='. rewardKey is the text after the first '=' up to any second
        // one, so 'a=b=c' gives 'b'. A field with no '=' throws on rewardKeys[1].
        string[] rewardKeys = results[6].Split('=');
        string rewardKey = rewardKeys[1];

        Debug.Log("IgaworksSample : OnRewardRequestResult : rewardKey : " + rewardKey);
    }

    public void HandleOnRewardCompleteResult(string rewardCompleteResult)
    {
        // Logs the first four '&'-separated fields, so the input needs at least four.
        string[] results = rewardCompleteResult.Split('&');
        Debug.Log("IgaworksSample : OnRewardCompleteResult " + results[0] + ", " + results[1] + ", " + results[2] + ", " + results[3]);
        //해당 Activity가 종료되고 엡팝콘 서버로 리워드 요청이 들어가면 완료되었다고 콜백됩니다.
    }

    public void HandleDidSaveConversionKey(string conversionInfo)
    {
        // Needs at least two comma-separated parts, or results[1] throws IndexOutOfRangeException.
        string[] results = conversionInfo.Split(',');
        Debug.Log("IgaworksSample : HandleDidSaveConversionKey " + results[0] + ", " + results[1]);
        //Was 서버에 ConversionCode 전송 성공, 실패여부를 처리합니다.
    }

    public void HandleDidReceiveDeeplink(string deepLink)
    {
        Debug.Log("IgaworksSample : HandleDidReceiveDeeplink " + deepLink); //딥링크 리스너
    }

    /// ---- EVENTS ----

    // OfferWall events.
    public void HandleOfferWallWillOpen()
    {
        // The offer-wall and promotion handlers, like the other handlers here without arguments,
        // only log their own name.
        Debug.Log("IgaworksSample : OfferWallWillOpen");
    }

    public void HandleOfferWallOpened()
    {
        Debug.Log("IgaworksSample : OfferWallOpened");
    }


    public void HandleOfferWallWillClose()
    {
        Debug.Log("IgaworksSample : OfferWallWillClose");
    }

    public void HandleOfferWallClosed()
    {
        Debug.Log("IgaworksSample : OfferWallClosed");
    }


    // Promotion events.

    public void HandlePromotionEventWillOpen()
    {
        Debug.Log("IgaworksSample : PromotionEventWillOpen");
    }

    public void HandlePromotionEventOpened()
    {
        Debug.Log("IgaworksSample : PromotionEventOpened");
    }

    public void HandlePromotionEventWillClose()
    {
        Debug.Log("IgaworksSample : PromotionEventWillClose");
    }

    public void HandlePromotionEventClosed()
    {
        Debug.Log("IgaworksSample : PromotionEventClosed");
    }

    //NanooFanPageEventListener Delegates
    public void HandleGetNanooFanPageDidComplete(string nanooFanPageurl)
    {
        // Handlers that take a string log it unchanged, without parsing.
        Debug.Log("IgaworksSample GetNanooFanPageDidComplete : " + nanooFanPageurl);
    }

    public void HandleGetNanooFanPageFailedWithError(string error)
    {
        Debug.Log("IgaworksSample GetNanooFanPageFailedWithError : " + error);
    }

    public void HandleWillOpenNanooFanPage()
    {
        Debug.Log("IgaworksSample WillOpenNanooFanPage");
    }

    public void HandleDidOpenNanooFanPage()
    {
        Debug.Log("IgaworksSample DidOpenNanooFanPage");
    }

    public void HandleWillCloseNanooFanPage()
    {
        Debug.Log("IgaworksSample WillCloseNanooFanPage");
    }

    public void HandleDidCloseNanooFanPage()
    {
        Debug.Log("IgaworksSample DidCloseNanooFanPage");
    }

    //DisplayAdListener (Banner AD Delegates)
    public void HandleDABannerViewDidFailToReceiveAdWithError(string error)
    {
        // The banner, interstitial, popup and native handlers log a fixed tag plus any error text
        // they receive, and change nothing.
        Debug.Log("IgaworksADSample HandleDABannerViewDidFailToReceiveAdWithError : " + error);
    }

    public void HandleDABannerViewDidLoadAd()
    {
        Debug.Log("IgaworksADSample HandleDABannerViewDidLoadAd");
    }

    public void HandleDABannerViewWillLeaveApplication()
    {
        Debug.Log("IgaworksADSample HandleDABannerViewWillLeaveApplication");
    }

    //DisplayAdListener (InterstitialAd Delegates)
    public void HandleDAInterstitialAdDidFailToReceiveAdWithError(string error)
    {
        Debug.Log("IgaworksADSample HandleDAInterstitialAdDidFailToReceiveAdWithError : " + error);
    }

    public void HandleDAInterstitialAdDidLoad()
    {
        Debug.Log("IgaworksADSample HandleDAInterstitialAdDidLoad");
    }

    public void HandleDAInterstitialAdWillLeaveApplication()
    {
        Debug.Log("IgaworksADSample HandleDAInterstitialAdWillLeaveApplication");
    }

    //DisplayAdListener (Popup AD Delegates)
    public void HandleDAPopupAdDidFailToReceiveAdWithError(string error)
    {
        Debug.Log("IgaworksADSample HandleDAPopupAdDidFailToReceiveAdWithError : " + error);
    }

    public void HandleDAPopupAdDidLoad()
    {
        Debug.Log("IgaworksADSample HandleDAPopupAdDidLoad");
    }

    public void HandleDAPopupAdWillLeaveApplication()
    {
        Debug.Log("IgaworksADSample HandleDAPopupAdWillLeaveApplication");
    }

    //DisplayAdListener (Native Ad Delegates)
    public void HandleDANativeAdDidFailWithError(string error)
    {
        Debug.Log("IgaworksADSample HandleDANativeAdDidFailWithError : " + error);
    }

    public void HandleDANativeAdDidFinishLoading(string nativeAdvertisingResultJson)
    {
        // The JSON is logged raw, and nothing here parses it.
        Debug.Log("IgaworksADSample HandleDANativeAdDidFinishLoading : " + nativeAdvertisingResultJson);
    }

    public void HandleDAInterstitialAdWillOpen()
    {
        Debug.Log("IgaworksADSample HandleDAInterstitialAdWillOpen");
    }

    public void HandleDAInterstitialAdDidOpen()
    {
        Debug.Log("IgaworksADSample HandleDAInterstitialAdDidOpen");
    }

    public void HandleDAInterstitialAdWillClose()
    {
        Debug.Log("IgaworksADSample HandleDAInterstitialAdWillClose");
    }

    public void HandleDAInterstitialAdDidClose()
    {
        Debug.Log("IgaworksADSample HandleDAInterstitialAdDidClose");
    }

    public void HandleDAPopupAdWillOpen()
    {
        Debug.Log("IgaworksADSample HandleDAPopupAdWillOpen");
    }

    public void HandleDAPopupAdDidOpen()
    {
        Debug.Log("IgaworksADSample HandleDAPopupAdDidOpen");
    }

    public void HandleDAPopupAdWillClose()
    {
        Debug.Log("IgaworksADSample HandleDAPopupAdWillClose");
    }

    public void HandleDAPopupAdDidClose()
    {
        Debug.Log("IgaworksADSample HandleDAPopupAdDidClose");
    }

    // IgaworksADLiveOpsPopupDelegate
    public void HandleLiveOpsPopupGetPopupsResponded()
    {
        Debug.Log("IgaworksADSample HandleLiveOpsPopupGetPopupsResponded");
    }

    public void HandleLiveOpsPopupSetPopupLinkListenerCalled(string popupLinkListenerResult)
    {
        string[] results = popupLinkListenerResult.Split(',');
        // Needs at least two comma-separated parts, or results[1] throws.
        Debug.Log("IgaworksADSample : HandleLiveOpsPopupSetPopupLinkListenerCalled " + results[0] + ", " + results[1]);
    }

    public void HandleLiveOpsPopupSetPopupCloseListenerCalled(string popupCloseListenerResult)
    {
        string[] results = popupCloseListenerResult.Split(',');
        // Prints four comma-separated parts, so the input must contain at least three commas.
        Debug.Log("IgaworksADSample : HandleLiveOpsPopupSetPopupCloseListenerCalled " + results[0] + ", " + results[1] + ", " + results[2] + ", " + results[3]);
    }

    //issueCoupon CallbackListener
    public void HandleIgaworksCouponValidationDidComplete(string result)
    {
        string[] results = result.Split(',');
        // Logs the first two comma-separated parts of the result, so a string without a comma
        // throws on results[1].
        Debug.Log("IgaworksADSample : HandleIgaworksCouponValidationDidComplete " + results[0] + ", " + results[1]);
        //쿠폰발행에 대한 결과를 받습니다.
    }

}
