/*
 * Scrolls the staff roll from top to bottom over a fixed 75 seconds once MoveStart is called, and
 * plays two close animations before destroying its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameStaffrollContorller : SingletonBehaviour<MainGameStaffrollContorller> {

	const float playTime = 75.0f;
	public uTools.uTweener closeAnimation;
	public uTools.uTweener closeAnimation2;
	public ScrollRect scrollRect;
	
	private float time;
	private bool isMoveStart = false;
	private Vector2 normalizedPosition;

	private Vector2 tempVector2 = new Vector2();
	private Vector2 SetVector2 (float x, float y) {
		tempVector2.x = x;
		tempVector2.y = y;
		return tempVector2;
	}

	public void MoveStart () {
		isMoveStart = true;
		// Keeps the current position so that only the vertical part is changed.
		normalizedPosition = scrollRect.normalizedPosition;
	}
	
	public void MoveStop () {
		isMoveStart = false;
	}

	public void Destroy () {
		// A new UnityEvent drops any earlier listeners, so only this destroy runs when
		// closeAnimation finishes. closeAnimation2 plays at the same time without a listener.
		closeAnimation.onFinished = new UnityEngine.Events.UnityEvent ();
		closeAnimation.onFinished.AddListener (() => {
			Destroy (gameObject);
		}
		);
		closeAnimation.enabled = true;
		closeAnimation2.enabled = true;
	}

	void Update () {
		if (isMoveStart) {
			time += Time.deltaTime;
			// Normalized y runs from 1 (top) to 0 (bottom): after 37.5 s pos is 0.5, and at 75 s
			// it reaches 0 and scrolling stops.
			float pos = 1f - Mathf.Clamp01 (time / playTime);
		normalizedPosition.y = pos;
		scrollRect.normalizedPosition = normalizedPosition;

			if (pos <= 0f) {
				MoveStop ();
			}
		}
	}
}
