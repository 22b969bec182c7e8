/*
 * Each frame, scales, fades and slides a planet by its vertical distance from a center marker.
 * Near the center it is full size, opaque and at x 0. Farther away it shrinks above or grows
 * slightly below, fades out, and moves back toward the x it started at.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetScaler : MonoBehaviour {

	private const float MinSizeDistanceY = 8.5f;
	private const float MaxSizeDistanceY = 2.0f;

	private const float MinSizeScaleMagni = 1.0f;
	private const float MaxSizeScale = 1.1f;

	private const float AlphaZeroDistanceY = 5.5f;
    private const float AlphaZeroDistanceYUpper = 15f;
	

	// blur.
	private const float BlurMax = 0.01f;

	// 横位置を変更しだす時のy座標.
	private const float SidePositionDistanceY = 4.5f;

	public RectTransform baseCenterPositionTr;
	public Image planetImage;

	private RectTransform rtr;


	private Vector3 scale;
	private CanvasGroup canvasGroup;
	private float defaultPlanetPositionX;

	void Awake() {
		this.rtr = this.GetComponent<RectTransform>();
		// A CanvasGroup must be on the same object, because its alpha is written every frame.
		this.canvasGroup = this.GetComponent<CanvasGroup>();

		this.SetMaterialBlurDistance( 0.0f );
	}

	// Use this for initialization
	void Start () {
		// 初期の場所をキャッシュする.
		this.defaultPlanetPositionX = this.rtr.position.x;
	}
	
	// Update is called once per frame
	void Update () {
		// CalcScale also sets the alpha and the x position before the scale is applied.
		float scale = this.CalcScale();

		this.scale.x = scale;
		this.scale.y = scale;
		this.scale.z = scale;

		this.rtr.localScale = this.scale;
	}

	/// <summary>
	/// 位置から現在のScaleを算出し取得する.
	/// </summary>
	/// <returns>The scale.</returns>
	private float CalcScale() {
		Vector3 currentpos = this.rtr.position;

		// bottomをPositionStartとして足していく.
		// ScrollSnapSelectorはsizeDeltaを無視するので注意.
		float distanceY = currentpos.y - this.baseCenterPositionTr.position.y;
		
		// アルファ値と比率をかける.
		float scaleRatio = 0.0f;
		if (distanceY > 0){
			// Using distanceY as its own lower bound means this Clamp only caps the value at 8.5.
			float limitedY = Mathf.Clamp(distanceY, distanceY, MinSizeDistanceY);
			// 基本は最小サイズ, 拡大を大きくしたい場合はここをいじる.
			float scale = 1.0f - (limitedY / MinSizeDistanceY);
			// Above the center, the scale falls from 1 at the center to 0 at 8.5 units, so 4.25
			// units gives 0.5.
			scale = scale * MinSizeScaleMagni;

			float absUnset = Mathf.Abs(distanceY);
			absUnset = Mathf.Clamp(absUnset, 0.0f, AlphaZeroDistanceYUpper);
			// Alpha above the center reaches 0 at 15 units.
			float a = 1.0f - (absUnset / AlphaZeroDistanceYUpper);
			this.canvasGroup.alpha = a;

			// max ~ 0.01.
			float blurDistance = (1.0f - a) / 100.0f;
			this.SetMaterialBlurDistance(blurDistance);

			scaleRatio = scale;
		}else{
			float limitedY = Mathf.Clamp(distanceY, distanceY, MinSizeDistanceY);
			// 基本は最小サイズ, 拡大を大きくしたい場合はここをいじる.
			float scale = 1.0f - (limitedY / MinSizeDistanceY);
			// Below the center distanceY is negative, so the scale grows past 1 and is capped at
			// 1.1, which is reached 0.85 units below.
			scale = Mathf.Clamp(scale, scale, MaxSizeScale);

			float absUnset = Mathf.Abs(distanceY);
			absUnset = Mathf.Clamp(absUnset, 0.0f, AlphaZeroDistanceY);
			// Below the center, alpha falls faster and reaches 0 at 5.5 units, so 2.75 units gives
			// 0.5.
			float a = 1.0f - (absUnset / AlphaZeroDistanceY);
			this.canvasGroup.alpha = a;

			// max ~ 0.01.
			float blurDistance = (1.0f - a) / 100.0f;
			this.SetMaterialBlurDistance(blurDistance);

			scaleRatio = scale;
		}

		// 横位置の調整.
		float absDistanceYSide = Mathf.Abs(distanceY);
		absDistanceYSide = Mathf.Clamp(absDistanceYSide, 0.0f, SidePositionDistanceY);
		Vector3 position = this.rtr.position;
		// x slides from 0 at the center to the cached start x once 4.5 units away, so 2.25 units
		// gives halfway.
		position.x = Mathf.Lerp(0.0f, this.defaultPlanetPositionX, absDistanceYSide / SidePositionDistanceY);
		this.rtr.position = position;

		// The final scale is kept within 0 to 1.5.
		scaleRatio = Mathf.Clamp(scaleRatio, 0.0f, 1.5f);
		return scaleRatio;
	}

	private void SetMaterialBlurDistance(float blurDistance) {
		// 高速化のためにblurを無効.
	}
}
