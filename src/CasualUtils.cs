using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class CasualUtils {

	private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

	//タイミング調整の1目盛りの秒数
	private const float TimingAdjustStepTime = 0.01f;
	//表示値0に当たる内部値
	private const int TimingAdjustViewZero = 10;

	public static Vector3 GetVector3(float x, float y, float z) {
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// Reads the JSON form of a [Serializable] class: its public fields by name.
	/// </summary>
	public static T Deserialize<T>(string text) {
		return JsonSerializer.Deserialize<T>(text, jsonOptions);
	}

	/// <summary>
	/// Seconds taken from the music clock for a stored timing value.
	/// </summary>
	public static float CalcTimingAdjustTime(int timingAdjustValue) {
		return TimingAdjustValueToViewValue(timingAdjustValue) * TimingAdjustStepTime;
	}

	/// <summary>
	/// The stored timing value that makes up for an average tap delay (seconds).
	/// </summary>
	public static int CalcTimingAdjustSettingValue(float adjustTime) {
		return ViewValueToTimingAdjustValue(Mathf.RoundToInt(adjustTime / TimingAdjustStepTime));
	}

	public static float TimingAdjustValueToViewValue(int timingAdjustValue) {
		return timingAdjustValue - TimingAdjustViewZero;
	}

	public static int ViewValueToTimingAdjustValue(int viewValue) {
		return viewValue + TimingAdjustViewZero;
	}

	public static string JoinString<T>(IList<T> list, string separator) {
		return string.Join(separator, list);
	}

	/// <summary>
	/// An index drawn with the given weights.
	/// </summary>
	public static int GetRandomIndex(int[] weights) {
		int total = 0;
		foreach (int weight in weights) {
			total += weight;
		}
		int value = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < weights.Length; i++) {
			if (value < weights[i]) {
				return i;
			}
			value -= weights[i];
		}
		return weights.Length - 1;
	}

	/// <summary>
	/// Shuffles the array in place and returns it.
	/// </summary>
	public static T[] ArrayShuffle<T>(T[] array) {
		for (int i = array.Length - 1; i > 0; i--) {
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = array[i];
			array[i] = array[j];
			array[j] = tmp;
		}
		return array;
	}
}
