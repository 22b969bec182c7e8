/*
 * After the transition check and click sound, asks the leaderboard manager singleton to show the
 * ranking board.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Lobi;

/// <summary>ランキングページのボタン</summary>
public class RankingButton : SimpleBaseButton
{
	public void OnShowLeaderboard()
	{

		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		//Lobiでランキング表示
		LeaderboardManager.Instance.ShowLeaderboard();
	}
}
