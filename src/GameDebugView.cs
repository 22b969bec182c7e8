/*
 * Debug panel for adjusting test playback settings through sliders, each paired with a text label
 * that shows its value. Init fills the sliders from the current music length, the common disc
 * cycle time and the user's timing adjustment, then calls each change handler to refresh its
 * label. The getters hand the chosen music start time and bar cycle time to callers. The
 * timing-adjust handler also writes the slider back into UserData through the CasualUtils
 * conversions.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDebugView : SingletonBehaviour<GameDebugView> {
	
	public GameObject debugBaseObj;
	public GameObject recordStopButton;
	public GameObject recordText;
	public GameObject viewScoreObject;
	public Slider musicStartTimeSlider;
	public Text musicStartTimeText;
	public Slider barCycleTimeSlider;
	public Text barCycleTimeText;
	public Slider timingAdjustSlider;
	public Text timingAdjustText;

	public void Init () {
		// Each Init step is followed by its change handler called directly, so the labels match
		// the sliders even when setting the value did not change it.
		InitMusicStartTime (PlayMusicDataManager.musicData.musicLength);
		OnMusicStartTimeSliderValueChange ();
		InitBarCycleTime (SingletonData<CommonData>.Instance.GetDiscCycleTime ());
		OnBarCycleTimeSliderValueChange ();
		InitTimingAdjust (UserData.TimingAdjustValue);
		OnTimingAdjustSliderValueChange ();
	}

	public void SetActiveDebugBaseObj (bool enable) {
		debugBaseObj.SetActive (enable);
	}

	public void SetActiveRecordStopButton (bool enable) {
		recordStopButton.SetActive (enable);
	}

	public void ChangeActiveViewScoreObject () {
		viewScoreObject.SetActive (!viewScoreObject.activeSelf);
	}

	public void InitMusicStartTime (float musicLength) {
		// The slider spans the whole track and resets to its start: for a 120-second song it
		// covers 0 to 120 and starts at 0.
		musicStartTimeSlider.maxValue = musicLength;
		musicStartTimeSlider.value = 0;
	}

	public float GetMusicStartTime () {
		return musicStartTimeSlider.value;
	}

	public void OnMusicStartTimeSliderValueChange () {
		// The value is shown with three decimals, so 12.5 reads "12.500".
		musicStartTimeText.text = "" + musicStartTimeSlider.value.ToString ("0.000");
	}

	public void InitBarCycleTime (float barCycleTime) {
		barCycleTimeSlider.value = barCycleTime;
	}

	public float GetBarCycleTime () {
		return barCycleTimeSlider.value;
	}
	
	public void OnBarCycleTimeSliderValueChange () {
		barCycleTimeText.text = "" + barCycleTimeSlider.value.ToString ("0.000");
	}

	public void InitTimingAdjust (int timingAdjust) {
		timingAdjustSlider.value = CasualUtils.TimingAdjustValueToViewValue (timingAdjust);
	}
	
	public void OnTimingAdjustSliderValueChange () {
		timingAdjustText.text = "" + timingAdjustSlider.value;
		// The slider value is truncated to int before conversion. Because Init calls this handler,
		// opening the panel also writes the round-tripped value back to
		// UserData.TimingAdjustValue.
		UserData.TimingAdjustValue = CasualUtils.ViewValueToTimingAdjustValue ((int)timingAdjustSlider.value);
	}
}
