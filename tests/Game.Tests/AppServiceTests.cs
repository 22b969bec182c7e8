/*
 * Each test starts a fresh scene with TestScene.Start and then drives one app service: sharing,
 * paused-app notifications, the news and community buttons, clearing the save, and a page flow.
 * Most checks read the calls recorded in Stubs.StubCalls, counted by prefix with
 * TestScene.CallsTo. Others check UserData, the scheduled notifications or the opened URLs.
 */
using System.IO;
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class AppServiceTests
	{
		[Fact]
		public void J17_AStoryIsSharedOnLineAsTextAndOnTwitterWithAScreenshotTakenWithoutTheBanner()
		{
			TestScene.Start();
			StoryContentsView story = TestScene.Fill(TestScene.Make<StoryContentsView>(), 2);
			story.enabled = false;
			ShareButton share = TestScene.Make<ShareButton>();

			share.OpenLine("Story");
			share.OpenTwitter();
			// Right after both buttons only one share is recorded; the second share is only
			// counted after the scene has run for 12 seconds.
			Assert.Equal(1, TestScene.CallsTo("share "));
			TestScene.Run(12f);

			Assert.Equal(2, TestScene.CallsTo("share ストーリーを読みました！"));
			// Finds the share whose text ends with the screenshot path under persistentDataPath.
			// The calls just before and just after it must hide and then show the banner, so the
			// screenshot is taken while the banner is hidden.
			int tweet = System.Linq.Enumerable.ToList(Stubs.StubCalls.All).FindIndex(c => c.StartsWith("share ") && c.EndsWith(Application.persistentDataPath + "/image.png"));
			Assert.Equal("nend.Hide nendProductBannerObject", Stubs.StubCalls.All[tweet - 1]);
			Assert.Equal("nend.Show nendProductBannerObject", Stubs.StubCalls.All[tweet + 1]);
		}

		[Fact]
		public void J20_PausingSchedulesTheRemindersAndTheSoldOutNoticeAndResumingCancelsThem()
		{
			TestScene.Start();
			CdSalesDataManager.AddCdSalesData(new System.Collections.Generic.List<SerializedCdSalesData> { new SerializedCdSalesData(2, 1, 120, 20, 180, TimeUtil.GetDateTimeNowUtc().AddSeconds(-600), SerializedCdSalesData.Sign.Teranaka) });

			EngineLoop.ApplicationPause(true);
			AndroidNotificationManager notifications = AndroidNotificationManager.instance;
			// 86400 is one day and 2678400 is 31 days, both in seconds.
			Assert.Contains(notifications.scheduled, n => n.Time == 86400 && n.Title == "エールの星");
			Assert.Contains(notifications.scheduled, n => n.Time == 2678400);
			// The sold-out notice is checked against a ten-second window rather than one exact
			// value.
			Assert.Contains(notifications.scheduled, n => n.Time >= 2990 && n.Time <= 3000 && n.Message == "CDが売り切れました！");

			EngineLoop.ApplicationPause(false);
			// Resuming must leave no scheduled notification at all, not just remove the ones added
			// by this pause.
			Assert.Empty(notifications.scheduled);
		}

		[Fact]
		public void J25_TheNewsButtonOpensTheNewsAndClearsItsBadge()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.IsCheckedNews = false;
			StageSelectScreen.Open();
			GameObject badge = StageSelectContentsView.Instance.newNewsObj;
			Assert.True(badge.activeSelf);

			TestScene.Make<NewsButton>().OnClick();

			// Exactly one URL must be opened by the click, with no second page for the same press.
			Assert.Single(Application.OpenedURLs);
			Assert.True(UserData.IsCheckedNews);
			Assert.False(badge.activeSelf);
		}

		[Fact]
		public void J28_TheCommunityButtonOpensTheCommunityWhenItIsOn()
		{
			TestScene.Start(inspector: debug => debug.useLobiCommunity = true);

			TestScene.Make<CommunityButton>().OnCommunity();

			Assert.Equal(1, TestScene.CallsTo("lobi.OpenOfficialCommunity"));
			Assert.Equal(1, TestScene.CallsTo("analytics.event Link/"));
		}

		[Fact]
		public void J27_ClearingTheSaveStartsTheNextRunFresh()
		{
			TestScene.Start();
			UserData.YellCount = 777;
			UserData.GameProgressCount = 5;

			TestScene.Make<DebugButton>().OnClickInitSaveData();
			// Starts again on the same data path, so the values below are what the next run reads
			// after the clear: 0 yells, 0 progress, 3 star pieces and the news marked as seen.
			TestScene.Start(Application.persistentDataPath);

			Assert.Equal(0, UserData.YellCount);
			Assert.Equal(0, UserData.GameProgressCount);
			Assert.Equal(3, UserData.StarPieceCount);
			Assert.True(UserData.IsCheckedNews);
		}

		[Fact]
		public void J18_AFlowHidesTheFooterBannerDuringTheTransitionAndShowsItAfter()
		{
			TestScene.Start();
			// Clearing the record first means the exact comparison below sees only the flow's own
			// calls, in order: hide, then show.
			Stubs.StubCalls.Clear();

			TestScene.Flow(new FlowLogic_Common(), "Collection");

			Assert.Equal(new[] { "nend.Hide nendProductBannerObject", "nend.Show nendProductBannerObject" }, Stubs.StubCalls.All);
		}
	}
}
