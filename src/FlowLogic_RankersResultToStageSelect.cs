/*
 * Hides the rectangle ad, then runs FlowLogic_StageSelect's pre step, which only passes through to
 * FlowBaseLogic.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_RankersResultToStageSelect : FlowLogic_StageSelect {

	public override IEnumerator ExecutePreProcess () {
		// AD消し
		Casual.Advertisements.AdManager adManager = Casual.Advertisements.AdManager.Instance;
		adManager.DisableAd(Casual.Advertisements.AdManager.AdType.Rectangle);

		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePreProcess());
	}

}
