/*
 * Pause-screen controls for BGM and SE volume, with pausing and resuming of the BGM. The sliders
 * use ten times the stored volume, and each change is written to UserData, SoundPlayManager and
 * saved data. PauseBGM records whether BGM was playing so that RestartBGM resumes only in that
 * case.
 */
using UnityEngine;
using UnityEngine.UI;
using Casual.Advertisements;
using Dortefen.Sound;

public class PauseContentsView : SingletonBehaviour<PauseContentsView> {

	public Slider bgmSlider;
	public Slider seSlider;
	public GameObject homeButton;
	public GameObject rankersHelpButton;

	[HideInInspector]
	public bool initFinished;

	private bool isPlayingBGM;

	public void Start () {
		SetBgmVolumeSlider (UserData.bgmVolume);
		SetSeVolumeSlider (UserData.seVolume);
		// Set only after the stored volumes are loaded, so slider changes during loading play no
		// select sound.
		initFinished = true;
	}

	public void PauseBGM () {
		isPlayingBGM = SoundManager.Instance.IsPlayingBGM ();
		SoundManager.Instance.PauseBGM ();
	}

	public void RestartBGM () {
		if (isPlayingBGM) {
			SoundManager.Instance.RestartBGM ();
		}
	}

	public void OnBgmVolumeSliderValueChange () {
		SetBgmVolume ();
	}

	public void OnSeVolumeSliderValueChange () {
		// Plays a sample sound so the player can hear the new SE level.
		if (initFinished) {			
			SoundManager.Instance.PlaySE ("se_select", false);
		}
		SetSeVolume ();
	}

	public void SetBgmVolume () {
		UserData.bgmVolume = GetBgmVolumeSlider ();
		SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume (UserData.bgmVolume);
		SaveDataManager.SaveBgmVolume (UserData.bgmVolume);
	}

	public void SetSeVolume () {
		UserData.seVolume = GetSeVolumeSlider ();
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume (UserData.seVolume);
		SaveDataManager.SaveSeVolume (UserData.seVolume);
	}

	void SetBgmVolumeSlider (float val) {
		// Stored volume times ten: 0.7 puts the slider at 7, and the getters divide by ten.
		bgmSlider.value = val * 10;
	}

	float GetBgmVolumeSlider () {
		return bgmSlider.value / 10;
	}
 
	void SetSeVolumeSlider (float val) {
		seSlider.value = val * 10;
	}

	float GetSeVolumeSlider () {
		return seSlider.value / 10;
	}
}
