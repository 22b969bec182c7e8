using UnityEngine;
using Casual.GameCenter;

/// <summary>
/// The twelve achievements of AchievementConst; the unlocked ones persist through SaveDataManager.
/// </summary>
public class AchievementManager : AbstractAchievementManager
{
	public class AchievementData : AbstractAchievementData
	{
		public AchievementData(int no, string title, string description)
		{
			this.no = no;
			this.title = title;
			this.description = description;
		}

		public Sprite GetAchievementIconSprite()
		{
			return SingletonBehaviour<ResourceDataManager>.Instance.GetAchievementIconSprite(no);
		}
	}

	private static AchievementManager instance;

	private static readonly AchievementData[] achievementDatas = new AchievementData[]
	{
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_1, "はじまりの物語", "ストーリー1-1を読んだ"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_2, "物語の折り返し", "ストーリー1-11を読んだ"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_3, "7日連続", "7日続けてプレイした"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_4, "14日連続", "14日続けてプレイした"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_5, "1万枚", "CDを10000枚売った"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_6, "100万枚", "CDを1000000枚売った"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_7, "Sランク48曲", "48譜面でSランクを取った"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_8, "Sランク全曲", "72譜面でSランクを取った"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_9, "エール1000万", "エールを10000000届けた"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_10, "エール2500万", "エールを25000000届けた"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_11, "倍速300秒", "倍速モードのお店を300秒見た"),
		new AchievementData(AchievementConst.ACHIEVEMENT_NO_12, "ひみつ", "お店のひみつを見つけた"),
	};

	public static AchievementManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AchievementManager();
			}
			return instance;
		}
	}

	public static AchievementData GetAchievementData(int no)
	{
		return System.Array.Find(achievementDatas, data => data.no == no);
	}

	public override AbstractAchievementData[] GetAchievementDatas()
	{
		return achievementDatas;
	}

	protected override string LoadReleasedData()
	{
		return SaveDataManager.LoadAchieveData();
	}

	protected override void SaveReleasedData(string data)
	{
		SaveDataManager.SaveAchieveData(data);
	}

	protected override string GetServiceAchievementId(int no)
	{
		return "achievement_" + no;
	}
}
