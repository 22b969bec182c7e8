/*
 * Behaves like FlowLogic_Common, but its banner step only yields one frame.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_Common_NonBanner : FlowLogic_Common {

	public override IEnumerator ViewAdBanner () {
		yield return null;
	}
}
