/*
 * Holds two fixed skin tables and two yell price lists, and picks the official or the general one
 * on every call by asking DebugManager.IsOfficialMode. GetSkinMasterData searches the chosen table
 * by skin id. CalcSkinYellPrice turns a count of skins bought with yell into a price by indexing
 * the chosen list and clamping at its last entry. Each SkinMasterData row can fetch its own
 * resources from ResourceDataManager by its skin id.
 */
using UnityEngine;

public class SkinMasterDataManager : SingletonBehaviour<SkinMasterDataManager> {

	// スキンマスターデータ
	public static SkinMasterData[] skinMasterDatas = new SkinMasterData[]{
		// スペシャルスキン
		new SkinMasterData(skinId: 1, skinProductId: InAppPurchaseManager.Skin.Skin02, isBuyYell: true, isLiveSkin: false),
		// スキン
		new SkinMasterData(skinId: 2, skinProductId: InAppPurchaseManager.Skin.Skin02, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 3, skinProductId: InAppPurchaseManager.Skin.Skin03, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 4, skinProductId: InAppPurchaseManager.Skin.Skin04, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 5, skinProductId: InAppPurchaseManager.Skin.Skin05, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 6, skinProductId: InAppPurchaseManager.Skin.Skin06, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 7, skinProductId: InAppPurchaseManager.Skin.Skin07, isBuyYell: true, isLiveSkin: false),
        // ライブスキン
		new SkinMasterData(skinId: 8, skinProductId: InAppPurchaseManager.Skin.Skin08, isBuyYell: false, isLiveSkin: true),
		new SkinMasterData(skinId: 9, skinProductId: InAppPurchaseManager.Skin.Skin09, isBuyYell: false, isLiveSkin: true),
		new SkinMasterData(skinId: 10, skinProductId: InAppPurchaseManager.Skin.Skin10, isBuyYell: false, isLiveSkin: true),
		new SkinMasterData(skinId: 11, skinProductId: InAppPurchaseManager.Skin.Skin11, isBuyYell: false, isLiveSkin: true),
		new SkinMasterData(skinId: 12, skinProductId: InAppPurchaseManager.Skin.Skin12, isBuyYell: false, isLiveSkin: true),
	};

	// スキンマスターデータ（公式）
	public static SkinMasterData[] skinMasterOfficialDatas = new SkinMasterData[]{
		// スペシャルスキン
		new SkinMasterData(skinId: 1, skinProductId: InAppPurchaseManager.Skin.Skin02, isBuyYell: true, isLiveSkin: false),
		// スキン
		new SkinMasterData(skinId: 2, skinProductId: InAppPurchaseManager.Skin.Skin02, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 3, skinProductId: InAppPurchaseManager.Skin.Skin03, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 4, skinProductId: InAppPurchaseManager.Skin.Skin04, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 5, skinProductId: InAppPurchaseManager.Skin.Skin05, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 6, skinProductId: InAppPurchaseManager.Skin.Skin06, isBuyYell: true, isLiveSkin: false),
		new SkinMasterData(skinId: 7, skinProductId: InAppPurchaseManager.Skin.Skin07, isBuyYell: true, isLiveSkin: false),
        // ライブスキン
		new SkinMasterData(skinId: 8, skinProductId: InAppPurchaseManager.Skin.Skin08, isBuyYell: true, isLiveSkin: true),
		new SkinMasterData(skinId: 9, skinProductId: InAppPurchaseManager.Skin.Skin09, isBuyYell: true, isLiveSkin: true),
		new SkinMasterData(skinId: 10, skinProductId: InAppPurchaseManager.Skin.Skin10, isBuyYell: true, isLiveSkin: true),
		new SkinMasterData(skinId: 11, skinProductId: InAppPurchaseManager.Skin.Skin11, isBuyYell: true, isLiveSkin: true),
		new SkinMasterData(skinId: 12, skinProductId: InAppPurchaseManager.Skin.Skin12, isBuyYell: true, isLiveSkin: true),
	};

    // スキン価格指定一覧
    private static int[] skinYellPriceList = new int[]
    {
        0, // 1.特殊スキン、ライブ
        500, // 2.スキン
        4000, // 3.スキン
        50000, // 4.スキン
        130000, // 5.スキン
        300000, // 6.スキン
        600000, // 7.スキン
    };

    // スキン価格指定一覧
    private static int[] skinYellPriceOfficialList = new int[]
    {
        0, // 1.特殊スキン、ライブ
        500, // 2.スキン
        4000, // 3.スキン
        50000, // 4.スキン
        100000, // 5.スキン
        150000, // 6.スキン
        300000, // 7.スキン
        600000, // 8.スキン
        600000, // 9.スキン
        600000, // 10.スキン
        600000, // 11.スキン
        600000, // 12.スキン
    };

    // SkinにIDを指定してスキンマスターデータを取得するよ
    public SkinMasterData GetSkinMasterData(int skinId)
    {
        // The table depends on the mode, so one id can give different rows: id 8 has isBuyYell
        // false in the general table and true in the official one.
        SkinMasterData[] skinMasterDatas = GetSkinMasterDatas();        
        // Linear scan where the first match wins; ids 1 to 12 each appear exactly once in both
        // tables, so the order only affects speed.
        foreach (SkinMasterData skinMasterData in skinMasterDatas)
        {
            // 指定されたスキンデータが存在したらreturnします
            if (skinId == skinMasterData.skinId)
            {
                // Returns the shared static row itself, so changing its fields changes the table
                // for every later caller.
                return skinMasterData;
            }
        }

        // 指定されたスキンデータが存在しないとき
        return null;
    }

    // スキンのイエル価格を取得
    public int CalcSkinYellPrice(int buyYellSkinCount)
    {
        int[] arr;        

        // The mode is read on every call and not cached, so a mode switch takes effect on the next
        // price lookup.
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            // 公式ならば
            arr = skinYellPriceOfficialList;
        }
        else
        {
            // 一般版ならば
            arr = skinYellPriceList;
        }

        // The count is used directly as the index. General list (7 entries): a count of 3 gives
        // 50000, and a count of 9 clamps to index 6 and gives 600000. Official list (12 entries):
        // a count of 4 gives 100000. Only the upper end is clamped, so the count must be zero or
        // more.
        int index = buyYellSkinCount;
        if (index >= arr.Length)
        {
            // 超えた場合最大値を返す
            index = arr.Length - 1;
        }

        return arr[index];
    }

    // スキンデータを取得するよ
    public SkinMasterData[] GetSkinMasterDatas()
    {
        SkinMasterData[] skinMasterDatasTarget;
        // Same mode check as CalcSkinYellPrice, so the table and the price list always come from
        // the same mode.
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            skinMasterDatasTarget = skinMasterOfficialDatas;
        }
        else
        {
            skinMasterDatasTarget = skinMasterDatas;
        }

        return skinMasterDatasTarget;
    }

	// ヒト１体分のスキンマスターデータクラス
    public class SkinMasterData
    {
		// スキン ID
		public int skinId;
        // スキン商品 ID
        public InAppPurchaseManager.Skin skinProductId = InAppPurchaseManager.Skin.Skin02;
		// リストにない場合 false/ある場合 true
		public bool isBuyYell;
		// 特殊条件 false/ライブスキン true
		public bool isLiveSkin;

		/// <summary>
		/// Delegates with id 0, which matches no row in either table, so GetSkinMasterData(0)
		/// returns null.
		/// </summary>
		public SkinMasterData() : this(skinId: 0, skinProductId: InAppPurchaseManager.Skin.Skin02, isBuyYell: true, isLiveSkin: false){}
		
		/// <summary>
		/// The defaults are the same as the parameterless constructor, so a row given only an id is
		/// a yell-bought, non-live skin with product Skin02.
		/// </summary>
		public SkinMasterData(int skinId, InAppPurchaseManager.Skin skinProductId = InAppPurchaseManager.Skin.Skin02, bool isBuyYell = true, bool isLiveSkin = false)
		{
			this.skinId = skinId;
            this.skinProductId = skinProductId;
			this.isBuyYell = isBuyYell;
			this.isLiveSkin = isLiveSkin;
		}

        /// <summary>
        /// スキンリソースを返す
        /// </summary>
        public ResourceDataManager.SkinResources GetSkinResource()
        {
            // Looks the resources up by skinId on each call instead of storing them in the row.
            return SingletonBehaviour<ResourceDataManager>.Instance.GetSkinResources(skinId);
        }
    }
}
