/*
 * Decides whether a login bonus is due by comparing calendar days only.
 */
using UnityEngine;
using System;

/// <summary>
/// ログボの時間ユーティリティ.
/// </summary>
public static class LoginBonusTimeUtil
{
	/// <summary>
	/// 指定された時間が今日ログインしていないかどうか.
	/// </summary>
	/// <param name="now">今の時間.</param>
	/// <param name="lastLoginBonusGetTime">最後にログボ受け取った時間.</param>
	/// <returns>ログインしていなければ true.</returns>
	public static bool IsLoginBonus(DateTime now, DateTime lastLoginBonusGetTime)
	{
		// 時間の情報を除外する
		var nowDate = new DateTime(now.Year, now.Month, now.Day);
		var lastLoginBonusTime = new DateTime(lastLoginBonusGetTime.Year, lastLoginBonusGetTime.Month, lastLoginBonusGetTime.Day);
		Debug.Log(nowDate + " : " + lastLoginBonusTime);

		// Times of day are dropped, so 23:59 and 00:01 on the next day count as different days and
		// return true.
		if (nowDate <= lastLoginBonusTime)
		{
			return false;
		}

		return true;
	}
}
