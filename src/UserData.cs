/*
 * Keeps the player's progress, currencies, sales totals, timestamps, settings and tutorial flags
 * in static fields, so every part of the game shares one copy. Most values sit behind properties
 * whose setters store the new value and then pass it straight to the matching SaveDataManager
 * method, so each assignment is also a save, while getters read only memory. Date values reach the
 * save layer as strings made by TimeUtil. Init resets the story position and the review flag, and
 * SaveAllUserData only logs because saving already happens on each assignment.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Although it derives from MonoBehaviour, nothing here needs an instance: the Unity callbacks
/// below are empty and every data member is static.
/// </summary>
public class UserData : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefsに保存するゲーム進行度のデータ.
	/// </summary>
	private static int gameProgressCount = 0;
	/// <summary>
	/// 選択中のステージのID.
	/// </summary>
	public static int selectStageId = 1;
	/// <summary>
	/// A plain field with no saving setter, so it stays at 1 until assigned and changes to it are
	/// not written to SaveDataManager here.
	/// </summary>
	public static int selectSkinId = 1;
	/// <summary>
	/// 今のストーリーのID
	/// </summary>
	public static int NowStoryMajorID = 1;
	public static int NowStoryMinorID = 1;
	/// <summary>
	/// Starts at 1 here but Init sets it to 0, so its value depends on whether Init has run.
	/// </summary>
	public static int NowStoryPageID = 1;

	/// <summary>
	/// 現在解放しているステージのID.
	/// </summary>
	public static int NowStageID
	{
		get
		{
			// Each stage spans two progress counts: 0 gives Floor(0.5)=0, clamped up to 1; 1 gives
			// 1; 2 gives Floor(1.5)=1; 3 gives 2. The upper clamp keeps the result within the
			// number of entries in the stage master data.
			return Mathf.Clamp((int)Mathf.Floor((gameProgressCount+1) / 2.0f), 1, StageMasterDataManager.stageMasterData.Length);
		}
	}


	/// <summary>
	/// レビューダイアログを表示しないかどうか
	/// </summary>
	public static bool neverShowReviewDialog { get; set;}
	private static int yellCount = 0;
	private static int putYellCount = 0; // シーン遷移時までにゲーム中に使用した声援の数を一時的に保持しておくためのもの
	private static int starPieceCount = 0;
	// Cd売上総額
	private static long cdSalesTotalPrice;
	// 累計販売枚数
	private static long cdSalesTotalCount;
	// 特売モード終了時刻
	private static DateTime speedySalesEndTime;

	/// <summary>
	/// イベント開始日表示を最後にしたときの時間
	/// </summary>
	private static DateTime lastFesDisplayTime;

	/// <summary>
	/// 最後にアプリがバックグラウンドになった時刻
	/// </summary>
	private static DateTime lastOnApplicationPauseTime;

	/// <summary>
	/// 新規取得コレクションリスト
	/// </summary>
	private static List<int>newCollectionList;

	/// <summary>
	/// 曲辞典の新規アイテムがあるかどうか
	/// </summary>
	private static bool isNewDictionary;

	/// <summary>
	/// 最後にログインボーナスを受け取った時間
	/// </summary>
	private static DateTime lastLoginBonusGetTime;

	/// <summary>
	/// These are plain fields, so assigning the volumes or mute flags does not reach
	/// SaveDataManager from this class.
	/// </summary>
	public static float bgmVolume;
	public static float seVolume;
	public static bool isAlertMuteCdSalesComplete;
	public static bool isAlertMuteSpeedySalesMode;
	public static bool isAlertMuteFesEventStart;

	// タイミング調整
	private static int timingAdjustValue;

	// 規約に同意済みかどうか
	private static bool isTermAgree;

	// お知らせ画面の既読フラグ
	private static bool isCheckedNews;
	private static bool isCheckedUpdateAnnounce;
	private static bool isCheckedStoryList;

	// チュートリアル表示フラグ
	private static bool tutorialStageSelect;
	/// <summary>
	/// Each tutorial flag is false until assigned, and its property saves on every assignment, even
	/// when the same value is assigned again.
	/// </summary>
	private static bool tutorialGameStartEasyNormal;
	private static bool tutorialGameStartHard;
	private static bool tutorialTimingAdjust;
	private static bool tutorialFirstResult;
	private static bool tutorialResultToSales;
	private static bool tutorialNotificationGuide;
	private static bool tutorialNextStage;
	private static bool tutorialReleaseLiveSkin;
	private static bool tutorialYellSelect;
	private static bool tutorialFirstPsyllium;
	private static bool tutorialRankersGuidance;
	private static bool tutorialRankersGame;


	/// <summary>
	/// ゲーム進行度.
	/// </summary>
	public static int GameProgressCount
	{
		get { return gameProgressCount; }
		set
		{
			gameProgressCount = value;
			// No clamp is applied here; NowStageID clamps when it reads, so progress outside the
			// stage range still maps to a valid stage.
			SaveDataManager.SaveGameProgressCount(gameProgressCount);
		}
	}

	/// <summary>
	/// 声援の所持数
	/// </summary>
	public static int YellCount
	{
		get { return yellCount; }
		set
		{
			// Clamped before saving, so the saved value and the value in memory match: assigning
			// -5 stores 0, and anything above 999999999 stores 999999999.
			yellCount = Mathf.Clamp(value, 0, 999999999);
			SaveDataManager.SaveYellCount(yellCount);
		}
	}
	/// <summary>
	/// ゲーム中に使用した声援の数
	/// </summary>
	public static int PutYellCount
	{
		get { return putYellCount; }
		set
		{
			// Only the upper bound is enforced and nothing is saved: a negative value is kept as
			// given, and the count exists only in memory.
			if (value > 999999999)
			{
				putYellCount = 999999999;
			}
			else
			{
				putYellCount = value;
			}
		}
	}
	public static int StarPieceCount
	{
		get { return starPieceCount; }
		set
		{
			// Same clamp-then-save pattern as YellCount but with a lower cap, so assigning 1000000
			// stores 999999.
			starPieceCount = Mathf.Clamp(value, 0, 999999);
			SaveDataManager.SaveStarPieceCount(starPieceCount);
		}
	}
	/// <summary>
	/// Cd売上総額プロパティ
	/// </summary>
	public static long CdSalesTotalPrice
	{
		get { return cdSalesTotalPrice; }
		set
		{
			// Stored as given, with no clamp, unlike the yell and star piece counts.
			cdSalesTotalPrice = value;
			SaveDataManager.SaveCdSalesTotalPrice(cdSalesTotalPrice);
		}
	}
	/// <summary>
	/// CDの累計販売枚数プロパティ
	/// </summary>
	public static long CdSalesTotalCount
	{
		get { return cdSalesTotalCount; }
		set
		{
			cdSalesTotalCount = value;
			SaveDataManager.SaveCdSalesTotalCount(cdSalesTotalCount);
		}
	}
	/// <summary>
	/// 特売品終了日をセットする
	/// </summary>
	public static DateTime SpeedySalesEndTime
	{
		get { return speedySalesEndTime; }
		set
		{
			speedySalesEndTime = value;
			// The save layer receives the time as text produced by TimeUtil, the same conversion
			// that each DateTime property here uses.
			SaveDataManager.SaveSpeedySalesEndTime(TimeUtil.ToDateTimeToString(speedySalesEndTime));
		}
	}

	public static bool IsSpeedySalesMode
	{
		// True from now until the end time passes, including the exact end instant; if the end
		// time was never assigned it holds DateTime's default minimum value, so this is false.
		get { return speedySalesEndTime >= TimeUtil.GetDateTimeNowUtc(); }
	}

	/// <summary>
	/// チュートリアルデータのプロパティ.
	/// </summary>
	public static bool[] isTutorialShowed { get; set; }

	/// <summary>
	/// イベント開始日表示を最後にしたときの時間
	/// </summary>
	public static DateTime LastFesDisplayTime
	{
		get { return lastFesDisplayTime; }
		set
		{
			lastFesDisplayTime = value;
			SaveDataManager.SaveLastFesDisplayTime(TimeUtil.ToDateTimeToString(lastFesDisplayTime));
		}
	}

	/// <summary>
	/// 最後にアプリがバックグラウンドになった時刻
	/// </summary>
	public static DateTime LastOnApplicationPauseTime
	{
		get { return lastOnApplicationPauseTime; }
		set
		{
			lastOnApplicationPauseTime = value;
			SaveDataManager.SaveLastOnApplicationPauseTime(TimeUtil.ToDateTimeToString(lastOnApplicationPauseTime));
		}
	}

	/// <summary>
	/// 新規取得コレクションデータのリスト
	/// </summary>
	public static List<int> NewCollectionList
	{
		get { return newCollectionList; }
		set
		{
			newCollectionList = value;
			// Only assigning a list triggers a save; adding to or removing from the current list
			// in place changes memory without calling SaveDataManager, so reassign the list to
			// persist such edits.
			SaveDataManager.SaveNewCollection(newCollectionList);
		}
	}

	/// <summary>
	/// 曲辞典の新規アイテムがあるかどうか
	/// </summary>
	public static bool IsNewDictionary
	{
		get { return isNewDictionary; }
		set
		{
			isNewDictionary = value;
			SaveDataManager.SaveNewDictionary(isNewDictionary);
		}
	}

	/// <summary>
	/// 最後にログインボーナスを受け取った時間
	/// </summary>
	public static DateTime LastLoginBonusGetTime
	{
		get { return lastLoginBonusGetTime; }
		set
		{
			lastLoginBonusGetTime = value;
			SaveDataManager.SaveLastLoginBonusGetTime(TimeUtil.ToDateTimeToString(lastLoginBonusGetTime));
		}
	}


	/// <summary>
	/// タイミング調整.
	/// </summary>
	/// <value>The timing adjust value.</value>
	public static int TimingAdjustValue
	{
		get { return timingAdjustValue; }
		set
		{
			timingAdjustValue = value;
			// Saved as the raw integer; conversion to a time happens only in CalcTimingAdjustTime.
			SaveDataManager.SaveTimingAdjustValue(timingAdjustValue);
		}
	}
	/// <summary>
	/// タイミング調整ゲーム秒数をPlayerPrefsに保存されてる調整値から計算.
	/// </summary>
	public static float CalcTimingAdjustTime()
	{
		// Reads the value held in memory, so a change made through TimingAdjustValue applies from
		// the next call.
		return CasualUtils.CalcTimingAdjustTime(timingAdjustValue);
	}

	/// <summary>
	/// 規約同意済みフラグ.
	/// </summary>
	/// <value>The is term agree.</value>
	public static bool IsTermAgree
	{
		get { return isTermAgree; }
		set
		{
			isTermAgree = value;
			SaveDataManager.SaveTermAgree(isTermAgree);
		}
	}

	/// <summary>
	/// お知らせ、２以降のページを見たかどうか
	/// </summary>
	/// <value><c>true</c> if this instance is checked news; otherwise, <c>false</c>.</value>
	public static bool IsCheckedNews
	{
		get { return isCheckedNews; }
		set
		{
			isCheckedNews = value;
			SaveDataManager.SaveIsCheckedNews(isCheckedNews);
		}
	}

	public static bool IsCheckedUpdateAnnounce
	{
		get { return isCheckedUpdateAnnounce; }
		set
		{
			isCheckedUpdateAnnounce = value;
			SaveDataManager.SaveIsCheckedUpdateAnnounce(isCheckedUpdateAnnounce);
		}
	}

	public static bool IsCheckedStoryList
	{
		get { return isCheckedStoryList; }
		set
		{
			isCheckedStoryList = value;
			SaveDataManager.SaveIsCheckedStoryList(isCheckedStoryList);
		}
	}


	/// <summary>
	/// STAGE SELECT シーンのチュートリアル済みフラグ.
	/// </summary>
	/// <value>チュートリアル済みフラグ.</value>
	public static bool TutorialStageSelect
	{
		get { return tutorialStageSelect; }
		set
		{
			tutorialStageSelect = value;
			SaveDataManager.SaveTutorialStageSelect(tutorialStageSelect);
		}
	}
	/// <summary>
	/// ゲーム画面開始時、イージー、ノーマルのチュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialGameStartEasyNormal
	{
		get { return tutorialGameStartEasyNormal; }
		set
		{
			tutorialGameStartEasyNormal = value;
			SaveDataManager.SaveTutorialGameStartEasyNormal(tutorialGameStartEasyNormal);
		}
	}

	/// <summary>
	/// ゲーム画面開始時、ハードのチュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialGameStartHard
	{
		get { return tutorialGameStartHard; }
		set
		{
			tutorialGameStartHard = value;
			SaveDataManager.SaveTutorialGameStartHard(tutorialGameStartHard);
		}
	}

	/// <summary>
	/// タイミング調整のチュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialTimingAdjust
	{
		get { return tutorialTimingAdjust; }
		set
		{
			tutorialTimingAdjust = value;
			SaveDataManager.SaveTutorialTimingAdjust(tutorialTimingAdjust);
		}
	}

	/// <summary>
	/// 初めて Result 画面カチコミする時のやつ.
	/// </summary>
	/// <value>初めての Result 画面カチコミチュートリアル.</value>
	public static bool TutorialFirstResult
	{
		get { return tutorialFirstResult; }
		set
		{
			tutorialFirstResult = value;
			SaveDataManager.SaveTutorialFirstResult(tutorialFirstResult);
		}
	}

	/// <value>The tutorial result to sales.</value>
	public static bool TutorialResultToSales
	{
		get { return tutorialResultToSales; }
		set
		{
			tutorialResultToSales = value;
			SaveDataManager.SaveTutorialResultToSales(tutorialResultToSales);
		}
	}

	/// <summary>
	/// フェスはじまるよ！チュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialNotificationGuide
	{
		get { return tutorialNotificationGuide; }
		set
		{
			tutorialNotificationGuide = value;
			SaveDataManager.SaveTutorialNotificationGuide(tutorialNotificationGuide);
		}
	}
	/// <summary>
	/// ネクストステージチュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialNextStage
	{
		get { return tutorialNextStage; }
		set
		{
			tutorialNextStage = value;
			SaveDataManager.SaveTutorialNextStage(tutorialNextStage);
		}
	}

	/// <summary>
	/// ライブスキン解放チュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialReleaseLiveSkin
	{
		get { return tutorialReleaseLiveSkin; }
		set
		{
			tutorialReleaseLiveSkin = value;
			SaveDataManager.SaveTutorialReleaseLiveSkin(tutorialReleaseLiveSkin);
		}
	}

	/// <summary>
	/// 声援を選択チュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialYellSelect
	{
		get { return tutorialYellSelect; }
		set
		{
			tutorialYellSelect = value;
			SaveDataManager.SaveTutorialYellSelect(tutorialYellSelect);
		}
	}

	/// <summary>
	/// サイリウムのチュートリアルを表示済むかどうか.
	/// </summary>
	public static bool TutorialFirstPsyllium
	{
		get { return tutorialFirstPsyllium; }
		set
		{
			tutorialFirstPsyllium = value;
			SaveDataManager.SaveTutorialFirstPsyllium(tutorialFirstPsyllium);
		}
	}

	//===============RANKERS START==============

	/// <summary>
	/// 挑戦チュートリアルを表示済むかどうか
	/// </summary>
	public static bool TutorialRankersGuidance
	{
		get { return tutorialRankersGuidance; }
		set
		{
			tutorialRankersGuidance = value;
			SaveDataManager.SaveTutorialRankersGuidance(tutorialRankersGuidance);
		}
	}

	public static bool TutorialRankersGame
	{
		get { return tutorialRankersGame; }
		set
		{
			tutorialRankersGame = value;
			SaveDataManager.SaveTutorialRankersGame(tutorialRankersGame);
		}
	}

	//===============RANKERS END==============


	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Init this instance.
	/// 初期値設定
	/// </summary>
	public static void Init()
	{
		// Resets only the story position and the review flag; counts, times and tutorial flags are
		// left untouched, and nothing is saved.
		NowStoryMajorID = 1;
		NowStoryMinorID = 1;
		NowStoryPageID = 0;
		// The review flag is recomputed on each Init from DebugManager: true in official mode,
		// false otherwise. Its setter does not save, so the value lasts only while the app runs.
		if(SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
		{
			neverShowReviewDialog = true;
		}
		else
		{
			neverShowReviewDialog = false;
		}
	}

	/// <summary>
	/// ユーザーデータは状態が変わる毎に保存しているため、ここではログ出力のみ行う.
	/// </summary>
	public static void SaveAllUserData()
	{
		// Each property setter already saves its own value, so this only writes a log line; it
		// does not write plain fields such as the volumes.
		Debug.Log("[SaveAllUserData]");
	}
}
