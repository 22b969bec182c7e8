using System.Collections;
using UnityEngine;

/// <summary>
/// To the game screen: waits for the BGM fade-out before the screen fades.
/// </summary>
public class FlowLogic_Game : FlowBaseLogic {

	public override IEnumerator ExecutePreProcess () {
		yield return new WaitForSeconds(GetFadeOutTime());
		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePreProcess());
	}

	/// <summary>
	/// Seconds of the BGM fade-out that the flow waits for.
	/// </summary>
	protected virtual float GetFadeOutTime () {
		return 0f;
	}
}
