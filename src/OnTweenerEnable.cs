/*
 * On every enable, switches on all uTweener components found on this object and its active
 * children.
 */
using UnityEngine;
using uTools;

public class OnTweenerEnable : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		var tweens = GetComponentsInChildren<uTweener>();

		foreach(var tween in tweens){
			tween.enabled = true;
		}
	}
}
