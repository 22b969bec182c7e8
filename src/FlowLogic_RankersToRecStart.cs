/*
 * The intermediate step resets RankersData and the rankers music table, then selects the track for
 * the current rankers play count before FlowLogic_RecStart's step. SetIsFesEvent is overridden to
 * clear isFesEvent unconditionally.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_RankersToRecStart : FlowLogic_RecStart {

	public override IEnumerator ExecuteIntermediateProcess () {
		RankersData.Init();
		RankersMusicDataManager.Init();

		// Runs after both Init calls, so the lookup sees the play count and table that were just
		// reset.
		RankersMusicDataManager.RankersMusicData rankersMusicData = RankersMusicDataManager.GetRankersPlayMusicData (RankersData.rankersPlayCount);
		SingletonData<CommonData>.Instance.selectMusicId = rankersMusicData.musicId;
		SingletonData<CommonData>.Instance.selectMusicSubNo = rankersMusicData.subNo;

		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}

	protected override void SetIsFesEvent () {
		SingletonData<CommonData>.Instance.isFesEvent = false;
	}
}
