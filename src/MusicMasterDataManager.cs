/*
 * Holds two static, hard-coded tables: per-chart play settings (musicId, subNo, a difficulty
 * value, maximum score and three rank thresholds) and per-song display data (title, album, jacket
 * id, release date, shop link and a demo preview window). The two lookup methods scan these arrays
 * linearly and return the first match or null. The nested classes derive resource names,
 * localization keys and sprites from their ids. Both tables cover the same 24 musicId values, and
 * the settings table has three charts (subNo 1 to 3) for each song, giving 72 entries.
 */
using System;
using UnityEngine;

/// <summary>
/// 音楽マスターデータ管理
/// </summary>
public class MusicMasterDataManager : SingletonBehaviour<MusicMasterDataManager>
{
    /// <summary>
    /// 音楽設定データ(比較的プレイ時に必要なデータ)
    /// </summary>
    public class MusicSettingData
    {
        /// <summary>
        /// Default rank thresholds used by the optional parameters of the full constructor; every
        /// row in the settings table passes these same three values explicitly. They fall in the
        /// order S above A above B.
        /// </summary>
        public const float RankScorePerS = 0.9f;
        public const float RankScorePerA = 0.75f;
        public const float RankScorePerB = 0.5f;

        /// <summary>
        /// Together with subNo this forms the lookup key used by GetMusicSettingData and the chart
        /// file names.
        /// </summary>
        public int musicId;
        /// <summary>1:Easy,2:Normal,3:Hard</summary>
        public int subNo;
        /// <summary>
        /// In the settings table this value rises with subNo for every song, from 1 at the lowest
        /// up to 12 for musicId 15 subNo 3.
        /// </summary>
        public int difficult;
        public int maxScore;
        public float rankScorePerS;
        public float rankScorePerA;
        public float rankScorePerB;

        /// <summary>
        /// The parameterless form chains to the full constructor with id 0, subNo 0, difficulty 0,
        /// a maximum score of 100000 and the default thresholds.
        /// </summary>
        public MusicSettingData() : this(0, 0, 0,100000,0.9f,0.75f,0.5f) { }

        /// <summary>
        /// All fields are copied as given with no range checks, so thresholds out of order or a
        /// subNo outside 1 to 3 are stored unchanged.
        /// </summary>
        public MusicSettingData(int musicId, int subNo, int difficult = 0,int maxScore = 100000,float rankScorePerS = RankScorePerS,float rankScorePerA = RankScorePerA,float rankScorePerB = RankScorePerB)
        {
            this.musicId = musicId;
            this.subNo = subNo;
            this.difficult = difficult;
            this.maxScore = maxScore;
            this.rankScorePerS = rankScorePerS;
            this.rankScorePerA = rankScorePerA;
            this.rankScorePerB = rankScorePerB;
        }
        
		/// <summary>楽曲のファイル名取得</summary>
		/// <returns>音楽ファイルのファイル名</returns>
        public string GetMusicSoundFileName()
        {
            // For example musicId 36 yields "music_36"; subNo plays no part, so all three charts
            // of a song share one sound file.
            return "music_" + musicId;
        }

		/// <summary>楽曲のデータファイル名取得</summary>
		/// <returns>譜面データのファイル名</returns>
		public string GetMusicDataFileName()
		{
			// Both chart file names include subNo, e.g. musicId 2 with subNo 3 gives
			// "MusicData_2_3".
			return "MusicData_" + musicId + "_" + subNo;
		}
		///<summary>モルモデータファイル名取得</summary>
		public string GetMusicMoleDataFileName()
		{
			// Same pattern with a different prefix, giving "MusicMoleData_2_3" for the same
			// inputs.
			return "MusicMoleData_" + musicId + "_" + subNo;
		}
    }

    /// <summary>
    /// 音楽マスターデータ(情報掲載用)
    /// </summary>
    public class MusicMasterData
    {
        /// <summary>楽曲ID</summary>
        public int musicId;
        /// <summary>楽曲名</summary>
        public string musicTitle;
        /// <summary>アルバム名</summary>
        public string albumName;
        /// <summary>ジャケットID</summary>
        public int jacketId;
        /// <summary>発売日</summary>
        public System.DateTime releaseDate;
		/// <summary>ショップURL</summary>
		public string shopUrl;
		/// <summary>デモ楽曲用再生時間　Xに開始秒数、Yに終了秒数を入れてください</summary>
		public Vector2 demoMusicTime;

        /// <summary>
        /// Passing null for both nullable arguments leaves releaseDate at the DateTime default and
        /// sets the demo window to 0 to 10 seconds.
        /// </summary>
        public MusicMasterData() : this(0,string.Empty,string.Empty,0,null,string.Empty,null) { }

        public MusicMasterData(int musicId,
            string musicTitle = "",
            string albumName = "",
            int jacketId = 0,
            DateTime? releaseDate = null,
			 string shopUrl = "",
			Vector2? demoMusicTime = null)
        {
            this.musicId = musicId;
            this.musicTitle = musicTitle;
            this.albumName = albumName;
            this.jacketId = jacketId;
            // A null date leaves the field at its default value, so GetReleaseDateString then
            // formats the minimum DateTime rather than failing.
            if(releaseDate != null)this.releaseDate = (DateTime)releaseDate;
 			this.shopUrl = shopUrl;
			if (demoMusicTime != null)
			{
				this.demoMusicTime = (Vector2)demoMusicTime;
			}
			else
			{
				// Fallback preview window: start at 0 seconds, end at 10. Every row in the master
				// table also spans exactly ten seconds, e.g. 27.5 to 37.5.
				this.demoMusicTime = new Vector2 (0, 10);
			}
        }
        
		//ジャケット近辺の情報を出力

        public string GetEpisode()
        {
            // Builds a localization key from the id, e.g. "cd_episode_36", and returns whatever
            // the localization lookup gives for it.
            return Dortefen.Localize.Localization.Get("cd_episode_" + musicId.ToString());
        }

        public string GetReleaseDateString()
        {
            // Custom format with zero-padded month and day, with 年, 月 and 日 as separators.
            return releaseDate.ToString("yyyy年MM月dd日");
        }

        public Sprite GetJackectSprite()
        {
            // Songs from the same album share a jacketId in the table (for example seven songs use
            // 7), so they get the same sprite.
            return SingletonBehaviour<ResourceDataManager>.Instance.GetCdJacketSprite(jacketId);
        }


		/// <summary>
		/// Both accessors read straight from demoMusicTime, so a row built without a window gives 0
		/// and 10.
		/// </summary>
		public float GetDemoMusicTimeStart()
		{
			return demoMusicTime.x;
		}
		
		public float GetDemoMusicTimeEnd()
		{
			return demoMusicTime.y;
		}
    }


    /// <summary>
    /// Rows are grouped three per song in subNo order 1, 2, 3, and all use a maximum score of
    /// 100000 with thresholds 0.9, 0.75 and 0.5. The array is public and static, so every instance
    /// shares it and it can be read without one.
    /// </summary>
    public static MusicSettingData[] musicSettingData = new MusicSettingData[]
    {
		new MusicSettingData(2,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(2,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(2,3,9,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(4,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(4,2,3,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(4,3,7,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(5,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(5,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(5,3,10,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(6,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(6,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(6,3,7,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(8,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(8,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(8,3,9,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(9,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(9,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(9,3,9,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(12,1,2,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(12,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(12,3,8,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(14,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(14,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(14,3,7,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(15,1,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(15,2,8,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(15,3,12,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(16,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(16,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(16,3,10,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(18,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(18,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(18,3,8,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(19,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(19,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(19,3,7,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(23,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(23,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(23,3,9,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(25,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(25,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(25,3,8,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(27,1,2,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(27,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(27,3,8,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(28,1,2,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(28,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(28,3,9,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(30,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(30,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(30,3,8,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(33,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(33,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(33,3,9,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(34,1,2,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(34,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(34,3,10,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(36,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(36,2,4,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(36,3,6,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(38,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(38,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(38,3,8,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(40,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(40,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(40,3,8,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(41,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(41,2,3,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(41,3,9,100000,0.9f,0.75f,0.5f),

		new MusicSettingData(42,1,1,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(42,2,5,100000,0.9f,0.75f,0.5f),
		new MusicSettingData(42,3,8,100000,0.9f,0.75f,0.5f),
    };

    
    /// <summary>
    /// Entries are not sorted by musicId, but lookups scan the whole array, so order does not
    /// affect GetMusicMasterData. Several rows repeat the same album name, jacketId, release date
    /// and shop link.
    /// </summary>
    public static MusicMasterData[] musicMasterData = new MusicMasterData[]
    {
		new MusicMasterData(36,"S.H.S.S.","ONE SHOT WONDER",7,new DateTime(2013,3,6),"http://tower.jp/item/3198651/ONE-SHOT-WONDER",new Vector2(27.5f,37.5f)),

		new MusicMasterData(27,"sympathy","SUGAR TITLE",6,new DateTime(2011,11,09),"http://tower.jp/item/2944884/SUGAR-TITLE",new Vector2(10,20)),

		new MusicMasterData(4,"MABOROSHI SUMMER","KTEP2",2,new DateTime(2012,5,9),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(52.5f,62.5f)),

		new MusicMasterData(18,"トラベリング","TIMES SQUARE",5,new DateTime(2010,7,7),"http://tower.jp/item/2715845/TIMES-SQUARE",new Vector2(46.5f,56.5f)),

		new MusicMasterData(6,"祭りやろう","KTEP2",2,new DateTime(2012,5,9),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(34,44)),

		new MusicMasterData(14,"桜の風吹く街で","KTEP FREE",4,new DateTime(2013,11,17),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(57,67)),

		new MusicMasterData(34,"fiction escape","ONE SHOT WONDER",7,new DateTime(2013,3,6),"http://tower.jp/item/3198651/ONE-SHOT-WONDER",new Vector2(48.1f,58.1f)),

		new MusicMasterData(2,"消えていくよ","KTEP",1,new DateTime(2010,3,17),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(51,61)),

		new MusicMasterData(33,"B型","ONE SHOT WONDER",7,new DateTime(2013,3,6),"http://tower.jp/item/3198651/ONE-SHOT-WONDER",new Vector2(43,53)),

		new MusicMasterData(9,"マキシマム ザ シリカ","KTEP3",3,new DateTime(2012,12,5),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(50,60)),

		new MusicMasterData(30,"a picture book","SUGAR TITLE",6,new DateTime(2011,11,09),"http://tower.jp/item/2944884/SUGAR-TITLE",new Vector2(37,47)),

		new MusicMasterData(16,"夕映えの街、今","TIMES SQUARE",5,new DateTime(2010,7,7),"http://tower.jp/item/2715845/TIMES-SQUARE",new Vector2(37,47)),

		new MusicMasterData(40,"フォーマルハウト","ONE SHOT WONDER",7,new DateTime(2013,3,6),"http://tower.jp/item/3198651/ONE-SHOT-WONDER",new Vector2(38,48)),

		new MusicMasterData(25,"PASSION","SUGAR TITLE",6,new DateTime(2011,11,09),"http://tower.jp/item/2944884/SUGAR-TITLE",new Vector2(52,62)),

		new MusicMasterData(5,"color","KTEP2",2,new DateTime(2012,5,9),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(43,53)),

		new MusicMasterData(23,"a leaf","TIMES SQUARE",5,new DateTime(2010,7,7),"http://tower.jp/item/2715845/TIMES-SQUARE",new Vector2(2,12)),

		new MusicMasterData(41,"happy end pop","ONE SHOT WONDER",7,new DateTime(2013,3,6),"http://tower.jp/item/3198651/ONE-SHOT-WONDER",new Vector2(48,58)),

		new MusicMasterData(8,"太陽系リフレイン","KTEP3",3,new DateTime(2012,12,5),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(35,45)),

		new MusicMasterData(28,"ストラクチャー","SUGAR TITLE",6,new DateTime(2011,11,09),"http://tower.jp/item/2944884/SUGAR-TITLE",new Vector2(39,49)),

		new MusicMasterData(12,"おはようトゥエンティ","KTEP COMPLETE",8,new DateTime(2016,7,6),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(54.5f,64.5f)),

		new MusicMasterData(42,"summer tail","ONE SHOT WONDER",7,new DateTime(2013,3,6),"http://tower.jp/item/3198651/ONE-SHOT-WONDER",new Vector2(59,69)),

		new MusicMasterData(19,"blue moon light","TIMES SQUARE",5,new DateTime(2010,7,7),"http://tower.jp/item/2715845/TIMES-SQUARE",new Vector2(45,55)),

		new MusicMasterData(15,"物販","KTEP FREE",4,new DateTime(2013,11,17),"http://tower.jp/item/4258122/KTEP-COMPLETE-%5bCD%EF%BC%8BDVD%5d",new Vector2(20.5f,30.5f)),

		new MusicMasterData(38,"茜色","ONE SHOT WONDER",7,new DateTime(2013,3,6),"http://tower.jp/item/3198651/ONE-SHOT-WONDER",new Vector2(10,20)),	
    };

    /// <summary>指定楽曲ID、サブNoの楽曲設定情報を返す</summary>
    /// <returns>見つかったら設定データ、見つからなかったらnull</returns>
    public MusicSettingData GetMusicSettingData(int musicId, int subNo)
    {
        // Linear scan over the 72 rows. The first row matching both musicId and subNo wins, so a
        // duplicate row later in the array would never be returned.
        foreach (MusicSettingData data in musicSettingData)
        {
            if (musicId == data.musicId && subNo == data.subNo)
            {
                return data;
            }
        }

        // Reached for an unknown musicId or a subNo outside 1 to 3, so callers must handle null.
        return null;
    }

    /// <summary>指定楽曲IDの楽曲情報を返す</summary>
    /// <returns>見つかったらマスターデータ、見つからなかったらnull</returns>
    public MusicMasterData GetMusicMasterData(int musicId)
    {
        // Matches on musicId alone and returns the first hit among the 24 rows.
        foreach (MusicMasterData data in musicMasterData)
        {
            if (musicId == data.musicId)
            {
                return data;
            }
        }

        // Null for any id absent from the table, such as 1 or 3, which have no rows.
        return null;
    }
}
