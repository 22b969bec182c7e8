/*
 * Fills however many star images are assigned so that a difficulty on a 12-step scale spreads
 * across them, with one partly filled star for a remainder. Stars after the fifth are hidden
 * unless the difficulty reaches past five stars.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Music difficult view.
/// 全12難易度を元に音楽レベルを星マーク(UI Image Fillで表現)として
/// 表示するクラス.
/// </summary>
public class MusicDifficultView : MonoBehaviour {

	// 難易度の最大値
	private const int MaxDifficult = 12;
	// plainのアセットは最初から5つ目まで見える仕様なので、
	// 難易度が5より大きい場合は表示を切る必要があるので、その判定用.
	private const int BaseVisibleDifficultStarCount = 5;


	// 星アイコンの画像一覧.
	public Image[] difficultFillImages;
	// 星アイコンのぬりが一つ分を表現する値
	private float oneFillAmount;

	// 星アイコンの色.
	public Color difficultStarImageColor = Color.white;

    /// <summary>
    /// Awake must run before Init. oneFillAmount is stars per difficulty step, so 6 images give 6 /
    /// 12 = 0.5.
    /// </summary>
    private void Awake() {
		// ゲージの段階ごとのnumber.
		this.oneFillAmount = ((float)this.difficultFillImages.Length / (float)MaxDifficult);
	}

    // difficult(難易度)から星の表現を行う.
	public void Init(int difficult) {
		// Difficulty 7 at 0.5 per step gives 3.5: base_point is 3 full stars and full_star_point
		// is 0.5 for the fourth.
		int base_point = Mathf.FloorToInt(difficult * this.oneFillAmount);
		float full_star_point = (difficult * this.oneFillAmount) - (float)base_point;

		for (int i = 0; i < this.difficultFillImages.Length; ++i) {
            Image difficul = this.difficultFillImages[i];

			// The color is reset on every call.
			difficul.color = this.difficultStarImageColor;
			// Stars 1 to base_point are full, star base_point + 1 gets the fraction, and the rest
			// are empty.
			if ((i + 1) <= base_point) {
				difficul.fillAmount = 1.0f;
			} else if ((i + 1) == (base_point + 1)) {
				difficul.fillAmount = full_star_point;
			} else {
				difficul.fillAmount = 0f;
			}

			// 全てのImageがActiveになっているので、
			// 5以上の星は隠す.
			if (i >= BaseVisibleDifficultStarCount) {
				// Images from index 5 on are shown only when the total exceeds 5. With 6 images,
				// difficulty 11 (5.5) shows the sixth star and difficulty 10 (exactly 5.0) hides
				// it.
				if ((base_point + full_star_point) > BaseVisibleDifficultStarCount) {
					this.difficultFillImages[i].transform.parent.gameObject.SetActive(true);
				} else {
					this.difficultFillImages[i].transform.parent.gameObject.SetActive(false);
				}
			}
		}
	}
}
