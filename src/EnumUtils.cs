/*
 * Returns a random declared value of enum T, each equally likely.
 */
using System;

public static class EnumUtils {

	public static T Random<T>() where T : struct {
		Array values = Enum.GetValues(typeof(T));
		return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
	}
}
