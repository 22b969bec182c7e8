using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a callback later on a hidden object of its own, so the caller needs no MonoBehaviour.
/// </summary>
public static class CoroutineCommon {

	private class Runner : MonoBehaviour { }

	private static Runner runner;

	private static Runner GetRunner() {
		if (runner == null) {
			runner = new GameObject("CoroutineCommon").AddComponent<Runner>();
		}
		return runner;
	}

	public static Coroutine CallWaitForSeconds(float seconds, Action action) {
		return GetRunner().StartCoroutine(WaitForSeconds(seconds, action));
	}

	public static Coroutine CallWaitForEndOfFrame(Action action) {
		return GetRunner().StartCoroutine(WaitForEndOfFrame(action));
	}

	/// <summary>
	/// Cancels every callback still waiting.
	/// </summary>
	public static void StopAllCoroutine() {
		GetRunner().StopAllCoroutines();
	}

	private static IEnumerator WaitForSeconds(float seconds, Action action) {
		yield return new WaitForSeconds(seconds);
		action();
	}

	private static IEnumerator WaitForEndOfFrame(Action action) {
		yield return new WaitForEndOfFrame();
		action();
	}
}
