using System.Collections.Generic;
using UnityEngine;

namespace Casual.GameCenter
{
	/// <summary>
	/// The unlocked achievements: kept in the save, and reported to the game service when requests
	/// are allowed. An achievement unlocked but not reported yet is in the new-release list.
	/// </summary>
	public abstract class AbstractAchievementManager
	{
		public class AbstractAchievementData
		{
			public int no;
			public string title;
			public string description;
		}

		private readonly HashSet<int> releasedNos = new HashSet<int>();
		private readonly HashSet<int> reportedNos = new HashSet<int>();

		public abstract AbstractAchievementData[] GetAchievementDatas();

		protected abstract string LoadReleasedData();

		protected abstract void SaveReleasedData(string data);

		protected abstract string GetServiceAchievementId(int no);

		public void LoadAchievementsData()
		{
			releasedNos.Clear();
			foreach (string no in (LoadReleasedData() ?? string.Empty).Split(','))
			{
				int value;
				if (int.TryParse(no, out value))
				{
					releasedNos.Add(value);
				}
			}
		}

		/// <summary>
		/// Unlocks the achievement (once) and reports it.
		/// </summary>
		public void Add(AbstractAchievementData data)
		{
			if (releasedNos.Add(data.no))
			{
				SaveReleasedData(string.Join(",", releasedNos));
			}
			if (!reportedNos.Contains(data.no) && GameCenterServiceManager.Instance.CanRequest)
			{
				Social.ReportProgress(GetServiceAchievementId(data.no), 100.0, success => { });
				reportedNos.Add(data.no);
			}
		}

		public bool IsReleaseAchievement(int no)
		{
			return releasedNos.Contains(no);
		}

		public List<AbstractAchievementData> GetNewReleaseAchievementList()
		{
			List<AbstractAchievementData> list = new List<AbstractAchievementData>();
			foreach (AbstractAchievementData data in GetAchievementDatas())
			{
				if (releasedNos.Contains(data.no) && !reportedNos.Contains(data.no))
				{
					list.Add(data);
				}
			}
			return list;
		}

		public void ResetAchievements()
		{
			releasedNos.Clear();
			reportedNos.Clear();
			SaveReleasedData(string.Empty);
		}
	}
}
