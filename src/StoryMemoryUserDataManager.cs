/*
 * Tracks which story memory ids the player has finished, as a static list of strings read through
 * SaveDataManager and saved back only when a new id is added. The list starts empty, so checks
 * made before LoadCompletedMemoryIdList report nothing completed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ストーリーのプレイ済/未プレイデータ
/// </summary>
public static class StoryMemoryUserDataManager {

    // プレイ済データ
    private static List<string> completedMemoryIdList = new List<string>();

    /// <summary>
    /// プレイ済みストーリーのIDリストを取得し格納する
    /// </summary>
    public static void LoadCompletedMemoryIdList()
    {
        completedMemoryIdList = SaveDataManager.LoadCompletedMemoryIdList();
        if (completedMemoryIdList == null)
        {
            // 初回起動作戦未クリアストーリーがない場合はnewして渡す
            completedMemoryIdList = new List<string>();
        }
    }

    // プレイ済みストーリーを追加しローカルに保存
    public static void AddCompletedMemoryId(string memoryId)
    {
        // Skipping known ids keeps the list free of duplicates and avoids a save when nothing
        // changed.
        if ( !completedMemoryIdList.Contains( memoryId ) )
        {
            completedMemoryIdList.Add( memoryId );

            // ローカルに保存
            SaveDataManager.SaveCompletedMemoryIdList( completedMemoryIdList );
        }
    }

    // プレイ済みストーリーが目的のものかチェック
    public static bool ContainsCompletedMemoryIdList(string memoryId)
    {
        return completedMemoryIdList.Contains(memoryId);
    }
}
