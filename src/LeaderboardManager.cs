using UnityEngine.Events;
using Casual.GameCenter;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The leaderboards of the game service, through the engine's social API. Nothing is asked of
/// the service unless it may be.
/// </summary>
public class LeaderboardManager
{
	public class RankScore
	{
		public int rank;
		public long score;
	}

	private static LeaderboardManager instance;

	private static readonly string[] leaderboardIds = { "leaderboard_put_yell" };

	public static LeaderboardManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LeaderboardManager();
			}
			return instance;
		}
	}

	public string GetLeaderboardId(int index)
	{
		return leaderboardIds[index];
	}

	public void ShowLeaderboard()
	{
		if (GameCenterServiceManager.Instance.CanRequest)
		{
			Social.ShowLeaderboardUI();
		}
	}

	public void SubmitScore(int score, int leaderboardIndex)
	{
		if (GameCenterServiceManager.Instance.CanRequest)
		{
			Social.ReportScore(score, GetLeaderboardId(leaderboardIndex), success => { });
		}
	}

	/// <summary>
	/// The player's rank on the board; onFailed runs when it can't be had.
	/// </summary>
	public void GetLeaderBoardRankWithUpdate(string leaderboardId, UnityAction<RankScore> onSucceed, UnityAction onFailed)
	{
		if (!GameCenterServiceManager.Instance.CanRequest)
		{
			onFailed();
			return;
		}
		ILeaderboard leaderboard = Social.CreateLeaderboard();
		leaderboard.id = leaderboardId;
		leaderboard.LoadScores(success =>
		{
			if (success)
			{
				onSucceed(new RankScore { rank = leaderboard.localUserScore.rank, score = leaderboard.localUserScore.value });
			}
			else
			{
				onFailed();
			}
		});
	}
}
