using System;
using System.Collections.Generic;

/// <summary>
/// The festival is held every day from 20:00 to 22:00 (local time), on one of the planets reached
/// so far, a different one each day.
/// </summary>
public static class FesTimeUtil {
	private const int FesStartHour = 20;
	private const int FesHours = 2;

	public static int GetFesOpenTargetStageId(DateTime now, int nowStageId, int stageCount) {
		int reached = Math.Max(1, Math.Min(nowStageId, stageCount));
		return now.DayOfYear % reached + 1;
	}

	/// <summary>
	/// True while a festival is open, with the time left until it closes.
	/// </summary>
	public static bool GetFesOpenRemainingTime(DateTime now, DateTime lastFesDisplayTime, out TimeSpan remainingTime) {
		DateTime start = now.Date.AddHours(FesStartHour);
		DateTime end = start.AddHours(FesHours);
		bool isOpen = now >= start && now < end;
		remainingTime = isOpen ? end - now : TimeSpan.Zero;
		return isOpen;
	}

	/// <summary>
	/// Seconds from now to each of the next count festival starts.
	/// </summary>
	public static int[] GetNextFesOpenStartRemainingTimes(DateTime now, DateTime lastFesDisplayTime, int count) {
		List<int> result = new List<int>();
		DateTime start = now.Date.AddHours(FesStartHour);
		if (start <= now) {
			start = start.AddDays(1);
		}
		for (int i = 0; i < count; i++) {
			result.Add((int)(start.AddDays(i) - now).TotalSeconds);
		}
		return result.ToArray();
	}
}
