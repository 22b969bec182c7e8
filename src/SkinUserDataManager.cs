/*
 * Keeps the player's unlocked skins in a static dictionary from skin id to saved per-skin data,
 * read and written through SaveDataManager. Until LoadUserUnlockSkinIdList runs, the map is empty,
 * so IsUnlock answers false for every id. On a first run the load seeds skin 1 and saves it.
 * AddUserUnlockSkinData saves the whole map on every call, and the counting methods split unlocked
 * skins by their isBuyYell flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スキンのアンロック関連
/// </summary>
public static class SkinUserDataManager
{
    // ユーザが解禁済みのスキンデータ一覧(id,データ)

    public static Dictionary<int, SerializedSkinUserData> userUnlockSkinDataMap = new Dictionary<int, SerializedSkinUserData>();
    // 無料で解禁できるスキンID一覧
    private static int[] firstUnlockSkinIds = new int[] { 1};
    /// <summary>
    /// 保存データから解禁済みのスキンを取得し格納する
    /// </summary>
    public static void LoadUserUnlockSkinIdList()
    {        
        
        // Replaces the whole map; a null result is treated as no saved data yet.
        userUnlockSkinDataMap = SaveDataManager.LoadSkinUserData();
        if(userUnlockSkinDataMap == null)
        {
            // 初回起動で解禁済みのスキンがなかったら1体分のスキンを解禁
            userUnlockSkinDataMap = new Dictionary<int, SerializedSkinUserData>();
            foreach (int initialUnlockSkinId in firstUnlockSkinIds)
            {
                // The seeded entry keeps SerializedSkinUserData's default flags.
                userUnlockSkinDataMap.Add(initialUnlockSkinId,new SerializedSkinUserData());
            }            
            // Saved at once, so the next load finds data and does not seed again.
            SaveDataManager.SaveSkinUserData(userUnlockSkinDataMap);
        }
    }
    /// <summary>
    /// ユーザが解禁したスキンを追加
    /// </summary>
    /// <param name="skinId">追加するスキンID</param>
    public static void AddUserUnlockSkinData(int skinId,bool isBuyYell)
    {
        // Adding an id that is already unlocked does not throw; that call only overwrites its
        // isBuyYell flag.
        if (!userUnlockSkinDataMap.ContainsKey(skinId))
        {
            // スキンが未解禁だったら追加
            SerializedSkinUserData skinUserData = new SerializedSkinUserData();
            skinUserData.isBuyYell = isBuyYell;
            userUnlockSkinDataMap.Add(skinId, skinUserData);
        }
        else
        {            
            SerializedSkinUserData skinUserData = userUnlockSkinDataMap[skinId];
            // 解禁済みならフラグを上書き
            skinUserData.isBuyYell = isBuyYell;
            // Writing the entry back keeps the change whether SerializedSkinUserData is a class or
            // a struct.
            userUnlockSkinDataMap[skinId] = skinUserData;
        }

        SaveDataManager.SaveSkinUserData(userUnlockSkinDataMap);
    }

    // スキンを開放しているか判定する
    public static bool IsUnlock(int skinId)
    {
        return userUnlockSkinDataMap.ContainsKey(skinId);
    }

    /// <summary>
    /// Yell消費で購入したスキンの数を取得
    /// </summary>
    public static int GetBuyYellSkinCount()
    {
        int count = 0;
        // Counts only entries whose isBuyYell is true, regardless of skin id.
        foreach (KeyValuePair<int, SerializedSkinUserData> skinData in userUnlockSkinDataMap)
        {
            if(skinData.Value.isBuyYell)
            {
                count++;
            }                      
        }

        return count;
    }

    
    /// <summary>
    /// スキンの購入が完了してるならtrue
    /// 購入済みならeventスキンもYELLスキンも全て解除してしまう
    /// </summary>
    public static bool IsPurchasedBuySkin()
    {        
        // Example: ids 1, 3 and 8 unlocked, with only 3 flagged isBuyYell, gives 3 - 1 = 2, so the
        // method returns true.
        int eventSkinCount = userUnlockSkinDataMap.Count - GetBuyYellSkinCount();

        return eventSkinCount> 0;
    }
}
