/*
 * Shows the player's leaderboard rank and refreshes it periodically. In official mode the whole
 * panel is hidden and nothing else runs. Otherwise Init shows "-" and requests a rank, and a
 * coroutine waits for the game-service connection, shows the loading text and requests again. Each
 * request clears isNextUpdateRank, and the success or failure callback sets it again. Update
 * therefore re-requests every 15 seconds only after the previous request has answered.
 */
using Casual.GameCenter;
using Dortefen.PageFlow;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RankingController : SingletonBehaviour<RankingController>
{
	private const float updateInterval = 15f;
	public GameObject rankingParentObj;
	public GameObject rankingTextsObj;
	public GameObject getRankingTextObj;
	public UnityEngine.UI.Text rankingText;
	public SimpleBaseButton rankingButton;
	/// <summary>
	/// Seconds accumulated toward the next 15-second refresh; the overshoot is carried over rather
	/// than reset.
	/// </summary>
	private float updateProcessTime;
	private bool isInit;
	/// <summary>
	/// False while a leaderboard request is outstanding, so Update does not stack requests.
	/// </summary>
	private bool isNextUpdateRank;
	public void Init()
	{
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
		{
			this.rankingParentObj.SetActive(false);
		}
		else
		{
			this.rankingParentObj.SetActive(true);
			this.isInit = true;
			this.SetRankingTexts("-");
			this.UpdateRanking();
			base.StartCoroutine(this.FirstUpdateRanking());
		}
	}
	private void Update()
	{
		if (!this.isInit)
		{
			return;
		}
		if (!this.isNextUpdateRank)
		{
			return;
		}
		this.updateProcessTime += Time.deltaTime;
		if (this.updateProcessTime >= 15f)
		{
			// Subtracting keeps the leftover time; with 15.2 seconds accumulated, 0.2 carries into
			// the next interval.
			this.updateProcessTime -= 15f;
			this.UpdateRanking();
		}
	}
	private IEnumerator FirstUpdateRanking()
	{
		// Polls once per frame until connected, then switches to the loading text before asking
		// for the rank.
		while (!GameCenterServiceManager.Instance.IsConnect())
		{
			yield return null;
		}
		this.SetRankingTexts(string.Empty);
		this.UpdateRanking();
		yield break;
	}
	public void UpdateRanking()
	{
		// The button state is refreshed even when not connected, which disables it in that case.
		this.SetInteractableRankingButton();
		if (!GameCenterServiceManager.Instance.IsConnect())
		{
			// Without a connection isNextUpdateRank is left unchanged, so the periodic refresh
			// continues only if it was already armed.
			return;
		}
		this.isNextUpdateRank = false;
		LeaderboardManager.Instance.GetLeaderBoardRankWithUpdate(LeaderboardManager.Instance.GetLeaderboardId(0), new UnityAction<LeaderboardManager.RankScore>(this.GetLeaderboardRankSucceedAction), new UnityAction(this.GetLeaderboardRankFailedAction));
	}
	public void GetLeaderboardRankSucceedAction(LeaderboardManager.RankScore rankScore)
	{
		this.SetRankingTexts(rankScore.rank.ToString());
		this.isNextUpdateRank = true;
	}
	public void GetLeaderboardRankFailedAction()
	{
		this.SetRankingTexts("-");
		this.isNextUpdateRank = true;
	}
	private void SetInteractableRankingButton()
	{
		if (!GameCenterServiceManager.Instance.IsConnect())
		{
			this.rankingButton.SetInteractable(false);
		}
		else
		{
			this.rankingButton.SetInteractable(true);
		}
	}
	/// <summary>
	/// An empty or null string shows the loading object instead of a rank; any other value, such as
	/// "-", is displayed as the rank.
	/// </summary>
	private void SetRankingTexts(string ranking = "")
	{
		if (string.IsNullOrEmpty(ranking))
		{
			this.rankingTextsObj.SetActive(false);
			this.getRankingTextObj.SetActive(true);
		}
		else
		{
			this.rankingTextsObj.SetActive(true);
			this.getRankingTextObj.SetActive(false);
			this.rankingText.text = ranking;
		}
	}
}
