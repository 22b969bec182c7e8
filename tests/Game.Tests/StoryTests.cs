using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StoryTests
	{
		/// <summary>The story screen's end button, as the Story prefab holds it.</summary>
		public static void StoryScreen()
		{
			GameObject story = Resources.NewPrefab("Screen/UI/UI_Story");
			StoryNextSceneButton next = story.AddComponent<StoryNextSceneButton>();
			next.stageSelectFlowButton = TestScene.FlowButton(story.transform, "StageSelect", "FlowLogic_StageSelect");
			next.planetArrivalFlowButton = TestScene.FlowButton(story.transform, "PlanetArrival", "FlowLogic_PlanetArrival");
			next.staffrollFlowButton = TestScene.FlowButton(story.transform, "Game", "FlowLogic_StoryToGame");
		}

		[Fact]
		public void J6_UnlockingAPlanetPaysYellReadsItsEndingAndArrivesAtTheNextPlanet()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.YellCount = 40000;
			StoryScreen();
			GameObject popup = Resources.NewPrefab("Screen/Popup/UI_Popup_PlanetUnlockConfirm");
			TestScene.Fill(popup.AddComponent<PlanetUnlockConfirmContentsView>());
			PageFlowButton ok = TestScene.FlowButton(popup.transform, "Story", "FlowLogic_PlanetUnlockToStory");
			GameObject stageSelect = StageSelectScreen.Open();
			PlanetContentsView planet2 = System.Array.Find(stageSelect.GetComponentsInChildren<PlanetContentsView>(true), p => p.stageId == 2);

			planet2.planetUnlockButton.OnClick();
			EngineLoop.Step();
			PopupManager.GetPopupObject("UI_Popup_PlanetUnlockConfirm").GetComponentInChildren<PageFlowButton>().CallOnClick();
			TestScene.Run(1f);

			Assert.Equal("Story", PageFlowManager.Instance.NowScreenId);
			Assert.Equal(10000, UserData.YellCount);
			Assert.Equal(2, UserData.GameProgressCount);
			Assert.Equal(2, UserData.NowStoryMinorID);

			Object.FindObjectOfType<StoryNextSceneButton>().OnClick();
			TestScene.Run(1f);

			Assert.Equal("PlanetArrival", PageFlowManager.Instance.NowScreenId);
			Assert.Equal(3, UserData.GameProgressCount);
			Assert.Equal(2, UserData.NowStageID);
			Assert.True(StoryMemoryUserDataManager.ContainsCompletedMemoryIdList("1_2"));
		}
	}
}
