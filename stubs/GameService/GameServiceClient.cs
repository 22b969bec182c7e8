// Stand-in for the game service (Google Play Games / Game Center): no network here, so sign-in
// fails, a rank request fails, and reports and scores are recorded and dropped.
using System;

namespace Stubs.GameService
{
	public static class GameServiceClient
	{
		public static bool IsSignedIn { get { return false; } }

		public static void SignIn(Action<bool> onFinished) { StubCalls.Record("gameservice.SignIn"); onFinished(false); }
		public static void ReportAchievement(string achievementId) { StubCalls.Record("gameservice.ReportAchievement " + achievementId); }
		public static void SubmitScore(string leaderboardId, long score) { StubCalls.Record("gameservice.SubmitScore " + leaderboardId + " " + score); }
		public static void ShowLeaderboard(string leaderboardId) { StubCalls.Record("gameservice.ShowLeaderboard " + leaderboardId); }

		public static void LoadPlayerRank(string leaderboardId, Action<int, long> onSucceeded, Action onFailed)
		{
			StubCalls.Record("gameservice.LoadPlayerRank " + leaderboardId);
			onFailed();
		}
	}
}
