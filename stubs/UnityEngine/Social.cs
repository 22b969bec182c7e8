// Stand-in for the engine's social API (Game Center on iOS, the Google Play plug-in on Android):
// no service is reachable here, so sign-in and a score load answer false; what is reported or
// shown is recorded.
using System;
using Stubs;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		int rank { get; }
		long value { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }

			public void Authenticate(Action<bool> callback) { StubCalls.Record("social.Authenticate"); callback(false); }
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore localUserScore { get { return null; } }

			public void LoadScores(Action<bool> callback) { StubCalls.Record("social.LoadScores " + id); callback(false); }
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			StubCalls.Record("social.ReportProgress " + achievementID + " " + progress);
			callback(false);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			StubCalls.Record("social.ReportScore " + board + " " + score);
			callback(false);
		}

		public static void ShowLeaderboardUI() { StubCalls.Record("social.ShowLeaderboardUI"); }
	}
}
