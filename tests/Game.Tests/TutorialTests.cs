using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class TutorialTests
	{
		[Fact]
		public void J24_TheStageSelectTutorialShowsUntilItsStepsAreReadAndThenNeverAgain()
		{
			TestScene.Start();
			UserData.IsCheckedUpdateAnnounce = true;
			GameObject popup = Resources.NewPrefab("Screen/Popup/UI_Popup_Tutorial_StageSelect");
			TestScene.Fill(popup.AddComponent<TutorialStageSelectContentsView>());
			popup.AddComponent<TutorialStageSelectButton>();
			StageSelectScreen.Open();
			TutorialStageSelectContentsView tutorial = TutorialStageSelectContentsView.Instance;
			Assert.True(tutorial.window1st.activeSelf);

			TutorialStageSelectButton next = Object.FindObjectOfType<TutorialStageSelectButton>();
			next.OnTutorialNext();
			Assert.True(tutorial.window2nd.activeSelf);
			Assert.False(UserData.TutorialStageSelect);
			TestScene.Run(0.5f);
			next.OnTutorialNext();
			TestScene.Run(1f);
			Assert.True(tutorial.window3rd.activeSelf);
			Assert.True(UserData.TutorialStageSelect);

			PopupManager.ClearPopup();
			EngineLoop.Step();
			StageSelectContentsView.Instance.Init();
			EngineLoop.Step();
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_Tutorial_StageSelect"));
		}
	}
}
