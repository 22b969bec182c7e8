/*
 * Inspector-driven debug editor: fields set in the inspector are read when a context-menu command
 * runs. The commands build and add a CD sales entry, remove one by rack index, add yell or star
 * pieces, or add all achievements.
 */
using Casual.GameCenter;
using Dortefen.Data;
using System;
using UnityEngine;

public class DebugDataEditor : SingletonBehaviour<DebugDataEditor> {

	[Header("Remove CD Properties")]
	public int rackIndex;

	[Header("Add CD Properties")]
	public int musicId = 36;
	public int price = 10000;
	public int salesSpeed = 180;
	public int count = 10;
	public int cdRank;
	public string salesStartTimeString;
	public string lastCheckTimeString;
	public SerializedCdSalesData.Sign signPattern;

	[ContextMenu("Add CD Data")]
	public void AddCdData() {
		SerializedCdSalesData data = CreateCdSalesData();
		CdSalesDataManager.AddCdSalesData(data, true);
	}

	[ContextMenu("Remove CD Data")]
	public void RemoveCdData() {
		CdSalesDataManager.RemoveCdSalesData(rackIndex);
	}

	[ContextMenu("Add Yell 10000")]
	public void AddYell() {
		UserData.YellCount += 10000;
	}

	[ContextMenu("Add StarPiece 1")]
	public void AddStarPiece1() {
		UserData.StarPieceCount++;
	}

	[ContextMenu("Add StarPiece 100")]
	public void AddStarPiece100() {
		UserData.StarPieceCount += 100;
	}

	[ContextMenu("AchieveUnlock")]
	public void AchieveUnlock()
	{
		// Every achievement returned by the manager is passed back to its Add method, one at a
		// time.
		AbstractAchievementManager.AbstractAchievementData[] datas = AchievementManager.Instance.GetAchievementDatas();

		foreach (AbstractAchievementManager.AbstractAchievementData data in datas)
		{
			AchievementManager.Instance.Add(data);
		}

	}

	private SerializedCdSalesData CreateCdSalesData() {
		DateTime salesStartTime;
		// An empty or unparseable string falls back to the current UTC time, so leaving the field
		// blank means now.
		if (!DateTime.TryParse(salesStartTimeString, out salesStartTime)) {
			salesStartTime = TimeUtil.GetDateTimeNowUtc();
		}

		DateTime lastCheckTime;
		// Uses the same fallback as the start time, and each string is parsed on its own.
		if (!DateTime.TryParse(lastCheckTimeString, out lastCheckTime)) {
			lastCheckTime = TimeUtil.GetDateTimeNowUtc();
		}

		return new SerializedCdSalesData(
			musicId,
			cdRank,
			price,
			salesSpeed,
			count,
			salesStartTime,
			signPattern,
			lastCheckTime
		); 
	}
}
