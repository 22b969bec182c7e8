using System;
using System.Globalization;

public static class TimeUtil {

	public static DateTime GetDateTimeNow() {
		return DateTime.Now;
	}

	public static DateTime GetDateTimeNowUtc() {
		return DateTime.UtcNow;
	}

	/// <summary>
	/// Round-trips with ToStringToDateTime, the kind (UTC or local) included.
	/// </summary>
	public static string ToDateTimeToString(DateTime dateTime) {
		return dateTime.ToString("o", CultureInfo.InvariantCulture);
	}

	public static DateTime ToStringToDateTime(string dateTimeString) {
		return DateTime.Parse(dateTimeString, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	/// <summary>
	/// "HH:mm:ss" with the hours counted past a day; a span already over shows 00:00:00.
	/// </summary>
	public static string ToHHmmssFormatString(TimeSpan timeSpan) {
		if (timeSpan < TimeSpan.Zero) {
			timeSpan = TimeSpan.Zero;
		}
		return string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
	}
}
