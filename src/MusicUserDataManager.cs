/*
 * Keeps per-chart play records in a static dictionary keyed by "musicId_subNo" strings. The
 * dictionary is loaded through SaveDataManager and written back in full after each
 * SetMusicUserData call. GetMusicUserData feeds both the update path and the queries, returning a
 * new empty record for keys not present.
 */
using System.Collections.Generic;

/// <summary>
/// 音楽ユーザーデータ(SDK等版)管理
/// </summary>
public static class MusicUserDataManager
{
    public static Dictionary<string, SerializedMusicUserData> musicUserDataList = new Dictionary<string, SerializedMusicUserData>();
    
    static int DifficultEasySubNo = 1;
    static int DifficultNormalSubNo = 2;
    static int DifficultHardSubNo = 3;
    static int[] DifficultSubNos = new int[]{
        DifficultEasySubNo,
        DifficultNormalSubNo,
        DifficultHardSubNo,
    };

    /// <summary>プレイヤーのミュージックユーザーデータをロードする</summary>
    public static void LoadMusicUserDataList()
    {
        musicUserDataList = SaveDataManager.LoadMusicUserData();
        // A null load result is replaced by an empty dictionary, so later ContainsKey and indexer
        // calls have a map to work on.
        if (musicUserDataList == null)
        {
            musicUserDataList = new Dictionary<string, SerializedMusicUserData>();
        }
    }

    /// <summary>プレイヤーのミュージックユーザーデータを更新する</summary>
    /// <param name="score">新しく取得したスコア</param>
    /// <param name="rank">新しく取得したランク</param>
    /// <param name="maxCombo">新しく取得したコンボ数</param>
    /// <param name="isFullCombo">フルコンボだったかどうか</param>
    public static void SetMusicUserData(int musicId, int subNo, int score, ScoreUtils.ScoreRank rank, int maxCombo, bool isFullCombo)
    {
        SerializedMusicUserData userData = GetMusicUserData(musicId, subNo);

        if (score > userData.score)
        {
            userData.score = score;
        }

        // The clear count rises on every call, while score, rank and combo only change when the
        // new value beats the stored one.
        userData.clearCount++;

        // The rank is replaced only when CompareRank returns a positive value for the new rank
        // against the stored one.
        if (ScoreUtils.CompareRank(ScoreUtils.ToRankValue(rank), userData.ToRankValue()) > 0)
        {
            userData.SetRank(ScoreUtils.ToRankValue(rank));
        }

        if (maxCombo > userData.maxCombo)
        {
            userData.maxCombo = maxCombo;
        }

        if (isFullCombo)
        {
            userData.fullComboCount++;
        }

        string key = CreateMusicUserDataMapKey(musicId, subNo);

        // Writing back under the key stores the record whether it was found or newly created by
        // GetMusicUserData.
        musicUserDataList[key] = userData;
        SaveDataManager.SaveMusicUserData(musicUserDataList);
    }

    /// <summary>プレイヤーのミュージックユーザーデータを返す</summary>
    /// <returns>見つからなかったら空のデータを返す</returns>
    public static SerializedMusicUserData GetMusicUserData(int musicId, int subNo)
    {
        SerializedMusicUserData userData = new SerializedMusicUserData();
        string key = CreateMusicUserDataMapKey(musicId, subNo);

        if (musicUserDataList.ContainsKey(key))
        {
            userData = musicUserDataList[key];
        }

        return userData;
    }

    /// <summary>ミュージックユーザーデータのキー情報を返す</summary>
    private static string CreateMusicUserDataMapKey(int musicId, int subNo)
    {
        // For example musicId 2 and subNo 3 give the key "2_3".
        return string.Format("{0}_{1}", musicId, subNo);
    }

    /// <summary>指定した楽曲IDの楽曲をクリアしているかどうか</summary>
    public static bool IsClearedMusic(int musicId)
    {
        // Only subNo values 1, 2 and 3 are checked; a record under any other subNo is ignored
        // here.
        foreach (int subNo in DifficultSubNos)
        {
            if (GetMusicUserData(musicId, subNo).clearCount > 0)
            {
                return true;
            }      
        }

        return false;
    }

    /// <summary>Sランク獲得数のミュージックユーザーデータを返す</summary>
    /// <returns>Sランク数</returns>
    public static int GetSRankMusicUserDataCount()
    {
        int count = 0;

        foreach (var item in musicUserDataList)
        {
            // Counts entries whose rank converts to the integer 0.
            if ((int)item.Value.rank == 0)
            {
                count++;
            }
        }

        return count;
    }
}
