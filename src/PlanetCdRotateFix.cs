/*
 * Zeroes this object's world rotation every frame, keeping it upright however its parents rotate.
 */
using UnityEngine;

public class PlanetCdRotateFix : MonoBehaviour {

	void Update () {
		transform.eulerAngles=Vector3.zero;
	}

}
