/*
 * Keeps a fixed master list of eight music id and subNo pairs, and Init fills a play list from
 * shuffled copies of it. GetRankersPlayMusicData reads that list by play count, so Init must run
 * first, or every lookup returns null. With the loop bound of 1, Init leaves exactly one entry:
 * the first element of a shuffle.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankersMusicDataManager : SingletonBehaviour<RankersMusicDataManager> {
	//ランカーズ楽曲のマスター管理
	public static RankersMusicData[] rankersMusicMasterData =
	{
		new RankersMusicData (27, 3),  //ANY LOVE
		new RankersMusicData (04, 3), //SEXY PSY
		new RankersMusicData (06, 3), //JUICY
		new RankersMusicData (14, 3), //SWEATY DREAMS
        new RankersMusicData (30, 3), //CHOCOLATE LIQUIDER
        new RankersMusicData (19, 3), //SUGERHOLIC
        new RankersMusicData (40, 3), //DRY FLAWER
		new RankersMusicData (25, 3)  //BITTERSWEET MONSOON
    };

	//ランカーズ楽曲のデータクラス
	public class RankersMusicData {
		public int musicId;              //musicId
		public int subNo;               //subNo

		public RankersMusicData(int musicId, int subNo) {
			this.musicId = musicId;
			this.subNo = subNo;
		}
	}

	//プレイ楽曲のリスト
	private static List<RankersMusicData> rankersPlayMusicDataList = new List<RankersMusicData>();

	/// <summary>
	/// ランカーズ楽曲の初期化
	/// </summary>
	public static void Init()
	{
		//プレイするリストの初期化
		rankersPlayMusicDataList = new List<RankersMusicData>();

		// Starting at Length forces a shuffle on the first pass. After that the index walks the
		// shuffled array and reshuffles when it reaches the end, so with eight entries index 8
		// wraps to 0.
		int rankersMusicMasterDataIndex = rankersMusicMasterData.Length; //初期値はデータの最後尾が入る
		RankersMusicData[] rankerMusicDataArray = new RankersMusicData[0];
		RankersMusicData playedMusicData = null; //直前にプレイした楽曲を判定するため格納する
		for (int i = 0; i < 1; i++)
		{
			if (rankersMusicMasterDataIndex >= rankersMusicMasterData.Length)
			{
				rankersMusicMasterDataIndex = 0; //0に戻す
				// Each reshuffle restarts reading at index 0 of the new array.
				rankerMusicDataArray = CasualUtils.ArrayShuffle(rankersMusicMasterData);
				//抽選した楽曲が直前にプレイした楽曲と被っている場合、入替える
				if (rankerMusicDataArray.Length > 1 && playedMusicData != null && playedMusicData == rankerMusicDataArray[0])
				{
					// Swaps the first two entries so a new round does not open with the song just
					// played. The check compares references, so it matches only when the shuffle
					// returns the same RankersMusicData objects.
					RankersMusicData changeData = rankerMusicDataArray[0];
					rankerMusicDataArray[0] = rankerMusicDataArray[1];
					rankerMusicDataArray[1] = changeData;
				}
			}

			//リストに押し込む
			rankersPlayMusicDataList.Add(rankerMusicDataArray[rankersMusicMasterDataIndex]);
			playedMusicData = rankerMusicDataArray[rankersMusicMasterDataIndex];
			rankersMusicMasterDataIndex++;
		}
	}

	/// <summary>
	/// プレイ数に応じて楽曲のデータを格納して返却
	/// </summary>
	/// <returns>プレイ数毎の楽曲データ</returns>
	public static RankersMusicData GetRankersPlayMusicData(int playCount)
	{
		RankersMusicData result = null;
		// Negative or out-of-range counts return null; with one entry, playCount 1 gives null.
		if (playCount >= 0 && playCount < rankersPlayMusicDataList.Count)
		{
			result = rankersPlayMusicDataList[playCount];
		}
		return result;
	}
}
