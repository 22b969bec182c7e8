using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class StoryTests
	{
		/// <summary>The story screen's end button, as the Story prefab holds it.</summary>
		public static GameObject StoryScreen()
		{
			GameObject story = Resources.NewPrefab("Screen/UI/UI_Story");
			StoryNextSceneButton next = story.AddComponent<StoryNextSceneButton>();
			next.stageSelectFlowButton = TestScene.FlowButton(story.transform, "StageSelect", "FlowLogic_StageSelect");
			next.planetArrivalFlowButton = TestScene.FlowButton(story.transform, "PlanetArrival", "FlowLogic_PlanetArrival");
			next.staffrollFlowButton = TestScene.FlowButton(story.transform, "Game", "FlowLogic_StoryToGame");
			return story;
		}

		/// <summary>The story screen with its pages, balloons and buttons, as the Story prefab holds them.</summary>
		static GameObject StoryScreenWithPages()
		{
			GameObject story = StoryScreen();
			StoryContentsView view = TestScene.Fill(story.AddComponent<StoryContentsView>(), 6);
			TestScene.Set(view, "balloonColors", new Color[8]);
			TestScene.Get<GameObject>(view, "fadeObject").SetActive(false);
			TestScene.Get<GameObject>(view, "nextSceneButton").SetActive(false);
			TestScene.Get<GameObject>(view, "balloonObj").AddComponent<LayoutElement>();
			TestScene.Fill(story.AddComponent<StoryTextController>());
			story.AddComponent<Button_NextPage>();
			return story;
		}

		static void OpenStory(int minor)
		{
			UserData.NowStoryMajorID = 1;
			UserData.NowStoryMinorID = minor;
			TestScene.Flow(new FlowLogic_Common(), "Story");
		}

		/// <summary>Taps the page button and waits for the page (and any fade) to show.</summary>
		static void NextPage(float seconds = 1f)
		{
			Object.FindObjectOfType<Button_NextPage>().ProgressNextPage();
			TestScene.Run(seconds);
		}

		[Fact]
		public void J7_AStoryIsPagedThroughToItsEndAndRecordedAsRead()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			StoryScreenWithPages();
			OpenStory(1);
			StoryContentsView shown = StoryContentsView.Instance;
			Assert.Equal(2, StoryContentsView.nowPage);
			Assert.Equal(1, TestScene.CallsTo("analytics.screen Stage_Story_1_1"));

			Assert.False(TestScene.Get<GameObject>(shown, "nextSceneButton").activeSelf);

			NextPage();

			Assert.Equal(3, StoryContentsView.nowPage);
			Assert.Equal("ストーリー1-1のおわり。\nまたね。", TestScene.Get<Text>(Object.FindObjectOfType<StoryTextController>(), "storyMessageText").text);
			Assert.True(TestScene.Get<GameObject>(shown, "nextSceneButton").activeSelf);
			Object.FindObjectOfType<StoryNextSceneButton>().OnClick();
			Assert.True(StoryMemoryUserDataManager.ContainsCompletedMemoryIdList("1_1"));
			Assert.True(AchievementManager.Instance.IsReleaseAchievement(1));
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
	

		[Fact]
		public void J23_TheLastStoryLeadsToTheStaffRollSongAndItsEndingBackToStageSelect()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.GameProgressCount = 13;
			StoryScreenWithPages();
			StageSelectScreen.Register();
			GameScreen.Build(Resources.NewPrefab("Screen/UI/UI_Game").transform);
			TestScene.Fill(Resources.NewPrefab("Prefabs/Game/StaffRoll").AddComponent<MainGameStaffrollContorller>());
			GameObject review = Resources.NewPrefab("Screen/Popup/UI_Popup_EndingReview");
			TestScene.Set(review.AddComponent<EndingReviewButton>(), "button", TestScene.FlowButton(review.transform, "StageSelect", "FlowLogic_StaffrollToStageSelect"));
			OpenStory(13);
			NextPage();
			NextPage(5f);
			Assert.Equal(1, TestScene.CallsTo("movie Staffroll.mp4"));
			Assert.False(Dortefen.Sound.SoundManager.Instance.IsPlayingBGM());
			Assert.True(TestScene.Get<GameObject>(StoryContentsView.Instance, "nextSceneButton").activeSelf);

			Object.FindObjectOfType<StoryNextSceneButton>().OnClick();
			TestScene.Run(10f);
			Assert.Equal("Game", PageFlowManager.Instance.NowScreenId);
			Assert.Equal(42, SingletonData<CommonData>.Instance.selectMusicId);
			Assert.False(DiskController.Instance.pauseButtonObj.activeSelf);
			Assert.InRange(MainGameStaffrollContorller.Instance.scrollRect.normalizedPosition.y, 0.8f, 0.95f);
			TestScene.Run(60f);
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_EndingReview"));
			TestScene.Run(15f);

			Object.FindObjectOfType<EndingReviewButton>().OnClickReviewButton();
			TestScene.Run(1f);
			Assert.Contains(Application.OpenedURLs, url => url.Contains("store"));
			Assert.Equal("StageSelect", PageFlowManager.Instance.NowScreenId);
			Assert.True(StoryMemoryUserDataManager.ContainsCompletedMemoryIdList("1_13"));
		}

		[Fact]
		public void StoryPagesShowATweetThatEarnsYellWhenSharedShareTheFixedImageFromTheSharingPopupOpenTheReviewPopupOrSkipItWhenRefusedOpenTheTimingPopupAndFadeOnToTheNextPage()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			foreach (string popup in new[] { "UI_Popup_Review", "UI_Popup_TimingSetting" }) Resources.NewPrefab("Screen/Popup/" + popup);
			GameObject sharePopup = Resources.NewPrefab("Screen/Popup/UI_Popup_Share");
			sharePopup.AddComponent<ShareButton>();
			TestScene.Make<ButtonPopupCloseAnimation>(parent: sharePopup.transform);
			GameObject story = StoryScreenWithPages();
			story.AddComponent<ShareButton>();
			story.AddComponent<StoryRewardButton>();
			UserData.YellCount = 0;
			OpenStory(3);
			StoryContentsView view = StoryContentsView.Instance;
			NextPage();
			NextPage();
			Assert.True(TestScene.Get<GameObject>(view, "twitterBalloon").activeSelf);
			Assert.Equal("ストーリー1-3をよんだよ！", TestScene.Get<Text>(view, "twitterBalloonText").text);

			view.GetComponent<ShareButton>().OpenTwitter();
			Assert.True(TestScene.Get<GameObject>(view, "twitterRewardButton").activeSelf);
			view.GetComponent<StoryRewardButton>().OnClick();
			Assert.Equal(100, UserData.YellCount);
			NextPage();
			PopupManager.GetPopupObject("UI_Popup_Share").GetComponent<ShareButton>().ShareImageWithFacebook();
			TestScene.Run(1f);
			Assert.Equal(1, TestScene.CallsTo("share \n [iOS]https://app.example/ios\n[Android]https://app.example/android\n#SELRILIX " + Application.persistentDataPath + "/share_image.png"));
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_Share"));
			Assert.Equal("ストーリー1-3のつづき5。", TestScene.Get<Text>(Object.FindObjectOfType<StoryTextController>(), "storyMessageText").text);

			OpenStory(5);
			NextPage();
			Assert.NotNull(PopupManager.GetPopupObject("UI_Popup_Review"));
			UserData.neverShowReviewDialog = true;
			OpenStory(5);
			NextPage();
			NextPage();
			Assert.Equal("ストーリー1-5のおわり。\nまたね。", TestScene.Get<Text>(Object.FindObjectOfType<StoryTextController>(), "storyMessageText").text);
			OpenStory(2);
			NextPage();
			NextPage();
			Assert.NotNull(PopupManager.GetPopupObject("UI_Popup_TimingSetting"));

			OpenStory(11);
			NextPage(5f);
			Text message = TestScene.Get<Text>(Object.FindObjectOfType<StoryTextController>(), "storyMessageText");
			Assert.Equal("ストーリー1-11のつづき3。", message.text);
			NextPage(5f);
			Assert.Equal("ストーリー1-11のおわり。\nまたね。", message.text);
			Assert.True(TestScene.Get<GameObject>(StoryContentsView.Instance, "nextSceneButton").activeSelf);
		}
	}
}
