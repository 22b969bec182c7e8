/*
 * Wraps a list of floats in a class marked serializable.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SerializedMusicMoleData
{
	/// <summary>
	/// 譜面データのリスト.
	/// </summary>
	public List<float> musicMoleDataList = new List<float>();
}
