using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SettingTests
	{
		static TimingSettingContentsView TimingSettingPopup()
		{
			GameObject popup = Resources.NewPrefab("Screen/Popup/UI_Popup_TimingSetting");
			TimingSettingContentsView view = TestScene.Fill(popup.AddComponent<TimingSettingContentsView>());
			view.timingSlider.minValue = -20f;
			view.timingSlider.maxValue = 20f;
			return view;
		}

		[Fact]
		public void J11_TappingLateToTheBeatMeasuresAndSavesATimingOffset()
		{
			TestScene.Start();
			TimingSettingPopup();
			TimingAdjustContentsView view = TestScene.Fill(TestScene.Make<TimingAdjustContentsView>("UI_Popup_TimingAdjust", true));
			float last = 0f;
			for (int frame = 0; frame < 60 * 20; frame++)
			{
				EngineLoop.Step();
				if (view == null) break;
				float beat = TestScene.Get<float>(view, "startCheckTime") % 1f;
				if (last < 0.6f && beat >= 0.6f) view.Tap();
				last = beat;
			}
			TestScene.Run(1.5f);

			Assert.Equal(CasualUtils.ViewValueToTimingAdjustValue(10) - 3, UserData.TimingAdjustValue);
			TimingSettingContentsView setting = TimingSettingContentsView.Instance;
			Assert.True(setting.settingCompleteText.activeSelf);
			Assert.Equal(7f, setting.timingSlider.value);
			Assert.Equal(0.07f, UserData.CalcTimingAdjustTime(), 3);
		}

		[Fact]
		public void J12_TheSettingSlidersSaveTheVolumesAndTheAlertSwitches()
		{
			TestScene.Start();
			SettingContentsView setting = TestScene.Fill(TestScene.Make<SettingContentsView>("UI_Popup_Setting", true));
			foreach (UnityEngine.UI.Slider slider in new[] { setting.bgmSlider, setting.seSlider }) slider.maxValue = 10f;
			setting.bgmSlider.onValueChanged.AddListener(value => setting.OnBgmVolumeSliderValueChange());
			setting.seSlider.onValueChanged.AddListener(value => setting.OnSeVolumeSliderValueChange());
			setting.cdSalesCompleteSlider.onValueChanged.AddListener(value => setting.OnCdSalesCompleteSliderValueChange());
			EngineLoop.Step();
			Assert.Equal(7f, setting.bgmSlider.value);
			Assert.Equal(1f, setting.cdSalesCompleteSlider.value);

			setting.bgmSlider.value = 3f;
			setting.seSlider.value = 10f;
			setting.cdSalesCompleteSlider.value = 0f;
			TestScene.Start(Application.persistentDataPath);

			Assert.Equal(0.3f, UserData.bgmVolume, 3);
			Assert.Equal(1f, UserData.seVolume, 3);
			Assert.False(UserData.isAlertMuteCdSalesComplete);
			Assert.Equal(0.3f, Dortefen.Sound.SoundManager.Instance.GetComponent<AudioSource>().volume, 3);
		}
	}
}
