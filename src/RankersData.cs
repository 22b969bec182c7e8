/*
 * Holds one rankers session's counters as static fields, which Init zeroes; because they are
 * static they are shared whether or not a SingletonData instance is used.
 */
using UnityEngine;

public class RankersData : SingletonData<RankersData>
{
	public static int rankersPlayCount;

	public static int rankersScore;
	public static int rankersMissCount;
	public static int rankersComboCount;

	public static int rankersNoteCount;
	public static int rankersStarCount;

	public static void Init()
	{
		// ゲーム開始前の状態に戻す
		rankersPlayCount = 0;

		rankersScore = 0;
		rankersMissCount = 0;
		rankersComboCount = 0;
		rankersNoteCount = 0;
		rankersStarCount = 0;
	}
}
