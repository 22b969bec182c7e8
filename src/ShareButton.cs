/*
 * Shares to social services through SocialConnectorAndroid.Share in two ways. The Open methods
 * share the current screen with a message picked from whichever story, result or stage-select view
 * singleton is active. ExecuteShareFixedImage shares a bundled sprite instead. For a screenshot
 * share, OpenTwitter and OpenFacebook delete the old capture, then a coroutine hides the share
 * buttons and ads, captures, polls for the file, shares and shows the hidden objects again.
 * OpenLine sends text only. shareMessage and isShareImageSaved are static, so every instance sees
 * the same message, and the fixed image file is written at most once per run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 現在はデフォルト画像を共有 or スクリーンショット取得ともに可能。
/// </summary>
public class ShareButton : MonoBehaviour {

    /// <summary>
    /// Appended to Application.persistentDataPath, so the leading slash supplies the path
    /// separator.
    /// </summary>
    private const string SHARE_IMAGE_FILE_PATH = "/share_image.png";

    /// <summary>
    /// Set to true before the first write and never cleared here, so every later fixed-image share
    /// reuses the file written the first time.
    /// </summary>
    private static bool isShareImageSaved = false;
    
    /// <summary>
    /// Static, so all ShareButton instances share one message; each screenshot path sets it before
    /// its coroutine reads it.
    /// </summary>
    public static string shareMessage = string.Empty;
    /// <summary>
    /// The coroutines pass the name "image.png" to CaptureScreenshot and poll this full path to
    /// learn when the capture exists.
    /// </summary>
    string imagePath
    {
        get
        {
            return Application.persistentDataPath+"/image.png";
        }
    }

    /// <summary>
    /// Builds the Twitter text, clears the old capture, starts the share coroutine and then enables
    /// the story reward button. StartCoroutine runs the coroutine up to its first yield, so hiding
    /// and the capture request happen before GetTwitterReward, but the share itself comes about a
    /// second or more later.
    /// </summary>
    public void OpenTwitter()
    {
        Debug.Log("OpenTwitter");
        ApplyMessageTextFromUIName(false);
        // Deleting first keeps the polling loop from accepting a stale capture; File.Delete does
        // not throw when the file is absent.
        System.IO.File.Delete(imagePath);
        // Started by name, so this string must match the coroutine method's name exactly.
        StartCoroutine("WaitSSForTwitter");
        GetTwitterReward();

    }
    /// <summary>
    /// Sends an empty message and records no analytics event, because ApplyMessageTextFromUIName is
    /// not called on this path.
    /// </summary>
    public void OpenFacebook()
    {
        Debug.Log("OpenFacebook");
        System.IO.File.Delete(imagePath);
        shareMessage = string.Empty;
        StartCoroutine("WaitSSForFacebook");
    }

    public void OpenLine(string nowSceneName)
    {
        Debug.Log("OpenLine");
        // Uses the LINE texts, and "LINE" as the analytics label; the empty image path makes this
        // a text-only share, with nothing hidden or captured.
        ApplyMessageTextFromUIName(true);
        SocialConnectorAndroid.Share( shareMessage, "[iOS]https://app.example/ios\n[Android]https://app.example/android\n#SELRILIX", string.Empty );
    }

    /// <summary>
    /// Hides overlays so they are absent from the capture, requests the screenshot, waits one
    /// second and then polls once a second until the file appears or the retry count runs out.
    /// </summary>
    IEnumerator WaitSSForTwitter()
    {
        HideObjectsForScreenShot();

        Application.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(1);
        // Trace: each failed check lowers the count (10 to 9 to 0); at 0 the loop breaks without
        // waiting. That gives 9 waits inside the loop plus the first one, so about 10 seconds at
        // most before sharing.
        int breakCount = 10;
        while(!System.IO.File.Exists(imagePath))
        {
            breakCount--;
            if(breakCount<=0)
            {
                break;
            }
            yield return new WaitForSeconds(1);
        }
        // Runs whether the loop ended because the file appeared or because the count ran out, so
        // on timeout the path may not exist yet.
        SocialConnectorAndroid.Share( shareMessage, "[iOS]https://app.example/ios\n[Android]https://app.example/android\n#SELRILIX", imagePath );

        // Restored only after Share returns, so the hidden buttons and ads stay hidden for the
        // whole wait.
        ShowObjectsForScreenShot();
    }

    /// <summary>
    /// Same capture, poll and share steps as the Twitter coroutine; it shares the empty
    /// shareMessage that OpenFacebook set.
    /// </summary>
    IEnumerator WaitSSForFacebook()
    {
        HideObjectsForScreenShot();

        Application.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(1);
        int breakCount = 10;
        while(!System.IO.File.Exists(imagePath))
        {
            breakCount--;
            if(breakCount<=0)
            {
                break;
            }
            yield return new WaitForSeconds(1);
        }
        SocialConnectorAndroid.Share(shareMessage, "[iOS]https://app.example/ios\n[Android]https://app.example/android\n#SELRILIX", imagePath );

        ShowObjectsForScreenShot();
    }

    /// <summary>
    /// Each branch runs only when its view singleton exists, and both run if both exist. The result
    /// view hides its rectangle ad, and the story view hides its footer ad.
    /// </summary>
    void HideObjectsForScreenShot()
    {
        if(SingletonBehaviour<MainGameResultContensView>.Instance != null)
        {
            SingletonBehaviour<MainGameResultContensView>.Instance.SetShareButtonsObjActive(false);
            Casual.Advertisements.AdManager.Instance.DisableAd(Casual.Advertisements.AdManager.AdType.Rectangle);
        }
        if(SingletonBehaviour<StoryContentsView>.Instance != null)
        {
            SingletonBehaviour<StoryContentsView>.Instance.SetActiveShareButtons(false);
            Casual.Advertisements.AdManager.Instance.DisableAd(Casual.Advertisements.AdManager.AdType.Footer);
        }
    }

    /// <summary>
    /// Checks the same singletons as HideObjectsForScreenShot, so everything hidden there is shown
    /// again as long as the same views still exist.
    /// </summary>
    void ShowObjectsForScreenShot()
    {
        if(SingletonBehaviour<MainGameResultContensView>.Instance != null)
        {
            SingletonBehaviour<MainGameResultContensView>.Instance.SetShareButtonsObjActive(true);
            Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Rectangle);
        }
        if(SingletonBehaviour<StoryContentsView>.Instance != null)
        {
            SingletonBehaviour<StoryContentsView>.Instance.SetActiveShareButtons(true);
            Casual.Advertisements.AdManager.Instance.EnableAd(Casual.Advertisements.AdManager.AdType.Footer);
        }
    }

    //遷移したシーン名からメッセージを作成する
    void ApplyMessageTextFromUIName(bool isLine)
    {
        // Reset first so an earlier message never carries over; if no view matches, the message
        // ends as a single newline and the category stays empty.
        shareMessage = string.Empty;
        string category = string.Empty;
        string tweetType = (isLine) ? "LINE" : "Twitter";

        if(SingletonBehaviour<StoryContentsView>.Instance != null)
        {
            if (isLine) { shareMessage = Dortefen.Localize.Localization.Get("share_story_line"); }
            else { shareMessage = Dortefen.Localize.Localization.Get("share_story_twitter"); }

            category = "Story";
        }

        // Checked after the story view, so if both views exist the result text and the "Result"
        // category win.
        if(SingletonBehaviour<MainGameResultContensView>.Instance != null)
        {
            if (isLine) { shareMessage = Dortefen.Localize.Localization.Get("share_result_line"); }
            else { shareMessage = Dortefen.Localize.Localization.Get("share_result_twitter"); }
            
            string musicName = SingletonBehaviour<MainGameResultContensView>.Instance.GetShareMusicName();
            string difficult = SingletonBehaviour<MainGameResultContensView>.Instance.GetShareDifficult();
            string score = SingletonBehaviour<MainGameResultContensView>.Instance.GetShareScore();

            // The localized text's {0}, {1} and {2} receive the music name, difficulty and score;
            // string.Format throws FormatException if the text uses a higher index.
            shareMessage = string.Format(shareMessage, musicName, difficult, score);

            category = "Result";
        }

        // Checked last, so an active stage-select view overrides both earlier choices and always
        // uses the Twitter text, even when isLine is true.
        if (SingletonBehaviour<StageSelectContentsView>.Instance != null)
        {
            shareMessage = Dortefen.Localize.Localization.Get("share_fes_twitter");
            category = "StageSelect";
        }

        //一部エラーが出ていたので、万が一ハッシュタグがおかしくなってしまった時用に空文字一つ追加
        shareMessage += "\n";

        // One event per call, with the category picked above and "LINE" or "Twitter" as the label.
        Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackEvent("Share", category, tweetType);

        Debug.Log("shareMessage:" + shareMessage);
    }

    /// <summary>
    /// シェアイメージ（キャラっぽい･･･）をツイッターにシェアする
    /// </summary>
    public void ShareImageWithTwitter()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Twitter);
    } 

    /// <summary>
    /// facebookにシェアする
    /// </summary>
    public void ShareImageWithFacebook()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Facebook);
    }

    /// <summary>
    /// シェアイメージ（キャラっぽい･･･）をラインにシェアする
    /// </summary>
    public void ShareImageWithLine()
    {
        ExecuteShareFixedImage(SocialConnector.ServiceType.Line);
    }

    /// <summary>
    /// 各SNSにイメージ&文章をシェアする
    /// </summary>
    /// <param name="shareType">シェア先のSNSタイプ</param>
    public void ExecuteShareFixedImage(SocialConnector.ServiceType shareType)
    {
        // Order matters: the image file must exist before Share reads its path, and the popup is
        // closed only after the share call returns.
        SaveShareImageForLocal();
        ShareFixedImage(shareType);
        CloseAndProgressPage();
    }

    /// <summary>
    /// 固定のシェア文章と画像のシェア処理
    /// </summary>
    /// <param name="shareType">シェア先のSNSタイプ</param>
    void ShareFixedImage( SocialConnector.ServiceType shareType )
    {
        // 共通したシェア先ファイルパス作成
        string imgPath = Application.persistentDataPath + SHARE_IMAGE_FILE_PATH;
        // Fixed-image shares send only a newline as the message; the image and the fixed link text
        // carry the content.
        string msg = string.Empty;

        //一部エラーが出ていたので、万が一ハッシュタグがおかしくなってしまった時用に空文字一つ追加
        msg += "\n";

        // 対象のSNSにシェアする
        switch (shareType)
        {
            // Facebook and Line fall through to one call, and the Twitter case makes an identical
            // call; any other ServiceType value matches no case, so nothing is shared.
            case SocialConnector.ServiceType.Facebook:
            case SocialConnector.ServiceType.Line:
                SocialConnectorAndroid.Share(msg, "[iOS]https://app.example/ios\n[Android]https://app.example/android\n#SELRILIX", imgPath);
                break;
            case SocialConnector.ServiceType.Twitter:
                SocialConnectorAndroid.Share(msg, "[iOS]https://app.example/ios\n[Android]https://app.example/android\n#SELRILIX", imgPath);
                break;
        }
    }

    /// <summary>
    /// シェア用のイメージをローカルに一時保存する
    /// </summary>
    void SaveShareImageForLocal()
    {
        if(isShareImageSaved)
        {
            return;
        }
        isShareImageSaved = true;
        // Loaded from a Resources path; EncodeToPNG needs the texture to be readable, and it
        // encodes the sprite's whole texture.
        Sprite sprite = Resources.Load<Sprite>("Sprite/Social/share_image");
        Texture2D texture = sprite.texture;
        byte[] bytes = texture.EncodeToPNG();
        // Overwrites any existing file at this path.
        System.IO.File.WriteAllBytes(Application.persistentDataPath + SHARE_IMAGE_FILE_PATH, bytes);
    }

    public void CloseAndProgressPage()
    {
        // Expects a ButtonPopupCloseAnimation on this object or a child; GetComponentInChildren
        // returns null when there is none, and OnClose would then throw.
        GetComponentInChildren<ButtonPopupCloseAnimation>().OnClose();

        if(SingletonBehaviour<StoryContentsView>.Instance != null)
        {
            SingletonBehaviour<StoryContentsView>.Instance.ProgressPage();
        }
    }

    /// <summary>
    /// ツイッターシェアボタン押下されたのでツイッターリワードを取得する。
    /// </summary>
    void GetTwitterReward()
    {
        // Only the story view has the reward button; when no story view exists this does nothing.
        if(SingletonBehaviour<StoryContentsView>.Instance != null)
        {
            SingletonBehaviour<StoryContentsView>.Instance.SetEnableTwitterRewardButton();
        }
    }
}
