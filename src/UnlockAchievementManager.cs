/*
 * Unlocks achievements by checking one condition per method against UserData, saved data or
 * MusicUserDataManager. On a match, it fetches the AchievementData by a fixed id and passes it to
 * AchievementManager.Instance.Add. The methods are independent of each other. Only
 * UnlockContinuousPlayDaysAchievement writes save data: it updates the stored streak and the last
 * play time before checking its thresholds.
 */
using UnityEngine;
using Casual.Story;

/// <summary>
/// 「実績」を解除するクラスです。
/// </summary>
public class UnlockAchievementManager : SingletonBehaviour<UnlockAchievementManager>
{
    /// <summary>
    /// ストーリー終了後に呼ばれるメソッドです。
    /// そのストーリーが「実績としてクリアされるべきストーリー」だったら実績を解除します。
    /// </summary>
    public void UnlockStoryAchievement()
    {
        // Two separate ifs; at most one can match, since the minor ids differ (1 gives id 1, and
        // 11 gives id 2).
        if (UserData.NowStoryMajorID == 1 && UserData.NowStoryMinorID == 1)
        {
            // キラモン終了後 = 「曇りの日の英雄」
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(1);
            AchievementManager.Instance.Add(data);
        }
        if (UserData.NowStoryMajorID == 1 && UserData.NowStoryMinorID == 11)
        {
            // 「あなあき」 = 舐めちゃいけない
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(2);
            AchievementManager.Instance.Add(data);
        }
    }

    /// <summary>
    /// 「連続した〇日間プレイ」実績を解除します。
    /// 具体的には、連続して寝たかどうかをチェックし、その分連続日数をカウントします。
    /// </summary>
    public void UnlockContinuousPlayDaysAchievement()
    {
        int continuousPlayDays = SaveDataManager.LoadContinuousPlayDays();

        System.DateTime dateTimeNow = TimeUtil.GetDateTimeNow();
        // Keeps only the date part, so any two times on the same calendar day compare equal.
        System.DateTime nowDate = new System.DateTime(dateTimeNow.Year, dateTimeNow.Month, dateTimeNow.Day);

        // ローカルの前回プレイ日付
        string strPreviousDatetime = SaveDataManager.LoadPreviousDayPlayDateTime();
        System.DateTime previousDateTime = System.DateTime.MinValue;
        System.DateTime previousDate = System.DateTime.MinValue;

        // パースできる文字列なら
        if (string.IsNullOrEmpty(strPreviousDatetime) == false)
        {
            // 前回プレイ日付を取得
            previousDateTime = TimeUtil.ToStringToDateTime(strPreviousDatetime);
            previousDate = new System.DateTime(previousDateTime.Year, previousDateTime.Month, previousDateTime.Day);
        }

        // Example with a stored streak of 3 and a last play on the 10th: playing on the 11th gives
        // 4, playing again on the 10th leaves 3, and playing on the 13th (or an earlier date)
        // resets to 1. With no saved date the stored count is simply increased by one.
        if (string.IsNullOrEmpty(strPreviousDatetime)
            || nowDate == previousDate.AddDays(1))
        {
            // 前回プレイ日が初回か 今回が昨日よりも後ならば（つまり寝てるならば）
            continuousPlayDays++;
        }
        else if (nowDate != previousDate)
        {
            // 前回プレイ日が1日以上前ならば（つまり寝てないならば）
            continuousPlayDays = 1;
        }

        // 日付保存
        SaveDataManager.SavePreviousDayPlayDateTime(TimeUtil.ToDateTimeToString(dateTimeNow));

        // 連続日数保存
        SaveDataManager.SaveContinuousPlayDays(continuousPlayDays);

        // 7日間達成
        if (continuousPlayDays >= 7)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(3);
            AchievementManager.Instance.Add(data);
        }
        // 14日間達成
        if (continuousPlayDays >= 14)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(4);
            AchievementManager.Instance.Add(data);
        }
    }

    /// <summary>
    /// 「CD売上枚数」(を量に換算して表した実績)を解除します。
    /// 具体的には、CDの売上枚数により、CDの売上枚数(を量に換算して表したもの)は増えます。
    /// </summary>
    public void UnlockSalesTotalCountAchievement()
    {
        // CD売上枚数に応じた実績を解除
        if (UserData.CdSalesTotalCount >= 10000L)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(5);
            AchievementManager.Instance.Add(data);
        }
        // Both thresholds are checked, so 1000000 or more adds id 5 and id 6.
        if (UserData.CdSalesTotalCount >= 1000000L)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(6);
            AchievementManager.Instance.Add(data);
        }
    }

    /// <summary>
    /// 「Sランクを獲得した楽曲数」実績を解除します。
    /// </summary>
    public void UnlockSRankAchievement()
    {
        // Sランクを獲得した楽曲数を取得
        int sRankCount = MusicUserDataManager.GetSRankMusicUserDataCount();

        // 48曲
        if (sRankCount >= 48)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(7);
            AchievementManager.Instance.Add(data);
        }
        // MAX曲
        if (sRankCount >= 72)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(8);
            AchievementManager.Instance.Add(data);
        }
    }

    /// <summary>
    /// 「箱へYELLを投げた合計回数」実績を取得
    /// </summary>
    public void UnlockPutYellAchievement()
    {
        // YELLをnコ箱へ入れた
        if (UserData.PutYellCount >= 10000000)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(9);
            AchievementManager.Instance.Add(data);
        }
        // YELLをmコ箱へ入れた
        if (UserData.PutYellCount >= 25000000)
        {
            AchievementManager.AchievementData data = AchievementManager.GetAchievementData(10);
            AchievementManager.Instance.Add(data);
        }
    }

    /// <summary>
    /// 「初めて応援した日」実績を解除します。
    /// </summary>
    public void UnlockHeyAchievement()
    {
        // No condition here; the caller decides when this applies.
        AchievementManager.AchievementData data = AchievementManager.GetAchievementData(11);
        AchievementManager.Instance.Add(data);
    }

    /// <summary>
    /// 「ロケット発射された日」実績を解除します。
    /// </summary>
    public void UnlockSecretAchievement()
    {
        // Also unconditional; every call adds id 12.
        AchievementManager.AchievementData data = AchievementManager.GetAchievementData(12);
        AchievementManager.Instance.Add(data);
    }
}
