/*
 * Holds the current song's chart in one static SerializedMusicData made of note times, star times
 * and charge holds with start and end times. The chart comes from a saved record keyed by song ID
 * and sub number, or from a master text asset, or is built up through the Add methods and written
 * back with SaveRecordMusicData. The static getters provide counts, ranges and first and last
 * times to scoring and play code, so any reload or clear affects all of them at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayMusicDataManager : SingletonBehaviour<PlayMusicDataManager>
{
	/// <summary>
	/// Shared by static and instance members; the load, clear and remove methods replace it.
	/// </summary>
	public static SerializedMusicData musicData = new SerializedMusicData();
	/// <summary>
	/// 初期化
	/// </summary>
	public static void Init()
	{
		ClearMusicDataList();
	}
	/// <summary>
	/// 楽曲データを消す
	/// </summary>
	public static void ClearMusicDataList()
	{
		musicData = new SerializedMusicData();
	}
	/// <summary>
	/// 楽曲データ読み込み
	/// </summary>
	/// <param name="musicId"></param>
	/// <param name="subNo"></param>
	public void LoadMusicData(int musicId, int subNo)
	{
		// A saved record for the song takes priority, and the master asset is read only when no
		// record exists.
		bool isRescoreLoad = LoadRecordMusicData(musicId, subNo);
		if (isRescoreLoad == false)
		{
			LoadMusicMasterData(musicId, subNo);
		}
	}
	public void LoadMusicMasterData(int musicId, int subNo)
	{
		MusicMasterDataManager.MusicSettingData setting = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(musicId, subNo);
		if (setting == null)
		{
			// Unknown song: a warning only, and musicData keeps its previous content.
			Debug.LogWarning("LoadMusicData(): 存在しない楽曲ID:" + musicId + ", SubNo:" + subNo);
			return;
		}
		Debug.Log("LoadMusicData() load music data:" + setting.GetMusicDataFileName());
		UnityEngine.Object obj = Resources.Load("MusicData/" + setting.GetMusicDataFileName(), typeof(TextAsset));
		TextAsset textData;
		try
		{
			textData = (TextAsset)UnityEngine.Object.Instantiate(obj);
		} catch (Exception e)
		{
			// A failed copy, such as one from a missing asset, is logged and leaves musicData
			// unchanged.
			Debug.LogException(e);
			return;
		}
		musicData = CasualUtils.Deserialize<SerializedMusicData>(textData.text);
	}
	/// <summary>
	/// 曲の長さをセットする。
	/// </summary>
	/// <param name="time"></param>
	public static void SetMusicLength(float time)
	{
		musicData.musicLength = time;
	}
	/// <summary>
	/// データをソートする
	/// </summary>
	static void SortMusicData()
	{
		// Notes and stars are sorted ascending by time, and charge holds are ordered by startTime.
		musicData.musicNoteDataList.Sort();
		musicData.musicStarDataList.Sort();
		musicData.musicChargeDataList.Sort(delegate(SerializedMusicData.ChargedNoteData a, SerializedMusicData.ChargedNoteData b)
		{
			if (a.startTime < b.startTime)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		});
	}
	/// <summary>
	/// 楽曲ミスのデータ追加
	/// </summary>
	/// <param name="time"></param>
	public static void AddMusicNoteData(float time)
	{
		musicData.musicNoteDataList.Add(time);
	}
	/// <summary>
	/// 楽曲スターのデータ追加
	/// </summary>
	/// <param name="time"></param>
	public static void AddMusicStarData(float time)
	{
		musicData.musicStarDataList.Add(time);
	}
	/// <summary>
	/// 楽曲溜めのデータ追加
	/// </summary>
	/// <param name="time"></param>
	public static void AddMusicChargeData(float startTime, float endTime)
	{
		SerializedMusicData.ChargedNoteData data = new SerializedMusicData.ChargedNoteData(startTime, endTime);
		musicData.musicChargeDataList.Add(data);
	}
	/// <summary>
	/// 楽曲ミスのデータ取得
	/// </summary>
	/// <param name="index">記録順</param>
	/// <returns></returns>
	public static float GetMusicNoteDataTime(int index)
	{
		// An index past the end yields 0, which GetMusicNoteAndStarAndChargeDataFirstTime treats
		// as no note.
		if (musicData.musicNoteDataList.Count <= index)
		{
			return 0.0f;
		}
		return musicData.musicNoteDataList[index];
	}
	/// <summary>
	/// 楽曲ノーツの終了時間を取得
	/// </summary>
	/// <returns></returns>
	static float GetMusicNoteDataLastTime()
	{
		if (musicData.musicNoteDataList.Count > 0)
		{
			// Takes the last entry, which is the latest time once the list has been sorted.
			return musicData.musicNoteDataList[musicData.musicNoteDataList.Count - 1];
		}
		else
		{
			return 0.0f;
		}
	}
	/// <summary>
	/// 楽曲ミスのデータのindexを取得
	/// </summary>
	/// <param name="index">記録順</param>
	/// <returns></returns>
	public static int SearchMusicNoteDataIndex(float time)
	{
		// Returns the first index whose time is at or after the given time, or else the last
		// index, or 0 for an empty list. With [1, 3, 5]: time 4 gives 2, time 6 also gives 2, and
		// time 0 gives 0.
		int index = 0;
		for (int i = 0; i < musicData.musicNoteDataList.Count; i++)
		{
			index = i;
			if (musicData.musicNoteDataList[i] >= time) break;
		}

		return index;
	}
	/// <summary>
	/// 楽曲スターのデータ取得
	/// </summary>
	/// <param name="startTime"></param>
	/// <param name="endTime"></param>
	/// <returns></returns>
	public static List<float> GetMusicStarDataTimes(float startTime, float endTime)
	{
		// A non-positive end means no upper bound. The range includes the start and excludes the
		// end.
		if (endTime <= 0)
		{
			endTime = float.MaxValue;
		}

		List<float> searchDatas = new List<float>();
		foreach (float time in musicData.musicStarDataList)
		{
			if (time >= startTime && time < endTime)
			{
				searchDatas.Add(time);
			}
		}

		return searchDatas;
	}
	/// <summary>
	/// 楽曲スターの終了時間を取得
	/// </summary>
	/// <returns></returns>
	static float GetMusicStarDataLastTime()
	{
		if (musicData.musicStarDataList.Count > 0)
		{
			return musicData.musicStarDataList[musicData.musicStarDataList.Count - 1];
		}
		else
		{
			return 0.0f;
		}
	}
	/// <summary>
	/// 楽曲溜めのデータ取得
	/// </summary>
	/// <param name="time"></param>
	/// <returns></returns>
	public static List<SerializedMusicData.ChargedNoteData> GetMusicChargeDataTimes(float startTime, float endTime)
	{
		if (endTime <= 0)
		{
			endTime = float.MaxValue;
		}

		List<SerializedMusicData.ChargedNoteData> searchDatas = new List<SerializedMusicData.ChargedNoteData>();
		foreach (SerializedMusicData.ChargedNoteData data in musicData.musicChargeDataList)
		{
			// Only the start time is tested, so a hold that began before startTime is left out
			// even if it is still running.
			if (data.startTime >= startTime && data.startTime < endTime)
			{
				searchDatas.Add(data);
			}
		}

		return searchDatas;
	}
	/// <summary>
	/// 楽曲チャージの終了時間を取得
	/// </summary>
	/// <returns></returns>
	static float GetMusicChargeDataLastTime()
	{
		if (musicData.musicChargeDataList.Count > 0)
		{
			// The latest end of any entry; a long hold may end after one that starts later.
			return musicData.musicChargeDataList.Max(data => data.endTime);
		}
		else
		{
			return 0.0f;
		}
	}

	/// <summary>
	/// 楽曲ノーツのデータ数を取得
	/// リプレイ用の時にはmusicDataが設定されていない場合があるのでstatic
	/// </summary>
	/// <returns></returns>
	public static int GetMusicNoteDataCount()
	{
		return musicData.musicNoteDataList.Count;
	}
	/// <summary>
	/// 楽曲スターのデータ数を取得
	/// </summary>
	/// <returns></returns>
	public static int GetMusicStarDataCount()
	{
		return musicData.musicStarDataList.Count;
	}
	/// <summary>
	/// 楽曲溜めのデータ数を取得
	/// </summary>
	/// <returns></returns>
	public static int GetMusicChargeDataCount()
	{
		// Each hold counts as two, so 5 holds give 10; IsFullCombo and SetFullCombo use this
		// total.
		return musicData.musicChargeDataList.Count * 2;
	}
	/// <summary>
	/// 楽曲ノーツのスターと溜めのデータ数を取得
	/// </summary>
	/// <returns></returns>
	public static int GetMusicStarAndChargeDataCount()
	{
		return (GetMusicStarDataCount() + GetMusicChargeDataCount());
	}
	/// <summary>
	/// 楽曲のデータ終了時間を取得
	/// </summary>
	/// <returns></returns>
	public static float GetMusicNoteAndStarAndChargeDataLastTime()
	{
		float noteTime = GetMusicNoteDataLastTime();
		float starTime = GetMusicStarDataLastTime();
		float chargeTime = GetMusicChargeDataLastTime();
		// Empty lists contribute 0, so an empty chart gives 0.
		return Mathf.Max(noteTime, starTime, chargeTime);
	}
	/// <summary>
	/// 楽曲のデータ開始時間を取得
	/// </summary>
	/// <returns></returns>
	public static float GetMusicNoteAndStarAndChargeDataFirstTime()
	{
		float noteTime = GetMusicNoteDataTime(0);
		// A 0 from GetMusicNoteDataTime means there are no notes, so it must not win the minimum.
		// A note placed at exactly 0 is skipped the same way.
		if (noteTime <= 0.0f)
		{
			noteTime = float.MaxValue;
		}
		float starTime = 0.0f;
		// The range 0 to 0 covers all times from 0 upward. The first match is the earliest only
		// when the list is sorted.
		List<float> starTimes = GetMusicStarDataTimes(0, 0);
		if (starTimes.Count > 0)
		{
			starTime = starTimes[0];
		} else
		{
			starTime = float.MaxValue;
		}
		float chargeTime = 0.0f;
		List<SerializedMusicData.ChargedNoteData> chargeTimes = GetMusicChargeDataTimes(0, 0);
		if (chargeTimes.Count > 0)
		{
			chargeTime = chargeTimes[0].startTime;
		} else
		{
			chargeTime = float.MaxValue;
		}

		// With no notes, stars or holds, the result is float.MaxValue.
		return Mathf.Min(noteTime, starTime, chargeTime);
	}

	/// <summary>
	/// 楽曲ミスのデータを保存する
	/// </summary>
	/// <param name="musicId"></param>
	public static void SaveRecordMusicData(int musicId, int subNo)
	{
		// Sorting before saving puts both the stored record and the live data in time order.
		SortMusicData();

		Dictionary<string, SerializedMusicData> dataMap = SaveDataManager.LoadRecordMusicData();
		if (dataMap == null)
		{
			dataMap = new Dictionary<string, SerializedMusicData>();
		}
		string key = CreateRecordMusicDataMapKey(musicId, subNo);
		// The key is "musicId_subNo", for example 12_3, and an existing record under that key is
		// replaced.
		dataMap[key] = musicData;
		SaveDataManager.SaveRecordMusicData(dataMap);
	}
	/// <summary>
	/// 楽曲ミスのデータを読み込む
	/// </summary>
	/// <param name="musicId"></param>
	/// <returns></returns>
	public static bool LoadRecordMusicData(int musicId, int subNo)
	{
		bool isRescoreMusic = false;
		Dictionary<string, SerializedMusicData> dataMap = SaveDataManager.LoadRecordMusicData();
		if (dataMap == null)
		{
			dataMap = new Dictionary<string, SerializedMusicData>();
		}
		string key = CreateRecordMusicDataMapKey(musicId, subNo);
		if (dataMap.ContainsKey(key))
		{
			// On a miss, musicData stays as it was and LoadMusicData falls back to the master
			// data.
			musicData = dataMap[key];
			isRescoreMusic = true;
		}
		return isRescoreMusic;
	}

	/// <summary>
	/// 楽曲ミスのデータを削除する
	/// </summary>
	/// <param name="musicId"></param>
	public static void RemoveRecordMusicData(int musicId, int subNo)
	{
		// The current chart is cleared even when no record exists, and the map is saved back
		// either way.
		ClearMusicDataList();
		Dictionary<string, SerializedMusicData> dataMap = SaveDataManager.LoadRecordMusicData();
		if (dataMap == null)
		{
			dataMap = new Dictionary<string, SerializedMusicData>();
		}
		string key = CreateRecordMusicDataMapKey(musicId, subNo);
		if (dataMap.ContainsKey(key))
		{
			dataMap.Remove(key);
		}
		SaveDataManager.SaveRecordMusicData(dataMap);
	}

	static string CreateRecordMusicDataMapKey(int musicId, int subNo)
	{
		return string.Format("{0}_{1}", musicId, subNo);
	}
}
