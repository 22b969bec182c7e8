/*
 * Holds the fixed stage table and looks rows up by stage id. Each StageMasterData row stores a
 * general and an official unlock cost, plus per-song unlock costs in both variants. Its getters
 * choose between them by asking DebugManager.IsOfficialMode on each call. The constructor replaces
 * missing per-song cost arrays with zero-filled arrays sized to the stage's song list, so rows
 * built through it never hold null cost arrays.
 */
using UnityEngine;

public class StageMasterDataManager : SingletonBehaviour<StageMasterDataManager> {

	//ステージデータ
    public static StageMasterData[] stageMasterData = new StageMasterData[]{
        new StageMasterData(stageId: 1, stageTitle: "シミョキッタ星",
			releaseYell: 0, 
			releaseYellOfficial: 0, 
			targetMusicIds: new int[] { 36, 27, 4 }),
		new StageMasterData(stageId: 2, stageTitle: "ダイカーンマウンテン星", 
			releaseYell: 30000, 
			releaseYellOfficial: 26000, 
			targetMusicIds: new int[] { 18,6,14 }),
		new StageMasterData(stageId: 3, stageTitle: "ワイタン星", 
			releaseYell: 110000,
			releaseYellOfficial: 100000, 
			targetMusicIds: new int[] { 30,2,33 }),
        new StageMasterData(stageId: 4, stageTitle: "ロクフェース星",
			releaseYell: 240000,
			releaseYellOfficial: 200000, 
			targetMusicIds: new int[] { 9, 34, 19 }),
        new StageMasterData(stageId: 5, stageTitle: "ゼプー星",
			releaseYell: 460000,
			releaseYellOfficial: 420000,
			targetMusicIds: new int[] { 40,25,5 }),
        new StageMasterData(stageId: 6, stageTitle: "ブドーカン星",
			releaseYell: 800000,
			releaseYellOfficial: 720000,
			targetMusicIds: new int[] { 23, 41, 8 }),
        new StageMasterData(stageId: 7, stageTitle: "エール星",
			releaseYell: 460000,
			releaseYellOfficial: 420000,
			targetMusicIds: new int[] { 42, 12, 28, 16, 38, 15 },
            yellPlanetMusicIdUnlockYells: new int[] { 0, 199999, 499999, 999999, 1699999, 2599999 },
            yellPlanetMusicIdUnlockOfficialYells: new int[] { 0, 199999, 499999, 999999, 1699999, 2599999 }),
      };

    // ステージIDからステージマスターデータを取得
    public StageMasterData GetStageMasterData(int stageId)
    {
        // Linear scan where the first match wins; stage ids 1 to 7 each appear once.
        foreach(StageMasterData data in stageMasterData)
        {
            if(stageId == data.stageId)
            {
                return data;
            }
        }

        // Unknown ids, including 0, give null.
        return null;
    }

    //ステージデータ格納クラス
    public class StageMasterData
    {
		public int stageId;						//ステージNo.
		public string stageTitle;               //ステージ名
		public int releaseYell;					//解放に必要なイエル
		public int releaseYellOfficial;			//解放に必要なイエル(公式用)
		public int[] targetMusicIds;			//対象楽曲

        /// <summary>
        /// When the constructor fills it, its length equals targetMusicIds; stage 7 supplies six
        /// values for its six songs.
        /// </summary>
        public int[] yellPlanetMusicIdUnlockYells; // 隠し楽曲のアンがく開放必要なイエル
        public int[] yellPlanetMusicIdUnlockOfficialYells; // 隠し楽曲のアンがく開放必要なイエル(公式用)

        /// <summary>
        /// Gives id 0, an empty title, zero costs and null songs, so both per-song cost arrays come
        /// out with length 0.
        /// </summary>
        public StageMasterData()
			: this(stageId: 0)
		{
		}

        public StageMasterData(int stageId, string stageTitle = "", int releaseYell = 0, int releaseYellOfficial = 0, int[] targetMusicIds = null, 
			int[] yellPlanetMusicIdUnlockYells = null, int[] yellPlanetMusicIdUnlockOfficialYells = null)
        {
            this.stageId = stageId;
			this.stageTitle = stageTitle;
			this.releaseYell = releaseYell;
			this.releaseYellOfficial = releaseYellOfficial;
            this.targetMusicIds = targetMusicIds;

            if(yellPlanetMusicIdUnlockYells == null)
            {
                // Example: stage 1 lists three songs and passes no cost arrays, so each becomes
                // new int[3], all zeros.
                yellPlanetMusicIdUnlockYells = new int[targetMusicIds != null ? targetMusicIds.Length : 0];
            }
            this.yellPlanetMusicIdUnlockYells = yellPlanetMusicIdUnlockYells;

            if (yellPlanetMusicIdUnlockOfficialYells == null)
            {
                yellPlanetMusicIdUnlockOfficialYells = new int[targetMusicIds != null ? targetMusicIds.Length : 0];
            }
            this.yellPlanetMusicIdUnlockOfficialYells = yellPlanetMusicIdUnlockOfficialYells;
        }

		//公式ならreleaseYellOfficialを、一般ならreleaseYellを返す
		public int GetReleaseYell(){
			// Example: stage 2 returns 26000 in official mode and 30000 otherwise.
			if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){
				return releaseYellOfficial;
			}else{
                return releaseYell;
            }
		}

        /// <summary>
        /// Returns the stored array itself, so a caller that writes into it changes the shared
        /// table row.
        /// </summary>
        public int[] GetYellPlanetMusicIdUnlockYells()
        {
            if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
            {
                return yellPlanetMusicIdUnlockOfficialYells;
            }
            else
            {
                return yellPlanetMusicIdUnlockYells;
            }
        }

        public Sprite GetStagePlanetSprite()
        {
            // Looks the sprite up by stageId on each call instead of storing it in the row.
            return SingletonBehaviour<ResourceDataManager>.Instance.GetPlanetSprite(stageId);
        }
    }
}
