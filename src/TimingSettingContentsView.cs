/*
 * Timing settings popup. On start it converts the saved adjust value with the shared helper and
 * shows it on the slider. Each slider change displays the slider value and stores the converted
 * adjust value. SetSettingCompleteText switches the popup to its completion layout with an OK
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>ミスしたタイミング微調整用管理コントローラー</summary>
public class TimingSettingContentsView : SingletonBehaviour<TimingSettingContentsView>
{
    public Text timingText;
    public Slider timingSlider;

    public GameObject descriptionText;
    public GameObject settingCompleteText;
    public GameObject okButton;
    public GameObject closeButton;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        // 保存されている調整値をスライダーに反映する
        InitTimingAdjust(UserData.TimingAdjustValue);
    }

    public void SetSettingCompleteText()
    {
        descriptionText.SetActive(false);
        settingCompleteText.SetActive(true);
        okButton.SetActive(true);
        closeButton.SetActive(false);
    }

    public void InitTimingAdjust(int timingAdjust)
    {
        timingSlider.value = CasualUtils.TimingAdjustValueToViewValue(timingAdjust);
    }

    public void OnTimingAdjustSliderValueChange()
    {
        timingText.text = timingSlider.value.ToString();
        // 実値を保存
        UserData.TimingAdjustValue = CasualUtils.ViewValueToTimingAdjustValue((int)timingSlider.value);
    }

    public void OnPopupCloseAfterEvent()
    {
        // Only when a disc controller exists does closing mark the timing tutorial as done and
        // start delayed playback.
        if (SingletonBehaviour<DiskController>.Instance != null)
        {
            UserData.TutorialTimingAdjust = true;
            SingletonBehaviour<DiskController>.Instance.DelayPlayStart();
        }
    }
}
