/*
 * Holds the fixed table of story memory entries, each identified by a majorId/minorId pair and a
 * title. Entries are found either by that pair or by the string id "major_minor" that GetMemoryId
 * builds. Both lookups scan the table in order and return null when nothing matches. The pair
 * lookup also fails a Debug.Assert first, which the string lookup does not.
 */
using UnityEngine;

/// <summary>
/// ストーリーの思い出データ
/// </summary>
public static class StoryMemoryDataManager {

    /// <summary>
    /// 思い出の全データ
    /// </summary>
    public static StoryMemoryData[] storyMemoryData = new StoryMemoryData[]{

        // プロモチャプター

        // 0 → GS001 - 01 デモストーリー：キラモン開始前OP
        new StoryMemoryData(majorId: 1, minorId: 1, titleName: "OP・シミョキッタ星"),
        // 1 → GS001 - 03 デモストーリー：キラモン終了後ED
        new StoryMemoryData(majorId: 1, minorId: 2, titleName: "ED・シミョキッタ星"),
        // 2 → GS002 - 02 デモストーリー：キラモン開始前OP
        new StoryMemoryData(majorId: 1, minorId: 3, titleName: "OP・ダイカーンマウンテン星"),
        // 3 → GS002 - 04 デモストーリー：キラモン終了後ED
        new StoryMemoryData(majorId: 1, minorId: 4, titleName: "ED・ダイカーンマウンテン星"),
        // 4 → GS003 - 02 デモストーリー：キラモン開始前OP
        new StoryMemoryData(majorId: 1, minorId: 5, titleName: "OP・ワイタン星"),
        // 5 → GS003 - 04 デモストーリー：キラモン終了後ED
        new StoryMemoryData(majorId: 1, minorId: 6, titleName: "ED・ワイタン星"),
        // 6 → GS004 - 02 デモストーリー：キラモン開始前OP
        new StoryMemoryData(majorId: 1, minorId: 7, titleName: "OP・ロクフェース星"),
        // 7 → GS004 - 04 デモストーリー：キラモン終了後ED
        new StoryMemoryData(majorId: 1, minorId: 8, titleName: "ED・ロクフェース星"),
        // 8 → GS005 - 02 デモストーリー：キラモン開始前OP
        new StoryMemoryData(majorId: 1, minorId: 9, titleName: "OP・ゼプー星"),
        // 9 → GS005 - 04 デモストーリー：キラモン終了後ED
        new StoryMemoryData(majorId: 1, minorId: 10, titleName: "ED・ゼプー星"),
        // 10 → GS006 - 02 デモストーリー：キラモン開始前OP
        new StoryMemoryData(majorId: 1, minorId: 11, titleName: "OP・ブドーカン星"),
        // 11 → GS006 - 04 デモストーリー：キラモン終了後ED
        new StoryMemoryData(majorId: 1, minorId: 12, titleName: "ED・ブドーカン星"),
        // 12 → GS007 - 02 デモストーリー：キラモン開始前OP
        new StoryMemoryData(majorId: 1, minorId: 13, titleName: "OP・エール星"),

        // 1.ケンさんチャプター

        new StoryMemoryData(majorId: 14, minorId: 1, titleName: "セツナユメミシ"),
        new StoryMemoryData(majorId: 14, minorId: 2, titleName: "タイポロジー"),
        new StoryMemoryData(majorId: 14, minorId: 3, titleName: "誓い"),
        new StoryMemoryData(majorId: 14, minorId: 4, titleName: "さよならを。夏、"),

        // 2.兄さんチャプター

        new StoryMemoryData(majorId: 11, minorId: 1, titleName: "黄昏シンフォニー"),
        new StoryMemoryData(majorId: 11, minorId: 2, titleName: "F.A.T"),

        // 3.サーカスチャプター

        new StoryMemoryData(majorId: 12, minorId: 1, titleName: "Summer Venus"),
        new StoryMemoryData(majorId: 12, minorId: 2, titleName: "ASTRO"),
        new StoryMemoryData(majorId: 12, minorId: 3, titleName: "ダウンロードディスコ"),
        new StoryMemoryData(majorId: 12, minorId: 4, titleName: "MATSURI BAYASHI"),
        new StoryMemoryData(majorId: 12, minorId: 5, titleName: "パラサイト"),
        new StoryMemoryData(majorId: 12, minorId: 6, titleName: "HELLO WONDERLAND"),
        new StoryMemoryData(majorId: 12, minorId: 7, titleName: "秘密"),
        new StoryMemoryData(majorId: 12, minorId: 8, titleName: "森羅万象"),
        new StoryMemoryData(majorId: 12, minorId: 9, titleName: "HOROBIRO"),
        new StoryMemoryData(majorId: 12, minorId: 10, titleName: "Love me"),
        new StoryMemoryData(majorId: 12, minorId: 11, titleName: "STAY"),
        new StoryMemoryData(majorId: 12, minorId: 12, titleName: "Combat Song"),
        new StoryMemoryData(majorId: 12, minorId: 13, titleName: "boys & girls"),
        new StoryMemoryData(majorId: 12, minorId: 14, titleName: "story"),
        new StoryMemoryData(majorId: 12, minorId: 15, titleName: "ミルクティーは恋の味"),
        new StoryMemoryData(majorId: 12, minorId: 16, titleName: "スターリングスター"),
        new StoryMemoryData(majorId: 12, minorId: 17, titleName: "Oh!En!Ka!"),

        // 4.恋占いチャプター

        new StoryMemoryData(majorId: 13, minorId: 1, titleName: "風邪対策は？"),
        new StoryMemoryData(majorId: 13, minorId: 2, titleName: "カラオケ行くの？"),
        new StoryMemoryData(majorId: 13, minorId: 3, titleName: "アリーナに向けて"),
        new StoryMemoryData(majorId: 13, minorId: 4, titleName: "アプリを遊んでいる皆様へ"),
    };

    // チャプタ番号から思い出データを取得
    public static StoryMemoryData GetStoryMemoryData(int majorId, int minorId)
    {
        // Each pair appears once, so the order of the groups (majors 1, 14, 11, 12, 13) does not
        // change the result.
        foreach(StoryMemoryData memory in storyMemoryData)
        {
            if(majorId == memory.majorId && minorId == memory.minorId)
            {
                return memory;
            }
        }

        // 指定したIDが存在しない
        Debug.Assert(false,"指定したデモストーリーIDに対応するデモストーリーが存在しない majorId=" + majorId + " minorId=" + minorId );
        // Debug.Assert(false) reports the missing ids when Unity assertions are enabled; null is
        // returned either way.
        return null;
    }

    // 思い出IDから取得
    public static StoryMemoryData GetStoryMemoryData(string memoryId)
    {
        // Builds a new id string for each entry it scans, so the cost grows with the table size.
        foreach (StoryMemoryData memory in storyMemoryData)
        {
            // Example: "12_3" matches majorId 12 and minorId 3; "12_03" matches nothing, because
            // ToString adds no padding.
            if (memoryId == memory.GetMemoryId() )
            {
                return memory;
            }
        }

        // 指定したIDが存在しない
        return null;
    }

    /// <summary>
    /// ストーリーの思い出データ
    /// </summary>
    public class StoryMemoryData
    {
        public int majorId = 0; //大ID
        public int minorId = 0; //小ID

        public string titleName = string.Empty; //タイトル名

        /// <summary>
        /// Ids 0/0 match no table entry.
        /// </summary>
        public StoryMemoryData():this(majorId: 0, minorId: 0){}

        public StoryMemoryData(int majorId, int minorId, string titleName = "")
        {
            this.majorId = majorId;
            this.minorId = minorId;
            this.titleName = titleName;
        }

        /// <summary>
        /// 思い出ストーリーIDを取得
        /// </summary>
        public string GetMemoryId()
        {
            // Example: 1 and 11 give "1_11"; the underscore keeps this distinct from 11 and 1,
            // which give "11_1".
            return majorId.ToString() + "_" + minorId.ToString();
        }
    } 
}
