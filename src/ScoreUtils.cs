using UnityEngine;

public static class ScoreUtils {

	/// <summary>
	/// S is the best rank and has the value 0.
	/// </summary>
	public enum ScoreRank {
		S = 0,
		A = 1,
		B = 2,
		C = 3,
	}

	/// <summary>
	/// The score out of maxScore: the share of good notes weighs noteWeight, the share of stars
	/// (holds included) weighs starWeight. A chart without stars gives the notes the whole weight.
	/// </summary>
	public static int CalcScore(int scoreCount, int starCount, int maxComboCount, int noteMaxCount, int starMaxCount, int maxScore, int noteWeight = 83, int starWeight = 17) {
		float noteRate = noteMaxCount > 0 ? Mathf.Clamp01((float)scoreCount / noteMaxCount) : 0f;
		float starRate = starMaxCount > 0 ? Mathf.Clamp01((float)starCount / starMaxCount) : 0f;
		if (starMaxCount <= 0) {
			return Mathf.RoundToInt(maxScore * noteRate);
		}
		if (noteMaxCount <= 0) {
			return Mathf.RoundToInt(maxScore * starRate);
		}
		float rate = (noteRate * noteWeight + starRate * starWeight) / (noteWeight + starWeight);
		return Mathf.RoundToInt(maxScore * rate);
	}

	/// <summary>
	/// perS, perA and perB are the shares of maxScore that each rank needs.
	/// </summary>
	public static ScoreRank CalcRank(int score, int maxScore, float perS, float perA, float perB) {
		if (score >= maxScore * perS) {
			return ScoreRank.S;
		}
		if (score >= maxScore * perA) {
			return ScoreRank.A;
		}
		if (score >= maxScore * perB) {
			return ScoreRank.B;
		}
		return ScoreRank.C;
	}

	public static int ToRankValue(ScoreRank rank) {
		return (int)rank;
	}

	public static string ToRankString(ScoreRank rank) {
		return rank.ToString();
	}

	/// <summary>
	/// Greater than 0 when the new rank is better (a smaller value).
	/// </summary>
	public static int CompareRank(int newRankValue, int oldRankValue) {
		return oldRankValue - newRankValue;
	}
}
