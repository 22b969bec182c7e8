/*
 * Binds the settings sliders to user data. Awake replaces the purchase manager's static close
 * event with a listener that hides the input blocker and sets a billing log tag on success. Start
 * copies the saved volumes and alert-mute flags into the sliders, hides the restore button, and
 * only then sets initFinished. Each change handler writes the slider's value to user data and
 * saves it. The volume handlers also apply the new value to the sound player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Dortefen.Sound;

/// <summary>設定画面用制御</summary>
public class SettingContentsView : SingletonBehaviour<SettingContentsView>
{
	public Slider bgmSlider;
	public Slider seSlider;
	public Slider cdSalesCompleteSlider;
	public Slider speedySalesModeSlider;
	public Slider fesEventStartSlider;
	public GameObject restoreButtonObj;
	public GameObject buyProcessInputBlockObj;

	// 初回のみスライダーの値を変更するためのフラグ処理
	[HideInInspector]
	public bool initFinished = false;

	void Awake()
	{
		// Assigning a new event object drops any listener that was registered on the previous one.
		InAppPurchaseManager.closeAfterUnityEvent = new InAppPurchaseManager.CloseAfterUnityEvent();
		InAppPurchaseManager.closeAfterUnityEvent.AddListener((isSucess) =>
		{
			//課金成功の範囲なら、ログにタグを設定
			if (isSucess == true) { LogPushTagManager.SetTagBilling(); }

			// ゲームの状態を戻す
			buyProcessInputBlockObj.SetActive(false);
		});
	}

	/// <summary>
	/// Setting a slider value raises its change handler when the value differs, so these calls also
	/// write and save the same values back.
	/// </summary>
	public void Start()
	{
		// スライダーの値セット
		SetBgmVolumeSlider(UserData.bgmVolume);
		SetSeVolumeSlider(UserData.seVolume);
		SetCdSalesCompleteSlider(UserData.isAlertMuteCdSalesComplete);
		SetSpeedySalesModeSlider(UserData.isAlertMuteSpeedySalesMode);
		SetFesEventStartSlider(UserData.isAlertMuteFesEventStart);

		restoreButtonObj.SetActive(false); // リストアボタン

		// Set only after every slider is filled, so the handlers raised above play no selection
		// sound.
		initFinished = true;
	}

	// BGM用スライダー変更時処理
	public void OnBgmVolumeSliderValueChange()
	{
		// Unlike the other sliders, a BGM change plays no selection sound.
		SetBgmVolume();
	}

	// SE用スライダー変更時処理
	public void OnSeVolumeSliderValueChange()
	{
		// 初回（ゲーム起動時）は音を鳴らさない
		if (initFinished == true) { SoundManager.Instance.PlaySE("se_select", false); }
		SetSeVolume();
	}

	public void OnCdSalesCompleteSliderValueChange()
	{
		// 初回（ゲーム起動時）は音を鳴らさない
		if (initFinished == true) { SoundManager.Instance.PlaySE("se_select", false); }
		SetIsAlertMuteCdSalesComplete();
	}

	public void OnSpeedySalesModeSliderValueChange()
	{
		// 初回（ゲーム起動時）は音を鳴らさない
		if (initFinished == true) { SoundManager.Instance.PlaySE("se_select", false); }
		SetIsAlertMuteSpeedySalesMode();
	}

	public void OnFesEventStartSliderValueChange()
	{
		// 初回（ゲーム起動時）は音を鳴らさない
		if (initFinished == true) { SoundManager.Instance.PlaySE("se_select", false); }
		SetIsAlertMuteFesEventStart();
	}

	// BGMのスライダー値セット
	public void SetBgmVolume()
	{
		// スライダーの値をユーザーデータに保存
		UserData.bgmVolume = GetBgmVolumeSlider();
		// BGMの音量を変更
		SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume(UserData.bgmVolume);
		// 音量更新処理
		SaveDataManager.SaveBgmVolume(UserData.bgmVolume);
	}

	// SEのスライダー値セット
	public void SetSeVolume()
	{
		// スライダーの値をユーザーデータに保存
		UserData.seVolume = GetSeVolumeSlider();
		// SEの音量を変更
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume(UserData.seVolume);
		// 音量更新処理
		SaveDataManager.SaveSeVolume(UserData.seVolume);
	}

	/// <summary>
	/// These alert flags are only stored and saved here; nothing in this view applies them to
	/// sound.
	/// </summary>
	public void SetIsAlertMuteCdSalesComplete()
	{
		// スライダーの値をユーザーデータに保存
		UserData.isAlertMuteCdSalesComplete = GetCdSalesCompleteSlider();

		// ミュート更新処理
		SaveDataManager.SaveAlertIsMuteCdSalesComplete(UserData.isAlertMuteCdSalesComplete);
	}

	public void SetIsAlertMuteSpeedySalesMode()
	{
		// スライダーの値をユーザーデータに保存
		UserData.isAlertMuteSpeedySalesMode = GetSpeedySalesModeSlider();

		// ミュート更新処理
		SaveDataManager.SaveAlertIsMuteSpeedySalesMode(UserData.isAlertMuteSpeedySalesMode);
	}
	public void SetIsAlertMuteFesEventStart()
	{
		// スライダーの値をユーザーデータに保存
		UserData.isAlertMuteFesEventStart = GetFesEventStartSlider();

		// ミュート更新処理
		SaveDataManager.SaveAlertIsMuteFesEventStart(UserData.isAlertMuteFesEventStart);
	}

	// リストア処理開始時に呼ばれる処理
	public void SetActiveBuyProcessInputBlockObj()
	{
		// Hidden again by the close listener registered in Awake.
		buyProcessInputBlockObj.SetActive(true);
	}

	#region BGM
	private void SetBgmVolumeSlider(float val)
	{
		// The slider holds ten times the stored volume: stored 0.7 shows as 7, and
		// GetBgmVolumeSlider turns 7 back into 0.7.
		bgmSlider.value = val * 10f;
	}

	private float GetBgmVolumeSlider()
	{
		return bgmSlider.value / 10f;
	}
	#endregion

	#region SE
	private void SetSeVolumeSlider(float val)
	{
		// Same tenfold scaling as the BGM slider.
		seSlider.value = val * 10f;
	}

	private float GetSeVolumeSlider()
	{
		return seSlider.value / 10f;
	}
	#endregion

	private void SetCdSalesCompleteSlider(bool val)
	{
		// Toggle sliders use 0 for false and 1 for true.
		cdSalesCompleteSlider.value = val == false ? 0f : 1f;
	}

	private bool GetCdSalesCompleteSlider()
	{
		// Only an exact 1 reads as true, so any other value, such as 0.5, counts as false.
		return cdSalesCompleteSlider.value == 1f ? true : false;
	}

	private void SetSpeedySalesModeSlider(bool val)
	{
		speedySalesModeSlider.value = val == false ? 0f : 1f;
	}

	private bool GetSpeedySalesModeSlider()
	{
		return speedySalesModeSlider.value == 1f ? true : false;
	}

	private void SetFesEventStartSlider(bool val)
	{
		fesEventStartSlider.value = val == false ? 0f : 1f;
	}

	private bool GetFesEventStartSlider()
	{
		return fesEventStartSlider.value == 1f ? true : false;
	}
}
