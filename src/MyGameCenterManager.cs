/*
 * Groups debug and leaderboard helpers. A local score kept in PlayerPrefs under "score_data" is
 * bumped by OnAddScore and sent by OnSubmitScore, while the achievement helpers forward to
 * AchievementManager. Two static strings collect text about score loads. Init starts
 * GameCenterServiceManager and then copies newly released achievements.
 */
using UnityEngine;
using Casual.GameCenter;
using Dortefen.Localize;

/// <summary>
/// 自作GameCenterのマネージャー
/// ココにゲーム固有処理も書いていい
/// </summary>
public class MyGameCenterManager : SingletonBehaviour<MyGameCenterManager>
{
	public static string debugOnGUIText1 = string.Empty;
	public static string debugOnGUIText2 = string.Empty;

	//スコア保存先
	const string SCORE_SAVE_KEY = "score_data";

	//表示用
	GUIStyle style;

	void ScoreLoadSuceeded(LeaderboardManager.RankScore score)
	{
		AN_PoupsProxy.showMessage("ScoreLoadSuceeded", "score:" + score.score.ToString () + ", rank:" + score.rank, "close");

		// Appends with +=, so repeated successful loads pile up text, whereas ScoreLoadFailed
		// overwrites the whole string.
		debugOnGUIText2 +=  "All Time Score: "+ score.score +", Rank:"+score.rank;
	}

	//スコア取得失敗
	void ScoreLoadFailed()
	{
		debugOnGUIText2 =  "ScoreLoadFailed(null or empty)";
	}

	// AchievementデータをGameCenterRelease専用リストにコピー
	public void OnAchieveReleaseToGameCenter()
	{
		foreach(var item in AchievementManager.Instance.GetNewReleaseAchievementList())
		{
			// Each list item is cast to AchievementData only to log its number and title; the
			// uncast item is what gets added.
			var achieve = (AchievementManager.AchievementData)(item);
			Debug.Log("<color=#00ffffff>AchieveRelease:no=[" + achieve.no + "], title=[" + achieve.title + "]</color>");
			AchievementManager.Instance.Add(item);
		}
	}

	//デバッグ環境用実績リセット
	public void OnAchieveReset()
	{
		Debug.Log("AchievementReset!");
		AchievementManager.Instance.ResetAchievements();
		//先読み
		AchievementManager.Instance.LoadAchievementsData();
	}

	public void OnAddScore()
	{
		//セーブデータから取得してくる
		int score = PlayerPrefs.GetInt (SCORE_SAVE_KEY, 0);
		// A missing key reads as 0, so the first call stores 1.
		score++;

		//セーブする
		SaveScore (score);

		Debug.Log("AddScore:scoreNow=[" + score + "]");
	}

	public void OnSubmitScore()
	{
		//セーブデータから取得してくる
		int score = PlayerPrefs.GetInt (SCORE_SAVE_KEY, 0);

		Debug.Log("SubmitScore:score=[" + score + "]");

		LeaderboardManager.Instance.SubmitScore(score,0);//IDは0で固定
	}

	public void SubmitTotalVirtue()
	{

	}


	//手動だけど一応
	public void ShowLeaderboard()
	{
		Debug.Log ("ShowLeaderboard");
		LeaderboardManager.Instance.ShowLeaderboard();
	}

	public void ShowAchievementsUI()
	{
		GooglePlayManager.instance.ShowAchievementsUI();
	}

	public void SaveScore(int score)
	{
		PlayerPrefs.SetInt (SCORE_SAVE_KEY, score);
	}

	public int LoadScore()
	{
		// With no default given, PlayerPrefs returns 0 when the key is absent, matching the reads
		// in OnAddScore and OnSubmitScore.
		return PlayerPrefs.GetInt (SCORE_SAVE_KEY);
	}

	public void Init()
	{
		GameCenterServiceManager.Instance.Init();

		Instance.OnAchieveReleaseToGameCenter();
	}
}
