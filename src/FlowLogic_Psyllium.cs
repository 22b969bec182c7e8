/*
 * Fades out the BGM before the base intermediate step runs, and replaces the banner step with a
 * single-frame yield.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_Psyllium : FlowBaseLogic {

	public override IEnumerator ExecuteIntermediateProcess () {
		Dortefen.Sound.SoundManager soundManager = Dortefen.Sound.SoundManager.Instance;
		soundManager.PlayBGMFadeOut();

		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}

	public override IEnumerator ViewAdBanner () {
		yield return null;
	}
}
