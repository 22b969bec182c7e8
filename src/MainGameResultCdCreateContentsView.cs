/*
 * Result-screen panel for the CD created after a cleared song, which offers a rewarded video that
 * upgrades that CD. It reads the CD sales data from MainGameResultContensView, shows its price,
 * count, rank icon and a localized description, and hides the video offer for an S rank or in
 * official mode. Every 0.5 s Update swaps the play button for a "preparing" button depending on
 * whether a rewarded ad is ready. A finished video upgrades the sales data and redraws the panel;
 * a cancelled one closes the popup. The OK button decides between saving and the signed-CD popups,
 * and can start the sales tutorial.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Casual.Advertisements;
using DG.Tweening;
using Dortefen.Sound;
using Dortefen.PageFlow;
using Dortefen.Localize;

public class MainGameResultCdCreateContentsView : SingletonBehaviour<MainGameResultCdCreateContentsView>
{

	const float updateProcessInterval = 0.5f;

	public Text descriptionText;
	public GameObject cdIconParent;
	public Text priceText;
	public Text cdCountText;
	//動画再生ボタンを表示するオブジェクト
	public GameObject playMovieObj;
	public GameObject[] valueUpObjs;
	public GameObject playMovieButton;
	public GameObject preparationMovieButton;
	//フェスイベントバルーン
	public GameObject fesBaloonObj;


	/// <summary>
	/// Time gathered since the last ad-readiness check.
	/// </summary>
	private float updateProcessTime;

	void Start ()
	{
		Init ();
	}

	void Update ()
	{
		updateProcessTime += Time.deltaTime;
		if (updateProcessTime >= updateProcessInterval) {
			// Subtracting the interval keeps the remainder: after a frame that reaches 0.52 s, the
			// next count starts from 0.02 s.
			updateProcessTime -= updateProcessInterval;
			SetPlayMovieButton ();
		}
	}

	public void Init ()
	{
		SerializedCdSalesData serializedCdSalesData = SingletonBehaviour<MainGameResultContensView>.Instance.GetClearGetCdSalesData ();
		priceText.text = serializedCdSalesData.price.ToString ();
		cdCountText.text = serializedCdSalesData.count.ToString ();
		var cdIcon = InstantiateUtil.Instantiate (cdIconParent, "Prefabs/Common/CdIcon");
		// The icon gets the selected music, the CD rank, whether the rank counts as signed, and
		// the sign id.
		cdIcon.GetComponent<CdIconView> ().Init (SingletonData<CommonData>.Instance.selectMusicId, serializedCdSalesData.cdRank, serializedCdSalesData.IsSignCdRank (), (int)serializedCdSalesData.signId);

		SetActiveValueUpObjs (false);

		// An S rank never offers the upgrade video; any other rank shows it. The description gets
		// the music title as {0} and the CD rank as {1}.
		if (SingletonData<CommonData>.Instance.musicScoreRank == ScoreUtils.ScoreRank.S) {
			string description = Localization.Get ("cd_create_description_s_rank");
			MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData (SingletonData<CommonData>.Instance.selectMusicId);
			descriptionText.text = string.Format (description, musicMasterData.musicTitle, serializedCdSalesData.ToCdRankString ());

			playMovieObj.SetActive (false);
		} else {
			string description = Localization.Get ("cd_create_description");
			MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData (SingletonData<CommonData>.Instance.selectMusicId);
			descriptionText.text = string.Format (description, musicMasterData.musicTitle, serializedCdSalesData.ToCdRankString ());
			
			playMovieObj.SetActive (true);
		}
        // The festival balloon follows the common isFesEvent flag.
        fesBaloonObj.SetActive(SingletonData<CommonData>.Instance.isFesEvent);

        //広告非表示
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            playMovieObj.SetActive(false);
        }

        SetPlayMovieButton ();
	}

	void ChangeMovieRewardView () {
		SerializedCdSalesData serializedCdSalesData = SingletonBehaviour<MainGameResultContensView>.Instance.GetClearGetCdSalesData ();
		// Upgrades the same sales data object using the selected music sub number and festival
		// flag. The lines below then read price, count, rank and sign from that object to redraw
		// the panel.
		CdSalesDataManager.UpgradeCdSalesData (serializedCdSalesData, SingletonData<CommonData>.Instance.selectMusicSubNo, SingletonData<CommonData>.Instance.isFesEvent);
		priceText.text = serializedCdSalesData.price.ToString ();
		cdCountText.text = serializedCdSalesData.count.ToString ();
		var cdIcon = InstantiateUtil.Instantiate (cdIconParent, "Prefabs/Common/CdIcon");
		cdIcon.GetComponent<CdIconView> ().Init (SingletonData<CommonData>.Instance.selectMusicId, serializedCdSalesData.cdRank, serializedCdSalesData.IsSignCdRank (), (int)serializedCdSalesData.signId);
		SetActiveValueUpObjs (true);
		string description = Localization.Get ("cd_create_description_after_qualify_up");
		// This description takes only the new rank string as {0}.
		descriptionText.text = string.Format (description, serializedCdSalesData.ToCdRankString ());
		
		// The offer is hidden once a video has been watched.
		playMovieObj.SetActive (false);
	}

	void SetActiveValueUpObjs (bool enabled) {
		foreach (GameObject valueUpObj in valueUpObjs) {
			valueUpObj.SetActive (enabled);
		}
	}

	public void OkButtonProccess () {
		// A signed CD in the result changes the flow. With at most one vacant rack and no rack
		// left to unlock by yell or by money, where a default KeyValuePair means none, the data is
		// saved and the "cannot create" popup opens. Otherwise the signed-CD popup opens and no
		// save is done here.
		if(SingletonBehaviour<MainGameResultContensView> .Instance.GetSingGetCdSalesData () != null )
		{
		
			if (	CdSalesDataManager.GetVacancyRackCount () <= 1
               &&	CdSalesDataManager.GetYellUnlockRackInfo().Equals(default(KeyValuePair<int/*rank*/,int/*count*/>))
               && CdSalesDataManager.GetMoneyUnlockRackInfo ().Equals (default(KeyValuePair<int, InAppPurchaseManager.Rack>))
			)
			{
				SingletonBehaviour<MainGameResultContensView>.Instance.SaveGetCdSalesDataListAndMusicUserData ();
				PopupManager.CreatePopup ("UI_Popup_CdCreateCanNot",false);
			}
			else
			{
				//サイン発売
				PopupManager.CreatePopup ("UI_Popup_SighCdCreate",false);
			}
		}
		else
		{
			// Without a signed CD the result is saved at once.
			SingletonBehaviour<MainGameResultContensView>.Instance.SaveGetCdSalesDataListAndMusicUserData ();
		}

		//CD発売のチュートリアルが未完了の場合、チュートリアルを表示させる
		if (!UserData.TutorialResultToSales && !SingletonBehaviour<DebugManager>.Instance.isSkipTutorial)
		{
			SingletonBehaviour<MainGameResultContensView>.Instance.SetActiveTutorialSales(true);
		}

	}

	public void ShowMovie () {
		// The BGM is stopped during the ad. Both outcomes restart the result BGM.
		SoundManager.Instance.StopBGM ();
		AdManager.Instance.ShowMovieAd (() => {
			//報酬受け取り
			PlayingMovieSuccess ();
		}, () => {
			//やめる時
			PlayingMovieFailed ();
		});
	}

	public void PlayingMovieSuccess () {
		ChangeMovieRewardView ();
		SoundManager.Instance.PlayBGM ("bgm_result", true, 0);
	}

	public void PlayingMovieFailed () {
		PopupManager.ClearPopup ("UI_Popup_CdCreate");
		SoundManager.Instance.PlayBGM ("bgm_result", true, 0);
	}

	void SetPlayMovieButton () {
		// Exactly one of the two buttons is shown: play when a rewarded video is ready, preparing
		// otherwise.
		bool enabled = AdManager.Instance.IsPreparedMovieReward ();
		playMovieButton.SetActive (enabled);
		preparationMovieButton.SetActive (!enabled);
	}
}
