/*
 * Draws a hold gauge as a radial fill between a start angle and an end angle on the disk, with
 * star objects marking both ends. Init normalizes the angles, sizes the fill and places the two
 * stars. Once StartStarObjToFollowBar has been called, Update runs every frame: it snaps the start
 * star to the DiskController bar and re-sizes the fill from the bar's angle, so the gauge shrinks
 * toward the end angle as the bar moves.
 */
using UnityEngine;
using Dortefen.PageFlow;
using UnityEngine.UI;

public class ChargeNote : MonoBehaviour
{
	public Image chargeImage;

	GameObject startStarObj;
	GameObject endStarObj;

	/// 開始の位置
	public float startAngle;
	/// 終了の位置
	public float endAngle;
	/// 時計回しかどうか
	public bool isClockwise;
	/// 開始の位置をバーと動かすかどうか
	bool isStartFollowBar;
	/// バーがEndAngleまで到達したかどうか
	bool isBarMoveToEndAngle;
	/// 初期のチャージ角度
	float initChargeAngle;

	void Awake() {
		// Image.fillAmount is clamped to 0..1, so this shows a full fill until Init sizes it.
		chargeImage.fillAmount = float.MaxValue;
	}

	public void Init(float startAngle, float endAngle, bool isClockwise, GameObject chargeNoteObj)
	{
		this.startAngle = startAngle;
		this.endAngle = endAngle;
		this.isClockwise = isClockwise;

		SetChargeAngle(startAngle, endAngle, isClockwise);

		// バーに重ならないようにだけのためのノーツ
		// 開始の位置のスター
		startStarObj = InstantiateManager.Instantiate(gameObject, chargeNoteObj);
		startStarObj.transform.eulerAngles = CasualUtils.GetVector3(0, 0, startAngle);
		// 終了の位置のスター
		endStarObj = InstantiateManager.Instantiate(gameObject, chargeNoteObj);
		endStarObj.transform.eulerAngles = CasualUtils.GetVector3(0, 0, endAngle);
	}

	/// <summary>
	/// The object is rotated to the end angle and the fill runs from there back toward the start.
	/// For example, clockwise with start 90 and end 30 gives a span of 60 degrees and a fill of
	/// 60/360. The follow-bar calls compare against the initChargeAngle set by the first,
	/// non-follow call.
	/// </summary>
	void SetChargeAngle(float startAngle, float endAngle, bool isClockwise, bool isFollowBarUpdate = false)
	{
		startAngle = NormalizeAngle(startAngle);
		endAngle = NormalizeAngle(endAngle);
		gameObject.transform.eulerAngles = new Vector3(0, 0, endAngle);

		float chargeAngle;
		if (isClockwise)
		{
			chargeImage.fillClockwise = false;
			chargeAngle = startAngle - endAngle;
			if (chargeAngle < 0) chargeAngle += 360;
		}
		else
		{
			chargeImage.fillClockwise = true;
			chargeAngle = endAngle - startAngle;
			if (chargeAngle < 0) chargeAngle += 360;
		}

		if (isFollowBarUpdate)
		{
			// Latches once the bar has closed the span to at most the initial one. Nothing in this
			// class clears it.
			if (chargeAngle <= initChargeAngle)
			{
				isBarMoveToEndAngle = true;
			}
		}
		else
		{
			initChargeAngle = chargeAngle;
		}

		// fillは 0 ~ 1
		float per = chargeAngle / 360;
		// バーがEndAngleを超えたときはfillを書き換える
		if (isFollowBarUpdate && isBarMoveToEndAngle && 0 > (initChargeAngle - chargeAngle))
		{
			// After the latch, a span larger than the initial one means the bar has passed the end
			// angle and the gap has wrapped, for example an initial 60 turning into 355. The gauge
			// is emptied here rather than shown as a near-full ring.
			chargeImage.fillAmount = 0;
		}
		else
		{
			chargeImage.fillAmount = per;
		}
	}

	/// <summary>
	/// 開始の位置をバーと動かすようにする
	/// </summary>
	public void StartStarObjToFollowBar()
	{
		isStartFollowBar = true;
	}

	void Update()
	{
		if (isStartFollowBar)
		{
			var barTransform = SingletonBehaviour<DiskController>.Instance.barObj.transform;
			// 開始位置にあるStarをBarにピッタリと重ねる
			startStarObj.transform.eulerAngles = barTransform.eulerAngles;
			// 開始位置にあるStarに沿ってEndAngleまでゲージが減る
			SetChargeAngle(barTransform.eulerAngles.z, endAngle, isClockwise, true);
		}
	}

	float NormalizeAngle(float angle)
	{
		// レンジを0 - 360度に起こす、負の角度はレンジをシフトして360 -> 0度レンジに戻す
		var norm = angle % 360;
		// C# % keeps the sign of the dividend, so -30 % 360 is -30 and is shifted to 330, while
		// 720 gives 0.
		if (norm < 0)
		{
			norm += 360;
		}
		return norm;
	}
}
