/*
 * The pre step fades out the BGM over 1.5 seconds and hides the rectangle ad. It then writes the
 * rankers track for the current rankers play count into CommonData before running FlowLogic_Game's
 * pre step. GetFadeOutTime returns the same 1.5 value.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_RankersContinueToGame : FlowLogic_Game {

	public override IEnumerator ExecutePreProcess () {
		Dortefen.Sound.SoundManager soundManager = Dortefen.Sound.SoundManager.Instance;
		soundManager.PlayBGMFadeOut(1.5f);

		// AD消し
		Casual.Advertisements.AdManager adManager = Casual.Advertisements.AdManager.Instance;
		adManager.DisableAd(Casual.Advertisements.AdManager.AdType.Rectangle);

		RankersMusicDataManager.RankersMusicData rankersMusicData = RankersMusicDataManager.GetRankersPlayMusicData (RankersData.rankersPlayCount);
		// The music ID and sub number come from the same lookup result, so the two always describe
		// one track.
		SingletonData<CommonData>.Instance.selectMusicId = rankersMusicData.musicId;
		SingletonData<CommonData>.Instance.selectMusicSubNo = rankersMusicData.subNo;
		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePreProcess());
	}

	protected override float GetFadeOutTime () {
		return 1.5f;
	}
}
