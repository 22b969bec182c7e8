using UnityEngine;

public static class AnimatorUtil {

	public static void Play(Animator animator, string stateName) {
		if (animator != null) {
			animator.Play(stateName);
		}
	}
}
