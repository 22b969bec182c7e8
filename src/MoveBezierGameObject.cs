/*
 * Moves localPosition along a cubic Bezier through MoveStart's points on scaled time, then
 * destroys the object on arrival.
 */
using UnityEngine;

/// <summary>
/// Moves its object along a cubic Bezier curve over the time given, then removes it.
/// </summary>
public class MoveBezierGameObject : MonoBehaviour
{
	private Vector2 startPos, controlPos1, controlPos2, endPos;
	private float moveTime;
	private float elapsedTime;
	private bool isMoving;

	public void MoveStart(Vector2 start, Vector2 control1, Vector2 control2, Vector2 end, float duration)
	{
		startPos = start;
		controlPos1 = control1;
		controlPos2 = control2;
		endPos = end;
		moveTime = duration;
		elapsedTime = 0f;
		isMoving = true;
		transform.localPosition = start;
	}

	private void Update()
	{
		if (!isMoving)
		{
			return;
		}
		elapsedTime += Time.deltaTime;
		// A duration of 0 or less jumps to the end and destroys the object on the first Update.
		float t = moveTime > 0f ? Mathf.Clamp01(elapsedTime / moveTime) : 1f;
		float u = 1f - t;
		// Bernstein weights: at t = 0.5 they are 0.125, 0.375, 0.375 and 0.125.
		transform.localPosition = startPos * (u * u * u) + controlPos1 * (3f * u * u * t) + controlPos2 * (3f * u * t * t) + endPos * (t * t * t);
		if (t >= 1f)
		{
			isMoving = false;
			Destroy(gameObject);
		}
	}
}
