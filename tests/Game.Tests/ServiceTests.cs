using System.Collections;
using Casual.Advertisements;
using Casual.GameCenter;
using Dortefen.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class ServiceTests
	{
		[Fact]
		public void AnAchievementIsSavedReadBackAfterARestartAndNotUnlockedTwice()
		{
			TestScene.Start();
			string folder = Application.persistentDataPath;
			UserData.NowStoryMajorID = 1;
			UserData.NowStoryMinorID = 11;
			Assert.False(AchievementManager.Instance.IsReleaseAchievement(2));

			UnlockAchievementManager.Instance.UnlockStoryAchievement();
			UnlockAchievementManager.Instance.UnlockStoryAchievement();

			Assert.True(AchievementManager.Instance.IsReleaseAchievement(2));
			Assert.Equal(1, TestScene.CallsTo("social.ReportProgress achievement_2"));
			TestScene.Start(folder);
			Assert.True(AchievementManager.Instance.IsReleaseAchievement(2));
			Assert.False(AchievementManager.Instance.IsReleaseAchievement(1));
		}

		[Fact]
		public void InOfficialModeNoAdGameServiceOrAnalyticsCallReachesAStandIn()
		{
			TestScene.Start(inspector: debug => debug.officialMode = true);
			Stubs.StubCalls.Clear();

			AdManager.Instance.EnableAd(AdManager.AdType.Footer);
			AdManager.Instance.EnableAd(AdManager.AdType.Interstitial);
			bool failed = false;
			AdManager.Instance.ShowMovieAd(() => { }, () => failed = true);
			GameCenterServiceManager.Instance.Init();
			UnlockAchievementManager.Instance.UnlockSecretAchievement();
			LeaderboardManager.Instance.SubmitScore(10, 0);
			SimpleGoogleAnalytics.Instance.TrackEvent("Movie", "", "Shop", 0);
			TestScene.Run(1f);

			Assert.True(failed);
			Assert.False(AdManager.Instance.IsPreparedMovieReward());
			Assert.True(AchievementManager.Instance.IsReleaseAchievement(12));
			Assert.Empty(Stubs.StubCalls.All);
		}

		[Fact]
		public void AFinishedRewardedMovieGivesTheRewardAndAFailedOneClosesThePopup()
		{
			TestScene.Start();
			TestScene.Make<SalesContentsView>().enabled = false;
			SalesMovieContentsView view = TestScene.Make<SalesMovieContentsView>("UI_Popup_SalesMovie", true);
			view.characterImage = view.gameObject.AddComponent<Image>();
			view.salesDescriptionText = TestScene.Make<Text>();
			view.playMovieViewObjs = TestScene.Objects(1);
			view.movieRewardViewObjs = TestScene.Objects(1);
			view.playMovieButton = new GameObject("Play");
			view.preparationMovieButton = new GameObject("Preparing");
			TestScene.Run(0.1f);
			AdfurikunMovieController movie = AdfurikunMovieController.Instance;

			view.ShowMovie();
			Assert.Equal(0f, SoundPlayManagerVolume());
			EngineLoop.SendMessage(movie, "MovieRewardCallback", new ArrayList { "3", "ad", "6000" });
			Assert.True(view.movieRewardViewObjs[0].activeSelf);
			Assert.False(view.playMovieViewObjs[0].activeSelf);
			Assert.StartsWith("倍速セールが始まりました", view.salesDescriptionText.text);
			Assert.Equal(UserData.seVolume, SoundPlayManagerVolume());

			view.ShowMovie();
			EngineLoop.SendMessage(movie, "MovieRewardCallback", new ArrayList { "4", "ad", "6000" });
			TestScene.Run(0.1f);
			Assert.True(view == null);
			Assert.Equal(UserData.seVolume, SoundPlayManagerVolume());
		}

		static float SoundPlayManagerVolume()
		{
			return (float)typeof(Dortefen.Sound.SoundManager).GetField("seVolume", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Dortefen.Sound.SoundManager.Instance);
		}
	}
}
