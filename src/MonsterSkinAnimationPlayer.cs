/*
 * Replays a tween when the monster skin is tapped.
 */
using UnityEngine;

public class MonsterSkinAnimationPlayer : SingletonBehaviour<MonsterSkinAnimationPlayer> {

	public uTools.uTweener animationTween;

	public void TapPlay () {
		// Switching it off first makes enabling take effect even while it is already enabled.
		animationTween.enabled = false;
		animationTween.enabled = true;
	}
}
