/*
 * Keeps the CDs on sale on up to nine shelves, which shelves are unlocked, and how much each CD
 * has sold over time. LoadCdSalesDataList must run first, because the shelf searches read
 * rackUnlockDataMap[i] directly for every index from 0 to 8. CreateCdSalesDataList builds new CDs
 * from a play result, and AddCdSalesData places them on the lowest free unlocked shelf. The
 * UpdateCdSalesDataAndGetCdSalesResultData pair turns elapsed time into CDs sold and money earned,
 * and empties a shelf once its stock runs out. Every change to either map is written back through
 * SaveDataManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public static class CdSalesDataManager
{
    /// <summary>
    /// Keyed by shelf index; a missing key means the shelf is empty.
    /// </summary>
    public static Dictionary<int, SerializedCdSalesData> cdSalesDataMap = new Dictionary<int, SerializedCdSalesData>();
    /// <summary>
    /// Shelf index to unlocked flag; after loading it is expected to hold every index from 0 to
    /// maxRackCount - 1.
    /// </summary>
    public static Dictionary<int, bool> rackUnlockDataMap = new Dictionary<int, bool>();

    /// <summary>
    /// Shelf indexes run from 0 to 8; every loop in this class uses this bound.
    /// </summary>
    private static int maxRackCount = 9;
    private static int[] initUnlockRackIndexs = new int[] { 0, 1, 2 }; //解放済みにする棚のindex

    /// <summary>
    /// Used outside official mode; the official tables below are chosen instead by
    /// GetYellUnlockRackInfos.
    /// </summary>
    public static Dictionary<int, int> yellUnlockRackInfos = new Dictionary<int, int>() //解放エール数情報(棚のindex, エール数)
    {
        {3, 1000},
        {4, 5000},
        {5, 20000}
    };

    public static Dictionary<int, InAppPurchaseManager.Rack> moneyUnlockRackInfos = new Dictionary<int, InAppPurchaseManager.Rack>() //解放お金情報(棚のindex, お金の棚)
    {
        {6, InAppPurchaseManager.Rack.Rack1},
        {7, InAppPurchaseManager.Rack.Rack2},
        {8, InAppPurchaseManager.Rack.Rack3}
    };

    /// <summary>
    /// In official mode shelves 6 to 8 are also bought with yell, and the matching money table is
    /// empty, so no shelf goes through the money branch of UnlockRackData.
    /// </summary>
    public static Dictionary<int, int> yellUnlockRackOfficialInfos = new Dictionary<int, int>() //解放エール数情報(棚のindex, エール数)
    {
		//エール棚
		{3, 100},
		{4, 1000},
		{5, 5000},
		//お金棚
		{6, 100000},
		{7, 100000},
		{8, 100000},

    };

    public static Dictionary<int, InAppPurchaseManager.Rack> moneyUnlockRackOfficialInfos = new Dictionary<int, InAppPurchaseManager.Rack>() //解放お金情報(棚のindex, お金の棚)
    {
    };

    private static float priceCdMagnificationFes = 1.2f; //フェス開催中の値段倍率

    private static Dictionary<ScoreUtils.ScoreRank, int> priceMap = new Dictionary<ScoreUtils.ScoreRank, int>() //CD単価設定
    {
        {ScoreUtils.ScoreRank.S, 120},
        {ScoreUtils.ScoreRank.A, 100},
        {ScoreUtils.ScoreRank.B, 50},
        {ScoreUtils.ScoreRank.C, 30}
    };

    private static Dictionary<ScoreUtils.ScoreRank, int> salesSpeedMap = new Dictionary<ScoreUtils.ScoreRank, int>() //売上時間設定
    {
        {ScoreUtils.ScoreRank.S, 3600},
        {ScoreUtils.ScoreRank.A, 3600},
        {ScoreUtils.ScoreRank.B, 3600},
        {ScoreUtils.ScoreRank.C, 3600}
    };

    /// <summary>
    /// Indexed by difficulty from 0 to 3, for example S at difficulty 2 gives 200 CDs.
    /// </summary>
    private static Dictionary<ScoreUtils.ScoreRank, int[]> cdCountMap = new Dictionary<ScoreUtils.ScoreRank, int[]>() //CD点数設定
    {
        {ScoreUtils.ScoreRank.S, new int[] {0, 180, 200, 220}},
        {ScoreUtils.ScoreRank.A, new int[] {0, 162, 180, 198}},
        {ScoreUtils.ScoreRank.B, new int[] {0, 135, 150, 165}},
        {ScoreUtils.ScoreRank.C, new int[] {0, 90, 100, 110}}
    };

    // 初見サイン情報
    private static int signPrice = 250;
    /// <summary>
    /// Seconds for the whole sign CD stock; it is divided by the CD count to get seconds per CD.
    /// </summary>
    private static int signSalesSpeed = 720;
    private static int signCdCount = 50;

    /// <summary>
    /// 売上CDリストの読み込み
    /// </summary>
    public static void LoadCdSalesDataList()
    {
        // A null result means nothing was saved yet, so each map falls back to a fresh default.
        cdSalesDataMap = SaveDataManager.LoadCdSalesData();
        if (cdSalesDataMap == null)
        {
            cdSalesDataMap = new Dictionary<int, SerializedCdSalesData>();
        }

        rackUnlockDataMap = SaveDataManager.LoadRackUnlockData();
        if (rackUnlockDataMap == null)
        {
            rackUnlockDataMap = new Dictionary<int, bool>();
            // Default state for a first run: shelves 0, 1 and 2 unlocked and 3 to 8 locked. It is
            // saved at once, so the next load reads it back.
            for (int i = 0; i < maxRackCount; i++)
            {
                if (Array.IndexOf(initUnlockRackIndexs, i) >= 0)
                {
                    rackUnlockDataMap[i] = true;
                }
                else
                {
                    rackUnlockDataMap[i] = false;
                }
            }

            SaveDataManager.SaveRackUnlockData(rackUnlockDataMap);
        }
    }

    /// <summary>
    /// 売上CDリストに複数のCDを登録
    /// </summary>
    /// <param name="cdSalesDataList"></param>
    public static void AddCdSalesData(List<SerializedCdSalesData> cdSalesDataList)
    {
        // Each CD is placed without saving, and the map is saved once after the loop.
        foreach (SerializedCdSalesData cdSalesData in cdSalesDataList)
        {
            AddCdSalesData(cdSalesData, false);
        }

        SaveDataManager.SaveCdSalesData(cdSalesDataMap);
    }

    /// <summary>
    /// 売上CDリストに1つのCDを登録
    /// </summary>
    /// <param name="cdSalesData"></param>
    /// <param name="isSave"></param>
    public static void AddCdSalesData(SerializedCdSalesData cdSalesData, bool isSave = true)
    {
        // When no unlocked shelf is free (-1), the CD is not stored anywhere, and only a warning
        // is logged.
        int rackIndex = SearchMinCdSalesDataMapIndex();
        if (rackIndex >= 0)
        {
            cdSalesDataMap[rackIndex] = cdSalesData;
        }
        else
        {
            Debug.LogWarning("AddCdSalesData() 棚に空きがありません. rackIndex:" + rackIndex);
        }

        if (isSave)
        {
            SaveDataManager.SaveCdSalesData(cdSalesDataMap);
        }
    }

    /// <summary>
    /// 指定した棚にあるCDのデータを更新
    /// </summary>
    /// <param name="rackIndex"></param>
    /// <param name="cdSalesData"></param>
    public static void UpdateCdSalesData(int rackIndex, SerializedCdSalesData cdSalesData)
    {
        // A negative index skips the store, but the current map is still saved.
        if (rackIndex >= 0)
        {
            cdSalesDataMap[rackIndex] = cdSalesData;
        }

        SaveDataManager.SaveCdSalesData(cdSalesDataMap);
    }

    public static void RemoveCdSalesData(int rackIndex)
    {
        // A missing shelf is logged as an error, and the map is saved either way.
        if (cdSalesDataMap.ContainsKey(rackIndex))
        {
            cdSalesDataMap.Remove(rackIndex);
        }
        else
        {
            Debug.LogError("RemoveCdSalesData() 棚にCDがありません. rackIndex:" + rackIndex);
        }

        SaveDataManager.SaveCdSalesData(cdSalesDataMap);
    }

    /// <summary>
    /// 売上CDリストに登録するインデックスを検索(なければ-1)
    /// </summary>
    /// <returns></returns>
    public static int SearchMinCdSalesDataMapIndex()
    {
        // Returns the lowest index that is unlocked and holds no CD. If rackUnlockDataMap lacks an
        // index, the dictionary lookup throws.
        for (int i = 0; i < maxRackCount; i++)
        {
            if (!cdSalesDataMap.ContainsKey(i) && rackUnlockDataMap[i])
            {
                return i;
            }
        }

        return -1; //なければ-1
    }

    /// <summary>
    /// 売上CDリストが空かどうか
    /// </summary>
    /// <returns></returns>
    public static bool IsCdSalesDataSoldOut()
    {
        return cdSalesDataMap.Count == 0;
    }

    /// <summary>
    /// 指定した棚にあるCDのデータを取得
    /// </summary>
    /// <param name="rackIndex"></param>
    /// <returns></returns>
    public static SerializedCdSalesData GetCdSalesData(int rackIndex)
    {
        SerializedCdSalesData cdSalesData = null;
        if (cdSalesDataMap.ContainsKey(rackIndex))
        {
            cdSalesData = cdSalesDataMap[rackIndex];
        }

        return cdSalesData;
    }
    
    /// <summary>
    /// 棚の解放
    /// </summary>
    /// <returns></returns>
    public static bool UnlockRackData(int rackIndex) 
    {


        // The yell table is checked first, then the money table. In the yell branch the shelf is
        // unlocked only after the full cost is deducted from UserData.YellCount.
        if (GetYellUnlockRackInfos().ContainsKey(rackIndex))
        {
            int neededYell = GetYellUnlockRackInfos()[rackIndex];

            if (UserData.YellCount < neededYell)
            {
                Debug.LogError("UnlockRackData() 所持エール不足. YellCount:" + UserData.YellCount);
                return false;
            }

            UserData.YellCount -= neededYell;
            rackUnlockDataMap[rackIndex] = true;
            SaveDataManager.SaveRackUnlockData(rackUnlockDataMap);
        }
        else if (GetMoneyUnlockRackInfos().ContainsKey(rackIndex))
        {
            //お金の棚解放処理
            rackUnlockDataMap[rackIndex] = true;
            SaveDataManager.SaveRackUnlockData(rackUnlockDataMap);
        }
        else
        {
            // An index in neither table (for example 0 to 2) is refused.
            Debug.LogError("UnlockRackData() 解放対象の棚ではありません. rackIndex:" + rackIndex);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 未解放のエールロック棚情報を取得(EndIndex, NeededYellCount)
    /// </summary>
    public static KeyValuePair<int, int> GetYellUnlockRackInfo()
    {
        // Finds the lowest-index yell shelf still locked, for example (3, 1000) outside official
        // mode when nothing is bought. When all are unlocked, it returns the default pair (0, 0);
        // index 0 is never a yell shelf in either table.
        KeyValuePair<int, int> result = new KeyValuePair<int, int>();
        for (var i = 0; i < maxRackCount; i++)
        {
            if (GetYellUnlockRackInfos().ContainsKey(i) && !rackUnlockDataMap[i])
            {
                result = new KeyValuePair<int, int>(i, GetYellUnlockRackInfos()[i]);
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 未解放のお金ロック棚情報を取得(EndIndex, Rack)
    /// </summary>
    /// <returns></returns>
    public static KeyValuePair<int, InAppPurchaseManager.Rack> GetMoneyUnlockRackInfo()
    {
        // Same search over the money table; when none is locked, or the table is empty as in
        // official mode, it returns the default pair with index 0.
        KeyValuePair<int, InAppPurchaseManager.Rack> result = new KeyValuePair<int, InAppPurchaseManager.Rack>();
        for (var i = 0; i < maxRackCount; i++)
        {
            if (GetMoneyUnlockRackInfos().ContainsKey(i) && !rackUnlockDataMap[i])
            {
                result = new KeyValuePair<int, InAppPurchaseManager.Rack>(i, GetMoneyUnlockRackInfos()[i]);
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// お金ロック棚情報1つでも購入済みか
    /// </summary>
    /// <returns></returns>
    public static bool IsPurchasedBuyMoneyUnlockRack()
    {
        // With the tables as initialised, this is false in official mode, because the money table
        // there is empty.
        for(var i = 0; i < maxRackCount; i++)
        {
            if (GetMoneyUnlockRackInfos().ContainsKey(i) && rackUnlockDataMap[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 売上Cdリストの空き棚数を取得
    /// </summary>
    /// <returns></returns>
    public static int GetVacancyRackCount()
    {
        // Counts the same shelves that SearchMinCdSalesDataMapIndex would accept.
        int result = 0;
        for (int i = 0; i < maxRackCount; i++)
        {
            if (!cdSalesDataMap.ContainsKey(i) && rackUnlockDataMap[i])
            {
                result++;
            }
        }

        return result;
    }

    /// <summary>
    /// 売上CDリストのCDが売切れるDateTimeを取得
    /// </summary>
    /// <returns></returns>
    public static DateTime GetCdSalesCompletedTime()
    {
        // Stays DateTime.MinValue when no shelf has stock left to sell, including when the map is
        // empty.
        DateTime resultTime = DateTime.MinValue;

        double maxSalesTime = 0; //売上ゲージが最大値になるまでにかかる秒数
        int maxSalesRackIndex = 0;
        for (int i = 0; i < maxRackCount; i++)
        {
            if (cdSalesDataMap.ContainsKey(i))
            {
                SerializedCdSalesData cdSalesData = cdSalesDataMap[i];
                // Seconds from the last check until the shelf sells out at normal speed, for
                // example (100 - 0.4) * 36 = 3585.6 s. Only the slowest shelf is used.
                double salesTime = (cdSalesData.count - cdSalesData.GetGaugeValue()) * cdSalesData.salesSpeed; //ゲージ最大になるまでの時間
                // Only the slowest shelf is kept, chosen by normal-speed time, and the speedy case
                // below reuses that shelf.
                if (maxSalesTime < salesTime)
                {
                    maxSalesTime = salesTime;
                    maxSalesRackIndex = i;
                }
            }
        }

        if (maxSalesTime > 0) //すでに最大になっているものしかないなら0になる
        {
            SerializedCdSalesData maxCdSalesData = cdSalesDataMap[maxSalesRackIndex];
            resultTime = maxCdSalesData.lastCheckTime.AddSeconds(maxSalesTime);
            if (UserData.IsSpeedySalesMode)
            {
                double maxSpeedySalesTime = (maxCdSalesData.count - maxCdSalesData.GetGaugeValue()) * maxCdSalesData.SpeedySalesSpeed;
                resultTime = maxCdSalesData.lastCheckTime.AddSeconds(maxSpeedySalesTime);
                // If speedy mode ends before the shelf sells out, the time splits. For example,
                // with count 100, gauge 0, salesSpeed 36, SpeedySalesSpeed 18 and speedy ending
                // 600 s after the last check: 600 / 18 = 33.3 gauge sells fast, then (100 - 33.3)
                // * 36 + 33.3 * 18 = 2400 + 600 = 3000 s.
                if (resultTime > UserData.SpeedySalesEndTime)
                {
                    TimeSpan passTimeSpeedySales = UserData.SpeedySalesEndTime - maxCdSalesData.lastCheckTime;
                    double remainGaugeValueSpeedySales = passTimeSpeedySales.TotalSeconds / maxCdSalesData.SpeedySalesSpeed;
                    double addTime = (maxCdSalesData.count - maxCdSalesData.GetGaugeValue() - remainGaugeValueSpeedySales) * maxCdSalesData.salesSpeed
                        + (remainGaugeValueSpeedySales * maxCdSalesData.SpeedySalesSpeed);
                    resultTime = maxCdSalesData.lastCheckTime.AddSeconds(addTime);
                }
            }
        }

        return resultTime;
    }

    /// <summary>
    /// CDデータリストを作成
    /// </summary>
    /// <param name="musicId"></param>
    /// <param name="isFullCombo"></param>
    /// <param name="rank"></param>
    /// <param name="difficulty"></param>
    /// <param name="isFesEvent"></param>
    /// <param name="noteCount"></param>
    /// <param name="starCount"></param>
    /// <param name="noteMaxCount"></param>
    /// <param name="starMaxCount"></param>
    /// <param name="comboCount"></param>
    /// <returns></returns>
    public static List<SerializedCdSalesData> CreateCdSalesDataList(int musicId, bool isFullCombo, ScoreUtils.ScoreRank rank, int difficulty, bool isFesEvent,
        int noteCount, int starCount, int noteMaxCount, int starMaxCount, int comboCount)
    {
        // Returns one normal CD, plus a sign CD on a full combo; both share the same start time.
        // For example, rank S, difficulty 2 during a fes gives price floor(120 * 1.2) = 144, 200
        // CDs and round(3600 / 200) = 18 s per CD.
        List<SerializedCdSalesData> resultCdSalesDataList = new List<SerializedCdSalesData>();

        //通常CD
        int cdRank = CalcCdRank(rank);
        int price = CalcPrice(rank, isFesEvent);
        int cdCount = CalcCdCount(rank, difficulty);
        int salesSpeed = CalcSalesSpeed(rank, cdCount);
        DateTime salesStartTime = TimeUtil.GetDateTimeNowUtc();
        SerializedCdSalesData cdSalesData = new SerializedCdSalesData(musicId, cdRank, price, salesSpeed, cdCount, salesStartTime, SerializedCdSalesData.Sign.Teranaka);
        resultCdSalesDataList.Add(cdSalesData);

        //フルコンボCD
        if (isFullCombo == true)
        {
            // The sign CD has rank 0, a fixed price and count, and a sign chosen at random from
            // the Sign enum.
            cdRank = CalcSignCdRank();
            price = CalcSignPrice(isFesEvent);
            cdCount = CalcSignCdCount();
            salesSpeed = CalcSignSalesSpeed(cdCount);

            SerializedCdSalesData.Sign cdSignId = CalcSignCdSignId();

            cdSalesData = new SerializedCdSalesData(musicId, cdRank, price, salesSpeed, cdCount, salesStartTime, cdSignId);
            resultCdSalesDataList.Add(cdSalesData);
        }

        return resultCdSalesDataList;
    }

    /// <summary>
    /// CDのランクアップ
    /// </summary>
    /// <param name="cdSalesData"></param>
    /// <param name="difficulty"></param>
    /// <param name="isFesEvent"></param>
    public static void UpgradeCdSalesData(SerializedCdSalesData cdSalesData, int difficulty, bool isFesEvent)
    {
        // A lower CD rank number means a better rank; an upgrade stops at 1 (S), and the sign CD
        // stays at 0.
        cdSalesData.cdRank = UpgradeCdRank(cdSalesData.cdRank);

        // Price, count and speed are recalculated from the new rank, so a current fes flag or skin
        // purchase replaces the earlier values.
        ScoreUtils.ScoreRank rank = CdRankToScoreRank(cdSalesData.cdRank);
        cdSalesData.price = CalcPrice(rank, isFesEvent); //価格の上昇
        cdSalesData.count = CalcCdCount(rank, difficulty);
        cdSalesData.salesSpeed = CalcSalesSpeed(rank, cdSalesData.count);
    }

    /// <summary>
    /// CDランクの計算
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    private static int CalcCdRank(ScoreUtils.ScoreRank rank)
    {
        // Stores the score rank value plus one; CdRankToScoreRank reverses this by subtracting
        // one.
        return ScoreUtils.ToRankValue(rank) + 1;
    }

    /// <summary>
    /// CDランクのランクアップ
    /// </summary>
    /// <param name="cdRank"></param>
    /// <returns></returns>
    private static int UpgradeCdRank(int cdRank)
    {
        int resultRank = cdRank;
        // Rank 1 and below never change.
        if(resultRank > 1)
        {
            resultRank--;
        }

        return resultRank;
    }

    /// <summary>
    /// CDランクからスコアランクを取得
    /// </summary>
    /// <param name="cdRank"></param>
    /// <returns></returns>
    private static ScoreUtils.ScoreRank CdRankToScoreRank(int cdRank)
    {
        // The cast happens before the subtraction, so the enum value is cdRank - 1.
        return (ScoreUtils.ScoreRank)cdRank - 1;
    }

    /// <summary>
    /// CD単価の計算
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="isFesEvent"></param>
    /// <returns></returns>
    private static int CalcPrice(ScoreUtils.ScoreRank rank, bool isFesEvent)
    {
        float priceCdMagnification = isFesEvent ? priceCdMagnificationFes : 1f;
        // Rounds down after scaling, for example B during a fes gives 50 * 1.2 = 60 and C gives
        // 36.
        return Mathf.FloorToInt(priceMap[rank] * priceCdMagnification);
    }

    /// <summary>
    /// CD売上時間の計算
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="cdCount"></param>
    /// <returns></returns>
    private static int CalcSalesSpeed(ScoreUtils.ScoreRank rank, int cdCount)
    {
        // Total sale seconds divided by stock gives seconds per CD, rounded to the nearest
        // integer. With the skin, 240 S CDs give 3600 / 240 = 15.
        float salesSpeedFloat = (float)salesSpeedMap[rank] / (float)cdCount;
        return Mathf.RoundToInt(salesSpeedFloat);
    }
    
    /// <summary>
    /// CD点数の計算
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="difficulty"></param>
    /// <returns></returns>
    private static int CalcCdCount(ScoreUtils.ScoreRank rank, int difficulty)
    {
        // 販売数UPスキン購入時の処理
        float normalCdCount = cdCountMap[rank][difficulty];

        // The skin adds 20% and rounds down, for example 135 gives 162.
        return Mathf.FloorToInt(SkinUserDataManager.IsPurchasedBuySkin() ? (normalCdCount * 1.2f) : normalCdCount);
    }

    /// <summary>
    /// サインCDランクの計算
    /// </summary>
    /// <returns></returns>
    private static int CalcSignCdRank()
    {
        return 0;
    }

    /// <summary>
    /// サインCDのサインIDの計算
    /// </summary>
    /// <returns></returns>
    private static SerializedCdSalesData.Sign CalcSignCdSignId()
    {
        return EnumUtils.Random<SerializedCdSalesData.Sign>();
    }

    /// <summary>
    /// サインCDのCD単価の計算
    /// </summary>
    /// <param name="isFesEvent"></param>
    /// <returns></returns>
    private static int CalcSignPrice(bool isFesEvent)
    {
        float priceCdMagnification = isFesEvent ? priceCdMagnificationFes : 1f;
        return Mathf.FloorToInt(signPrice * priceCdMagnification);
    }

    /// <summary>
    /// サインCDのCD売上時間の計算
    /// </summary>
    /// <param name="cdCount"></param>
    /// <returns></returns>
    private static int CalcSignSalesSpeed(int cdCount)
    {
        // For example, 720 / 50 = 14.4 rounds to 14 s per CD, and 720 / 60 = 12 with the skin.
        float salesSpeedFloat = (float)signSalesSpeed / (float)cdCount;
        return Mathf.RoundToInt(salesSpeedFloat);
    }

    /// <summary>
    /// サインCDのCD点数の計算
    /// </summary>
    /// <returns></returns>
    private static int CalcSignCdCount()
    {
        // The skin raises the stock from 50 to floor(60.0) = 60.
        return SkinUserDataManager.IsPurchasedBuySkin() ? Mathf.FloorToInt(signCdCount * 1.2f) : signCdCount;
    }

    #region CDセール結果表示処理に使用
    /// <summary>
    /// 売上CDデータの更新&CD売上結果データの取得
    /// </summary>
    /// <returns></returns>
    public static CdSalesResultData UpdateCdSalesDataAndGetCdSalesResultData(int rackIndex, DateTime updateDateTime, DateTime speedySalesEndTime)
    {
        CdSalesResultData resultData = new CdSalesResultData();
        SerializedCdSalesData cdSalesData = GetCdSalesData(rackIndex);
        if (cdSalesData != null)
        {
            DateTime lastCheckTime = cdSalesData.lastCheckTime;

            // When the interval crosses the end of speedy mode, it is settled in two passes. The
            // first pass runs up to speedySalesEndTime and moves lastCheckTime there; the second
            // runs from there to updateDateTime. If the first pass sells out the shelf, the second
            // finds no CD and adds nothing.
            if (updateDateTime > speedySalesEndTime && lastCheckTime < speedySalesEndTime)
            {
                //特急モード中
                CdSalesResultData speedySalesResultData = UpdateCdSalesDataAndGetCdSalesResultData(rackIndex, speedySalesEndTime);

                //特急モード終了後
                resultData = UpdateCdSalesDataAndGetCdSalesResultData(rackIndex, updateDateTime);

                //売上結果を足して終了
                resultData.salesCdCount += speedySalesResultData.salesCdCount;
                resultData.salesAmount += speedySalesResultData.salesAmount;
            }
            else
            {
                resultData = UpdateCdSalesDataAndGetCdSalesResultData(rackIndex, updateDateTime);
            }
        }

        // Lifetime totals are raised only here, once per call, with the sum of both passes.
        if(resultData.salesCdCount > 0)
        {
            UserData.CdSalesTotalCount += resultData.salesCdCount;
        }

        if(resultData.salesAmount > 0)
        {
            UserData.CdSalesTotalPrice += resultData.salesAmount;
        }

        return resultData;
    }

    /// <summary>
    /// CD売上結果データの取得
    /// </summary>
    /// <param name="rackIndex"></param>
    /// <param name="updateDateTime"></param>
    /// <returns></returns>
    private static CdSalesResultData UpdateCdSalesDataAndGetCdSalesResultData(int rackIndex, DateTime updateDateTime)
    {
        CdSalesResultData resultData = new CdSalesResultData();

        SerializedCdSalesData cdSalesData = GetCdSalesData(rackIndex);

        if (cdSalesData != null)
        {
            DateTime lastCheckTime = cdSalesData.lastCheckTime;

            //特急モード時間
            double speedyModeTime = cdSalesData.totalSpeedyModeTime;
            // The speedy-mode check compares against UserData.SpeedySalesEndTime, not the
            // parameter of the public overload.
            if (updateDateTime <= UserData.SpeedySalesEndTime)
            {
                // Time since the last check counts as speedy only if the mode is still on at
                // updateDateTime; the split above handles a period that ends part-way through.
                speedyModeTime += (updateDateTime - cdSalesData.lastCheckTime).TotalSeconds;
            }

            //売上を取得 [経過秒数 / 売上秒数]で消費したCD点数分の価値(1つ売れるのに何秒掛かるか)
            int salesCdCount = Mathf.FloorToInt(cdSalesData.GetSoldValue(lastCheckTime, cdSalesData.totalSpeedyModeTime));
            // Sold value is read at both times and floored, and the difference is what sold in
            // between. For example, 12 before and 15 now gives 3 CDs, which at price 100 earns
            // 300.
            int salesCdCountNew = Mathf.FloorToInt(cdSalesData.GetSoldValue(updateDateTime, speedyModeTime));
            int salesCdCountUpdated = salesCdCountNew - salesCdCount;
            // Clamped so that a negative difference sells nothing and no more than the remaining
            // stock is sold.
            salesCdCountUpdated = Mathf.Clamp(salesCdCountUpdated, 0, cdSalesData.count);

            resultData.salesCdCount = salesCdCountUpdated;
            resultData.salesAmount = salesCdCountUpdated * cdSalesData.price;

            // A shelf that reaches zero stock is removed, and the removal saves the map. Otherwise
            // the lower count, new check time and accumulated speedy seconds are stored and saved.
            if (cdSalesData.count - salesCdCountUpdated <= 0)
            {
                RemoveCdSalesData(rackIndex);
            }
            else
            {
                //売上CD点数の更新
                cdSalesData.count -= salesCdCountUpdated;

                cdSalesData.lastCheckTime = updateDateTime;
                cdSalesData.totalSpeedyModeTime = speedyModeTime;
                UpdateCdSalesData(rackIndex, cdSalesData);
            }
        }

        return resultData;
    }

    public class CdSalesResultData
    {
        public int salesAmount;
        public int salesCdCount;
    }
    #endregion

    /// <summary>
    /// The official-mode flag from DebugManager chooses which unlock tables every unlock method
    /// uses.
    /// </summary>
    public static Dictionary<int, int> GetYellUnlockRackInfos()
    {
        if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            return yellUnlockRackOfficialInfos;
        }
        else
        {
            return yellUnlockRackInfos;
        }
    }

    public static Dictionary<int, InAppPurchaseManager.Rack> GetMoneyUnlockRackInfos()
    {
        if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            return moneyUnlockRackOfficialInfos;
        }
        else
        {
            return moneyUnlockRackInfos;
        }
    }
}
