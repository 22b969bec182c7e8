/*
 * Flow whose banner step only yields one frame instead of running the base version.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_PlanetArrival : FlowBaseLogic {

	public override IEnumerator ViewAdBanner () {
		yield return null;
	}
}
