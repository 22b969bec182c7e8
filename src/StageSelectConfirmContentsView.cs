/*
 * Runs the stage confirmation popup: it shows stage, album and per-difficulty records, plays a
 * looping music demo, and hosts the skin scroller. Init stores the chosen music in CommonData,
 * starts the demo, fills the texts and builds the skin pages. Each frame, Update syncs the
 * selected skin with the scroller and restarts the demo when playback reaches the demo end. Every
 * 0.1 seconds it refreshes the festival countdown balloon. Closing the popup stops the demo loop
 * and fades back to the select music.
 */
using Dortefen.PageFlow;
using Dortefen.Sound;
using System;
using UnityEngine;
using UnityEngine.UI;

public class StageSelectConfirmContentsView : SingletonBehaviour<StageSelectConfirmContentsView>
{
	[Serializable]
	public class DifficultInfo
	{
		public UnityEngine.UI.Text highscoreText;
		public UnityEngine.UI.Text maxComboText;
		public Image scoreRankImage;
		public GameObject fullComboObj;
		public MusicDifficultView musicDifficultView;
	}
	private const float updateInterval = 0.1f;
	public Image planetImage;
	public UnityEngine.UI.Text planetNameText;
	public Image albumImage;
	public UnityEngine.UI.Text albumNameText;
	public UnityEngine.UI.Text musicNameText;
	public StageSelectConfirmContentsView.DifficultInfo[] difficultInfos;
	public GameObject cdMagnificationObj;
	public GameObject skinSelectContentsParent;
	public ScrollSnapSelector scrollSnapSelector;
	/// <summary>
	/// Playback time at which the demo restarts; set from master data by each PlayMusicDemoSound
	/// call.
	/// </summary>
	private float demoSoundEndTime;
	/// <summary>
	/// Set only after the fade-in finishes, so the end-time check does not fire while the previous
	/// track is still fading.
	/// </summary>
	private bool isStartDemoSound;
	/// <summary>
	/// Once set by closing the popup, it is never cleared here, so the demo loop stays stopped for
	/// this instance.
	/// </summary>
	private bool isStopDemoSound;
	public GameObject fesBaseObj;
	public UnityEngine.UI.Text fesTimeText;
	private float updateProcessTime;
	private int stageId;
	private void Update()
	{
		// Runs every frame; it does work only when the scroller's page differs from the saved
		// skin.
		this.ScrollValueChange();
		if (!this.isStopDemoSound)
		{
			if (this.isStartDemoSound && SoundManager.Instance.GetBGMPlayTime() >= this.demoSoundEndTime)
			{
				this.isStartDemoSound = false;
				// Clears the start flag first, so the restart is requested once and the flag waits
				// for the next fade-in.
				this.PlayMusicDemoSound();
			}
		}
		this.updateProcessTime += Time.deltaTime;
		if (this.updateProcessTime >= 0.1f)
		{
			// The overshoot is kept so the refresh stays on its 0.1-second cadence.
			this.updateProcessTime -= 0.1f;
			this.UpdateFesBaloon();
		}
	}
	public void Init(int stageId, int musicId)
	{
		this.stageId = stageId;
		StageMasterDataManager.StageMasterData stageMasterData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(stageId);
		if (stageMasterData == null)
		{
			Debug.LogWarning("stageMasterData none");
			return;
		}
		MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData(musicId);
		if (musicMasterData == null)
		{
			Debug.LogWarning("musicMasterData none");
			return;
		}
		SingletonData<CommonData>.Instance.selectMusicId = musicId;
		// The difficulty 1 sound file is loaded, and that same difficulty's file is used by the
		// demo.
		SoundManager.Instance.LoadBGM("MusicSound/" + SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(SingletonData<CommonData>.Instance.selectMusicId, 1).GetMusicSoundFileName(), true);
		this.PlayMusicDemoSound();
		// The stage whose id equals the stage count shows a planet sprite chosen by how much yell
		// has been put in, instead of the stage's fixed sprite.
		if (stageId == StageMasterDataManager.stageMasterData.Length)
		{
			int releaseYellCdIndex = this.GetReleaseYellCdIndex(stageMasterData.GetYellPlanetMusicIdUnlockYells(), UserData.PutYellCount);
			int planetSpriteIndex = releaseYellCdIndex - 1;
			// The clamp only raises a negative index to 0; when no threshold is met, the index is
			// -1 and becomes 0.
			planetSpriteIndex = Mathf.Clamp(planetSpriteIndex, 0, planetSpriteIndex);
			Sprite yellPlanetSprite = SingletonBehaviour<ResourceDataManager>.Instance.GetYellPlanetSprite(planetSpriteIndex);
			this.planetImage.sprite = yellPlanetSprite;
		}
		else
		{
			this.planetImage.sprite = stageMasterData.GetStagePlanetSprite();
		}
		this.planetNameText.text = stageMasterData.stageTitle;
		this.albumImage.sprite = musicMasterData.GetJackectSprite();
		this.albumNameText.text = musicMasterData.albumName;
		this.musicNameText.text = musicMasterData.musicTitle;
		for (int i = 0; i < this.difficultInfos.Length; i++)
		{
			StageSelectConfirmContentsView.DifficultInfo difficultInfo = this.difficultInfos[i];
			// Array index i corresponds to difficulty i + 1, so difficultInfos must be ordered
			// from difficulty 1.
			SerializedMusicUserData musicUserData = MusicUserDataManager.GetMusicUserData(musicId, i + 1);
			difficultInfo.highscoreText.text = musicUserData.score.ToString();
			difficultInfo.maxComboText.text = musicUserData.maxCombo.ToString();
			// The rank image appears only for difficulties cleared at least once.
			if (musicUserData.clearCount > 0)
			{
				difficultInfo.scoreRankImage.gameObject.SetActive(true);
				difficultInfo.scoreRankImage.sprite = SingletonBehaviour<ResourceDataManager>.Instance.GetScoreRankSprit(musicUserData.ToRankValue());
			}
			else
			{
				difficultInfo.scoreRankImage.gameObject.SetActive(false);
			}
			if (musicUserData.fullComboCount > 0)
			{
				difficultInfo.fullComboObj.SetActive(true);
			}
			else
			{
				difficultInfo.fullComboObj.SetActive(false);
			}
			MusicMasterDataManager.MusicSettingData musicSettingData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(musicId, i + 1);
			difficultInfo.musicDifficultView.Init(musicSettingData.difficult);
		}
		this.InitSkinSelectContents();
		// The scroller is placed on the saved skin without animation; skin id n maps to page n -
		// 1.
		this.scrollSnapSelector.hIndex = UserData.selectSkinId - 1;
		this.scrollSnapSelector.NonSmoothSetPosition();
		this.UpdateFesBaloon();
	}
	public void InitSkinSelectContents()
	{
		// The CD magnification object is shown only after a store purchase.
		this.cdMagnificationObj.SetActive(SkinUserDataManager.IsPurchasedBuySkin());
		bool isLiveSkinUnlocked = false;
		SkinMasterDataManager.SkinMasterData[] skinMasterDatas = SingletonBehaviour<SkinMasterDataManager>.Instance.GetSkinMasterDatas();
		for (int i = 0; i < skinMasterDatas.Length; i++)
		{
			SkinMasterDataManager.SkinMasterData skinMasterData = skinMasterDatas[i];
			if (skinMasterData.isLiveSkin && SkinUserDataManager.IsUnlock(skinMasterData.skinId))
			{
				isLiveSkinUnlocked = true;
				break;
			}
		}
		// Live skins are listed once progress reaches 11 or any live skin is already unlocked;
		// otherwise they are hidden.
		bool isProgressed = UserData.GameProgressCount >= 11;
		int pageCount = 0;
		SkinSelectContentsView[] componentsInChildren = this.skinSelectContentsParent.GetComponentsInChildren<SkinSelectContentsView>();
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			SkinSelectContentsView skinSelectContentsView = componentsInChildren[j];
			// Child order determines skin id: the first SkinSelectContentsView found is skin 1.
			int skinId = j + 1;
			SkinMasterDataManager.SkinMasterData skinMasterData2 = SingletonBehaviour<SkinMasterDataManager>.Instance.GetSkinMasterData(skinId);
			if (isProgressed || isLiveSkinUnlocked)
			{
				skinSelectContentsView.Init(skinId);
				pageCount++;
			}
			else if (skinMasterData2.isLiveSkin)
			{
				skinSelectContentsView.gameObject.SetActive(false);
			}
			else
			{
				skinSelectContentsView.Init(skinId);
				pageCount++;
			}
		}
		// The page count includes only initialized tiles, so hidden live skins are not reachable
		// by scrolling.
		this.scrollSnapSelector.horizontalPages = pageCount;
	}
	public void ScrollValueChange()
	{
		// Page index 0 corresponds to skin 1.
		int selectSkinId = this.scrollSnapSelector.hIndex + 1;
		if (UserData.selectSkinId == selectSkinId)
		{
			return;
		}
		UserData.selectSkinId = selectSkinId;
		SkinSelectContentsView[] componentsInChildren = this.skinSelectContentsParent.GetComponentsInChildren<SkinSelectContentsView>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			SkinSelectContentsView skinSelectContentsView = componentsInChildren[i];
			skinSelectContentsView.Selected(selectSkinId);
		}
		// The new selection is saved immediately on every change.
		SaveDataManager.SaveSelectSkinId(selectSkinId);
	}
	public void PlayMusicDemoSound()
	{
		MusicMasterDataManager.MusicSettingData musicSettingData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(SingletonData<CommonData>.Instance.selectMusicId, 1);
		MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData(SingletonData<CommonData>.Instance.selectMusicId);
		this.demoSoundEndTime = musicMasterData.GetDemoMusicTimeEnd();
		// The handler marks the demo as playing once the fade-in completes, which arms the loop
		// check in Update.
		SoundManager.Instance.BGMFadeInAfter += delegate
		{
			this.isStartDemoSound = true;
		};
		// The demo starts at the master data's start time with a 1.5-second fade.
		SoundManager.Instance.PlayBGMFadeOutIn(musicSettingData.GetMusicSoundFileName(), 1.5f, true, musicMasterData.GetDemoMusicTimeStart(), false);
	}
	/// <summary>
	/// Counts the thresholds met from the front and stops at the first one not reached. For
	/// example, thresholds 100, 500 and 1000 with 600 put in give 2.
	/// </summary>
	private int GetReleaseYellCdIndex(int[] yellPlanetMusicIdUnlockYells, long putYellCount)
	{
		int releaseIndex = 0;
		for (int i = 0; i < yellPlanetMusicIdUnlockYells.Length; i++)
		{
			if (putYellCount < (long)yellPlanetMusicIdUnlockYells[i])
			{
				break;
			}
			releaseIndex++;
		}
		return releaseIndex;
	}
	public void UpdateFesBaloon()
	{
		int fesOpenTargetStageId = FesTimeUtil.GetFesOpenTargetStageId(TimeUtil.GetDateTimeNow(), UserData.NowStageID, StageMasterDataManager.stageMasterData.Length);
		TimeSpan fesTime;
		// The balloon is shown only while a festival is open and this popup's stage is the
		// festival's target stage.
		bool isFesOpen = FesTimeUtil.GetFesOpenRemainingTime(TimeUtil.GetDateTimeNow(), UserData.LastFesDisplayTime, out fesTime);
		if (isFesOpen)
		{
			if (this.stageId == fesOpenTargetStageId)
			{
				this.SetActiveFesBaloon(true);
				this.SetFesTime(fesTime);
			}
			else
			{
				this.SetActiveFesBaloon(false);
			}
		}
		else
		{
			this.SetActiveFesBaloon(false);
		}
	}
	public void SetFesTime(TimeSpan fesTime)
	{
		this.fesTimeText.text = TimeUtil.ToHHmmssFormatString(fesTime);
	}
	public void SetActiveFesBaloon(bool enable)
	{
		this.fesBaseObj.SetActive(enable);
	}
	public void OnPopupCloseAfter()
	{
		this.StopDemoSound();
		// Zero fade time and a true final argument, unlike the demo call, which passed false.
		SoundManager.Instance.PlayBGMFadeOutIn("bgm_select", 0f, true, 0f, true);
	}
	private void StopDemoSound()
	{
		this.isStopDemoSound = true;
	}
}
