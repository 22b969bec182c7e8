/*
 * Spawns shooting stars at random intervals and sends each one along a Bezier path. Update
 * accumulates frame time and, once the current random interval of 4 to 6 seconds has elapsed,
 * picks a new interval and creates a star. Each star starts at a random position and moves 800 to
 * 1000 units horizontally and 300 to 500 units downward over 2.5 seconds.
 */
using System;
using UnityEngine;

public class ShootingStarController : MonoBehaviour
{
	public GameObject shootingStarObj;
	public GameObject shootingStarParentObj;
	private float updateProcessTime;
	private float updateProcessInterval;
	/// <summary>
	/// Minimum and maximum seconds between stars; both ends are inclusive for the float overload of
	/// Random.Range.
	/// </summary>
	private Vector2 updateProcessIntervalRange = new Vector2(4f, 6f);
	private Vector2 createPosRangeX = new Vector2(-500f, 500f);
	private Vector2 createPosRangeY = new Vector2(-400f, 600f);
	private Vector2 moveDistanceRangeX = new Vector2(800f, 1000f);
	private Vector2 moveDistanceRangeY = new Vector2(300f, 500f);
	private void Awake()
	{
		this.updateProcessInterval = UnityEngine.Random.Range(this.updateProcessIntervalRange.x, this.updateProcessIntervalRange.y);
	}
	private void Update()
	{
		this.updateProcessTime += Time.deltaTime;
		if (this.updateProcessTime >= this.updateProcessInterval)
		{
			// The overshoot is kept, so spawning does not drift later over time.
			this.updateProcessTime -= this.updateProcessInterval;
			this.updateProcessInterval = UnityEngine.Random.Range(this.updateProcessIntervalRange.x, this.updateProcessIntervalRange.y);
			this.CreateShootingStar();
		}
	}
	private void CreateShootingStar()
	{
		GameObject shootingStar = InstantiateUtil.Instantiate(this.shootingStarParentObj, this.shootingStarObj);
		float posX = UnityEngine.Random.Range(this.createPosRangeX.x, this.createPosRangeX.y);
		float posY = UnityEngine.Random.Range(this.createPosRangeY.x, this.createPosRangeY.y);
		Vector2 startPos = new Vector2(posX, posY);
		float moveX = UnityEngine.Random.Range(this.moveDistanceRangeX.x, this.moveDistanceRangeX.y);
		// A star starting left of 0 travels right, otherwise left. For example, a start x of -200
		// with moveX 900 ends at x 700.
		float direction = (posX < 0f) ? 1 : -1;
		moveX *= direction;
		float moveY = UnityEngine.Random.Range(this.moveDistanceRangeY.x, this.moveDistanceRangeY.y);
		moveY *= -1f;
		Vector2 endPos = startPos + new Vector2(moveX, moveY);
		// Both control points lie on y 0, at half and two thirds of the horizontal move; with
		// moveX 900 they are at x 450 and 600.
		Vector2 controlPos1 = new Vector2(moveX / 2f, 0f);
		Vector2 controlPos2 = new Vector2(moveX / 3f * 2f, 0f);
		shootingStar.GetComponent<MoveBezierGameObject>().MoveStart(startPos, controlPos1, controlPos2, endPos, 2.5f);
	}
}
