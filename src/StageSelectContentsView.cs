/*
 * Drives the stage select screen. Init refreshes the Yell label, the TV state and the album cover,
 * then initializes the planet, ranking and festival controllers. It also shows one-time popups,
 * each guarded by a user flag. The login bonus check runs only when the sales report view did not
 * become active at startup. When there is no bonus, it falls through to the next-stage tutorial
 * check. The public refresh methods, such as SetYellCount, are also called from other views to
 * update parts of this screen.
 */
using UnityEngine;
using UnityEngine.UI;

using Dortefen.Analytics;
using Dortefen.Sound;
using Dortefen.PageFlow;

/// <summary>
/// StageSelect画面のメイン表示担当
/// </summary>
public class StageSelectContentsView : SingletonBehaviour <StageSelectContentsView>
{
    /// <summary>YellCount表記Text</summary>
    public Text yellCountText;
    /// <summary>YellCount増減時のエフェクト</summary>
    public TextCounterVisualEffect yellCountEffect;

    /// <summary>
    /// After UpdateTv exactly one of tvOnObj and tvOffObj is active; the off object shows when CD
    /// sales data is sold out.
    /// </summary>
    public GameObject tvOnObj; //テレビの表示On
    public GameObject tvOffObj; //テレビの表示Off

    /// <summary>アルバム表紙デフォルト時表示オブジェクト</summary>
    public GameObject defaultCollectionImage;
    /// <summary>アルバム表紙新規追加時表示オブジェクト</summary>
    public GameObject newCollectionImage;
    /// <summary>キートークモード表示オブジェクト</summary>
    public GameObject keytalkModeObj;
    /// <summary>News表示オブジェクト</summary>
    public GameObject newNewsObj;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // The label must hold a plain integer, because YellCountEffect parses it as the starting
        // value of its count-up animation.
        SetYellCount();

        // アップデート用お知らせの初回表示
        if (!UserData.IsCheckedUpdateAnnounce) {
            // The flag is set as soon as the popup is created, not when it closes, so the
            // announcement shows only once.
            PopupManager.CreatePopup("UI_Popup_UpdateAnnounce", false);

            // フラグを立てる
            UserData.IsCheckedUpdateAnnounce = true;
        }

        //ラスト売上申請結果
        bool isActive = SalesReportController.Instance.StartUpViewSalesReport();

        //テレビ状態設定
        UpdateTv();
        //アルバム表紙更新
        SetCollectionImage();

        // 惑星管理クラス初期化
        PlanetContentsViewManager.Instance.Init();

        // RankingControllerの初期化
        RankingController.Instance.Init();

        FesEventController.Instance.Init();

        // When the sales report view became active at startup, this Init skips the login bonus
        // check and, through it, the next-stage tutorial check.
        if (!isActive) {
            //ログインボーナス有り
            CheckLoginBonus();
        }

        // ストーリー解禁チュートリアル
        if (!UserData.TutorialReleaseLiveSkin && !DebugManager.Instance.isSkipTutorial && UserData.GameProgressCount >= 11) {
            // Shown once, when GameProgressCount is at least 11 and the debug tutorial skip is
            // off.
            PopupManager.CreatePopup("UI_Popup_Tutorial_ReleaseLiveSkin", false);

            // フラグを更新
            UserData.TutorialReleaseLiveSkin = true;
        }

        // 売上報告放送まで見たら発注するよう促すポップアップを表示
        if (UserData.TutorialResultToSales && !UserData.TutorialNotificationGuide && !DebugManager.Instance.isSkipTutorial) {
            // This runs after CheckLoginBonus, which requires TutorialNotificationGuide, so
            // setting the flag here enables the login bonus only from a later Init.
            PopupManager.CreatePopup("UI_Popup_Tutorial_Notification", false);

            // フラグを更新
            UserData.TutorialNotificationGuide = true;
        }

        // アルバム未チュートリアルなら
        if (!UserData.TutorialStageSelect && !DebugManager.Instance.isSkipTutorial) {
            // ポップを表示
            PopupManager.CreatePopup("UI_Popup_Tutorial_StageSelect", false);
        }

        // キートークモード
        if (DebugManager.Instance.isKeyTalkMode) {
            keytalkModeObj.SetActive(true);
        }
        else {
            keytalkModeObj.SetActive(false);
        }

        EnableNewNewsObjs();

        SimpleGoogleAnalytics.Instance.TrackScreenview("Stage_Select");
    }

    /// <summary>
    /// Yell枚数設定
    /// </summary>
    public void SetYellCount()
    {
        yellCountText.text = UserData.YellCount.ToString();
    }

    /// <summary>
    /// Yell枚数エフェクト
    /// </summary>
    public void YellCountEffect()
    {
        //表示中のYell数
        int before = int.Parse(yellCountText.text);
        //エフェクト再生
        yellCountEffect.Play(0.9f, before, UserData.YellCount, true, "se_numup");
    }


    /// <summary>
    /// テレビ状態設定
    /// </summary>
    public void UpdateTv()
    {
        // CD：消費量と購入数が一致
        if (CdSalesDataManager.IsCdSalesDataSoldOut()) {
            tvOnObj.SetActive(false);
            tvOffObj.SetActive(true);
        }
        else {
            tvOnObj.SetActive(true);
            tvOffObj.SetActive(false);
        }
    }

    /// <summary>
    /// ログインボーナスの有無チェック
    /// </summary>
    public void CheckLoginBonus()
    {
        //現在時間
        var now = TimeUtil.GetDateTimeNow();

        //ログインボーナス有りなら
        if (UserData.TutorialNotificationGuide && LoginBonusTimeUtil.IsLoginBonus(now, UserData.LastLoginBonusGetTime)) {
            //ログインボーナス表示
            var loginBonusPopupGameObject = PopupManager.CreatePopup("UI_Popup_LoginBonus", false);
            // The popup prefab must carry LoginBonusContentsView, and it gets the same time value
            // that passed the bonus check.
            var loginBonusPopup = loginBonusPopupGameObject.GetComponent<LoginBonusContentsView>();
            loginBonusPopup.Init(now);
        }
        else {
            // ログインボーナスが無い場合はチュートリアルを進める処理に飛ぶ
            CheckTutorialStageRelease();
        }
    }

    /// <summary>
    /// 次ステージ解放チュートリアルの条件を全て満たしているかチェックし、満たしていればチュートリアルポップアップを表示
    /// </summary>
    public void CheckTutorialStageRelease()
    {
        // 発動に必要なデータ
        int nextStageId = UserData.NowStageID + 1;

        // 次ステージ解放チュートリアルが未実行かチェック
        if (SingletonData<CommonData>.Instance.viewTutoialNextStageId != nextStageId && !DebugManager.Instance.isSkipTutorial) {

            // ステージ番号が全ステージ数以下か（次のデータがないかどうか）チェック
            int stageMax = StageMasterDataManager.stageMasterData.Length;
            // A next stage entry exists only while NowStageID is below the entry count. For
            // example, with 5 entries, NowStageID 4 looks up stage 5, while NowStageID 5 stops
            // here. viewTutoialNextStageId limits the popup to once per next-stage id.
            if (UserData.NowStageID < stageMax) {

                // 次ステージ解放に必要なYell数を満たしているかチェック
                StageMasterDataManager.StageMasterData nextData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(nextStageId);
                // If Yells do not yet cover the next stage's release cost, viewTutoialNextStageId
                // stays unchanged, so a later check can still show the popup.
                if (UserData.YellCount >= nextData.GetReleaseYell())
                {
                    //チュートリアル出す
                    PopupManager.CreatePopup("UI_Popup_Tutorial_NextStage", false);

                    // 次ステージ解放チュートリアルを表示したことを登録
                    SingletonData<CommonData>.Instance.viewTutoialNextStageId = nextStageId;
                }
            }
        }
    }

    /// <summary>
    /// メモリーセレクト画面表示
    /// </summary>
    public void ShowMemorySelectPopup()
    {
        PopupManager.CreatePopup("UI_Popup_MemorySelect", true);
    }

    /// <summary>
    /// アルバム表紙設定
    /// </summary>
    void SetCollectionImage()
    {
        // The cover switches to its "new" look when new collection items exist or the dictionary
        // has a new entry.
        if (UserData.NewCollectionList.Count > 0 ||
            UserData.IsNewDictionary) {

            // 新規追加時
            defaultCollectionImage.SetActive(false);
            newCollectionImage.SetActive(true);
        }
        else {
            // デフォルト時
            defaultCollectionImage.SetActive(true);
            newCollectionImage.SetActive(false);
        }
    }

    /// <summary>
    /// The news badge stays visible until UserData.IsCheckedNews becomes true and this method is
    /// called again.
    /// </summary>
    public void EnableNewNewsObjs()
    {
        if (UserData.IsCheckedNews) {
            newNewsObj.SetActive(false);
        }
        else {
            newNewsObj.SetActive(true);
        }
    }
}
