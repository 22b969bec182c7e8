/*
 * Waits until no fade is running, turns on the footer ad, then runs the base post step.
 */
using System.Collections;
using Dortefen.Fade;
using Casual.Advertisements;

public class FlowLogic_Sales : FlowBaseLogic {

	public override IEnumerator ExecutePostProcess () {
		while (FadeManager.Instance.IsFade()) {
			yield return null;
		}

		AdManager adManager = AdManager.Instance;
		adManager.EnableAd (AdManager.AdType.Footer);

		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePostProcess());
	}
}
