/*
 * Persists the player's progress, settings and tutorial flags in Unity PlayerPrefs, one key per
 * value, through the PlayerPrefsX encrypted get/set helpers. Each Save* method writes its key and
 * flushes at once, and each Load* method reads it back, some with a default for a missing key. The
 * versionNo key marks that save data exists. HasSaveData gates Load, InitSave and Save rewrite
 * that key, and ClearSave removes every key listed in SaveKeyConst. Load copies the stored values
 * into the static UserData fields, filling in startup values where a string or list comes back
 * empty or null.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cute;

/// <summary>
/// Static and stateless apart from constants; all persistent state lives in PlayerPrefs, and the
/// in-memory copy lives in UserData.
/// </summary>
public static class SaveDataManager
{
	/** データ保存で使用するキー. */
	public class SaveKeyConst
	{
		/// <summary>
		/// Presence of this key is the whole test in HasSaveData. Save is the only method here that
		/// writes it.
		/// </summary>
		public const string SAVE_KEY_VERSION_NO = "versionNo";
		/// <summary>
		/// These strings are the stored PlayerPrefs key names. Changing a value leaves data already
		/// saved under the old name unread. DeleteAll finds keys by reflecting over this class's
		/// public string fields, so a new key must be declared here to be cleared by ClearSave.
		/// </summary>
		public const string SAVE_KEY_YELL_COUNT = "yellCount";
		public const string SAVE_KEY_PUT_YELL_COUNT = "putYellCount";
		public const string SAVE_KEY_STAR_PIECE_COUNT = "starPieceCount";
		public const string SAVE_KEY_CD_SALES_TOTAL_PRICE = "cdSalesTotalPrice";
		public const string SAVE_KEY_CD_SALES_TOTAL_COUNT = "cdSalesTotalCount";
		public const string SAVE_KEY_GAME_PROGRESS_COUNT = "gameProgressCount";
		public const string SAVE_KEY_COMPLETE_MEMORY_ID_LIST = "completedMemoryIdList";
		public const string SAVE_KEY_RELEASED_INTERVIEW_MEMORY_ID_LIST = "releasedInterviewMemoryIdList";
		public const string SAVE_KEY_RECORD_MUSIC_DATA = "recordMusicData";
		public const string SAVE_KEY_MUSIC_USER_DATA = "musicUserData";
		public const string SAVE_KEY_TIMING_ADJUST_VALUE = "timingAdjustValue";
		public const string SAVE_KEY_CD_SALES_DATA = "cdSalesData";
		public const string SAVE_KEY_RACK_UNLOCK_DATA = "rackUnlockData";
		public const string SAVE_KEY_SPEEDY_SALES_END_TIME = "speedySalesEndTime";
		/// <summary>
		/// The name says ID list, but SaveSkinUserData and LoadSkinUserData store a dictionary of
		/// SerializedSkinUserData under this key.
		/// </summary>
		public const string SAVE_KEY_UNLOCK_SKIN_ID_LIST = "unlockSkinIdList";
		public const string SAVE_KEY_SELECT_STAGE_ID = "selectStageId";
		public const string SAVE_KEY_SELECT_SKIN_ID = "selectSkinId";
		/// <summary>
		/// Holds a list of int IDs, while the next key holds a single flag stored as an int.
		/// </summary>
		public const string SAVE_KEY_NEW_COLLECTION = "newCollection";
		public const string SAVE_KEY_NEW_DICTIONARY = "newDictionary";
		public const string SAVE_KEY_LAST_LOGIN_BONUS_GET_TIME = "lastLoginBonusGetTime";
		public const string SAVE_KEY_ACHIEVE_DATA = "achieveData";
		public const string SAVE_KEY_CONTINUOUS_PLAY_DAYS = "continuousPlayDays";
		public const string SAVE_KEY_PREVIOUS_DAY_PLAY_DATETIME = "previousDayPlayDateTime";
		public const string SAVE_KEY_LAST_FES_DISPLAY_TIME = "lastFesDisplayTime";
		public const string SAVE_KEY_LAST_ON_APPLICATION_PAUSE_TIME = "lastOnApplicationPauseTime";
		public const string SAVE_KEY_BGM_VOLUME = "bgmVolume";
		public const string SAVE_KEY_SE_VOLUME = "seVolume";
		/// <summary>
		/// Each mute flag is stored as the int 1 or 0 through BoolToInt.
		/// </summary>
		public const string SAVE_KEY_ALERT_IS_MUTE_CD_SALES_COMPLETE = "alertIsMuteCdSalesComplete";
		public const string SAVE_KEY_ALERT_IS_MUTE_SPEEDY_SALES_MODE = "alertIsMuteSpeedySalesMode";
		public const string SAVE_KEY_ALERT_IS_MUTE_FES_EVENT_START = "alertIsMuteFesEventStart";
		public const string SAVE_KEY_TERM_AGREE = "termAgree";
		public const string SAVE_KEY_IS_CHECKED_NEWS = "isCheckedNews";
		public const string SAVE_KEY_IS_CHECKED_UPDATE_ANNOUNCE = "isCheckedUpdateAnnounce";
		public const string SAVE_KEY_IS_CHECKED_STORY_LIST = "isCheckedStoryList";
		/// <summary>
		/// Each tutorial key holds a done flag as 1 or 0, read back with a default of false.
		/// </summary>
		public const string SAVE_KEY_TUTORIAL_STAGE_SELECT = "tutorialStageSelect";
		public const string SAVE_KEY_TUTORIAL_GAME_START_EASY_NORMAL = "tutorialGameStartEasyNormal";
		public const string SAVE_KEY_TUTORIAL_GAME_START_HARD = "tutorialGameStartHard";
		public const string SAVE_KEY_TUTORIAL_TIMING_ADJUST = "tutorialTimingAdjust";
		public const string SAVE_KEY_TUTORIAL_FIRST_RESULT = "tutorialFirstResult";
		public const string SAVE_KEY_TUTORIAL_RESULT_TO_SALES = "tutorialResultToSales";
		public const string SAVE_KEY_TUTORIAL_NOTIFICATION_GUIDE = "tutorialNotificationGuide";
		public const string SAVE_KEY_TUTORIAL_NEXT_STAGE = "tutorialNextStage";
		public const string SAVE_KEY_TUTORIAL_RELEASE_LIVE_SKIN = "tutorialReleaseLiveSkin";
		public const string SAVE_KEY_TUTORIAL_YELL_SELECT = "tutorialYellSelect";
		public const string SAVE_KEY_TUTORIAL_FIRST_PSYLLIUM = "tutorialFirstPsyllium";
		public const string SAVE_KEY_TUTORIAL_RANKERS_GUIDANCE = "tutorialRankersGuidance";
		public const string SAVE_KEY_TUTORIAL_RANKERS_GAME = "tutorialRankersGame";
	}

	/** 暗号化鍵. */
	private const string EncriptPassword = "<encryption-password>";

	/** バージョンの初期値. */
	private const string InitVersion = "0";

	/** セーブデータがあるかどうか.
	 * @retval true １回でもセーブ処理をしていればtrueを返す.
	 */
	public static bool HasSaveData()
	{
		// 一回もセーブされていない場合はfalse.
		return PlayerPrefs.HasKey(SaveKeyConst.SAVE_KEY_VERSION_NO);
	}

	/** バージョンが違うかどうか.
	 * @param clientVersionNo クライアントバージョン
	 * @retval true バージョンが違う場合はtrueを返す.
	 */
	public static bool DifferentVersionNo(string clientVersionNo)
	{
		// Plain string comparison, so "1.2" and "1.2.0" count as different versions.
		return clientVersionNo != PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_VERSION_NO, EncriptPassword);
	}

	/** セーブデータ初期化処理.
	 * @param bundleVersion バンドルバージョン
	 */
	public static void InitSave(string bundleVersion)
	{
		// On a first launch the version read falls back to "0", an empty stored version takes the
		// second branch, and any other stored version leaves the three flags as they are.
		Debug.Log("--- init save. ---");

		// The InitVersion default distinguishes a missing key from one that is present but empty.
		string versionNo = PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_VERSION_NO, EncriptPassword, InitVersion);
		// Only UserData fields are set in these branches; this method writes none of their keys.
		if (versionNo == InitVersion)
		{
			// 初回起動時はお知らせ確認状態で起動.
			UserData.IsCheckedNews = true;
			// All three announcement flags are set together so the news, update and story screens
			// behave alike on a first launch.
			UserData.IsCheckedUpdateAnnounce = true;
			UserData.IsCheckedStoryList = true;
		}
		else if (string.IsNullOrEmpty(versionNo))
		{
			// 1.16.1からの更新時はお知らせ未確認状態で起動.
			UserData.IsCheckedNews = false;
			// An empty stored version turns the three flags off, so those screens count as
			// unchecked.
			UserData.IsCheckedUpdateAnnounce = false;
			UserData.IsCheckedStoryList = false;
		}

		// versionNoを削除.
		PlayerPrefs.DeleteKey(SaveKeyConst.SAVE_KEY_VERSION_NO);
	
		// After the delete, Save writes versionNo again with bundleVersion and flushes. From then
		// on HasSaveData is true and DifferentVersionNo(bundleVersion) is false.
		Save(bundleVersion);
	}

	/** セーブデータのクリア処理. */
	public static void ClearSave()
	{
		// Clearing removes versionNo as well, so HasSaveData turns false and a later Load logs a
		// warning and returns without touching UserData.
		Debug.Log("--- clear save. ---");

		// Removes only the keys declared in SaveKeyConst, not every PlayerPrefs entry.
		DeleteAll();
	}

	/** エールゲージ枚数の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveYellCount(int val)
	{
		// Each setter follows the same pattern: an encrypted write, then PlayerPrefs.Save so the
		// value reaches storage at once and is not left only in memory.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_YELL_COUNT, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** エールゲージ枚数の読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadYellCount()
	{
		// No default is passed here, unlike LoadStarPieceCount, so a missing key yields whatever
		// PlayerPrefsX returns by default.
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_YELL_COUNT, EncriptPassword);
	}

	/** 投入時にエールゲージ回復枚数の保存処理.
	 * @param val 保存する値
	 */
	public static void SavePutYellCount(int val)
	{
		// Stored under its own key, apart from the yell count itself.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_PUT_YELL_COUNT, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 投入時にエールゲージ回復枚数の読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadPutYellCount()
	{
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_PUT_YELL_COUNT, EncriptPassword);
	}

	/** 歌の枚数の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveStarPieceCount(int val)
	{
		// Written as a plain int; only the read side uses a sentinel.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_STAR_PIECE_COUNT, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 歌の枚数の読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadStarPieceCount()
	{
		// int.MinValue serves as the "never saved" sentinel. Load turns it into a starting count
		// of 3, so a saved value equal to int.MinValue would be read back as 3 as well.
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_STAR_PIECE_COUNT, EncriptPassword, int.MinValue);
	}

	/** CD売り上げの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveCdSalesTotalPrice(long val)
	{
		// The CD totals use long getters and setters, so they are read and written as 64-bit
		// values, wider than the int counters above.
		PlayerPrefsX.SetEncriptLong(SaveKeyConst.SAVE_KEY_CD_SALES_TOTAL_PRICE, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** CDの売り上げの読込処理.
	 * @retval 読込んだ値
	 */
	public static long LoadCdSalesTotalPrice()
	{
		return PlayerPrefsX.GetEncriptLong(SaveKeyConst.SAVE_KEY_CD_SALES_TOTAL_PRICE, EncriptPassword);
	}

	/** 売り上げたCDの枚数の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveCdSalesTotalCount(long val)
	{
		// Paired with the total price, but stored under a separate key, so one can be written
		// without the other.
		PlayerPrefsX.SetEncriptLong(SaveKeyConst.SAVE_KEY_CD_SALES_TOTAL_COUNT, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 売り上げたCDの枚数の読込処理.
	 * @retval 読込んだ値
	 */
	public static long LoadCdSalesTotalCount()
	{
		return PlayerPrefsX.GetEncriptLong(SaveKeyConst.SAVE_KEY_CD_SALES_TOTAL_COUNT, EncriptPassword);
	}

	/** ゲーム進捗度の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveGameProgressCount(int val)
	{
		// Read into UserData.GameProgressCount by Load.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_GAME_PROGRESS_COUNT, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** ゲーム進捗度の読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadGameProgressCount()
	{
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_GAME_PROGRESS_COUNT, EncriptPassword);
	}

	/** 解禁済みのメモリアルIDリストの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveCompletedMemoryIdList(List<string> val)
	{
		// Collections go through SetEncriptObject, so the whole list is replaced on each save.
		// Adding one ID means saving the full updated list.
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_COMPLETE_MEMORY_ID_LIST, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 解禁済みのメモリアルIDリストの読込処理.
	 * @retval 読込んだ値
	 */
	public static List<string> LoadCompletedMemoryIdList()
	{
		// Load in this class does not call this reader. A caller may get null back when nothing
		// has been stored, as Load's handling of LoadNewCollection shows for the list readers.
		return PlayerPrefsX.GetEncriptObject<List<string>>(SaveKeyConst.SAVE_KEY_COMPLETE_MEMORY_ID_LIST, EncriptPassword);
	}

	/** 解禁済みのインタビューメモリアルIDリストの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveReleasedInterviewMemoryIdList(List<string> val)
	{
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_RELEASED_INTERVIEW_MEMORY_ID_LIST, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 解禁済みのインタビューメモリアルIDリストの読込処理.
	 * @retval 読込んだ値
	 */
	public static List<string> LoadReleasedInterviewMemoryIdList()
	{
		// Kept apart from the completed memory list under its own key.
		return PlayerPrefsX.GetEncriptObject<List<string>>(SaveKeyConst.SAVE_KEY_RELEASED_INTERVIEW_MEMORY_ID_LIST, EncriptPassword);
	}

	/** 歌のデータの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveRecordMusicData(Dictionary<string, SerializedMusicData> val)
	{
		// The dictionary is keyed by string. The whole map is rewritten on each call.
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_RECORD_MUSIC_DATA, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 歌のデータの読込処理.
	 * @retval 読込んだ値
	 */
	public static Dictionary<string, SerializedMusicData> LoadRecordMusicData()
	{
		// Load does not read this key; the caller decides when to load it and how to treat an
		// empty result.
		return PlayerPrefsX.GetEncriptObject<Dictionary<string, SerializedMusicData>>(SaveKeyConst.SAVE_KEY_RECORD_MUSIC_DATA, EncriptPassword);
	}

	/** 歌のユーザーデータの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveMusicUserData(Dictionary<string, SerializedMusicUserData> val)
	{
		// Uses the same string-keyed shape as the record map, but under a separate key.
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_MUSIC_USER_DATA, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 歌のユーザーデータの読込処理.
	 * @retval 読込んだ値
	 */
	public static Dictionary<string, SerializedMusicUserData> LoadMusicUserData()
	{
		// Load does not call this reader either.
		return PlayerPrefsX.GetEncriptObject<Dictionary<string, SerializedMusicUserData>>(SaveKeyConst.SAVE_KEY_MUSIC_USER_DATA, EncriptPassword);
	}

	/** 調整値の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveTimingAdjustValue(int val)
	{
		// Stores the internal timing value, not the value shown on screen.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TIMING_ADJUST_VALUE, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 調整値の読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadTimingAdjustValue()
	{
		// The default is the internal value that corresponds to the on-screen value 0, converted
		// through CasualUtils, so a new player starts at the neutral adjustment.
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TIMING_ADJUST_VALUE, EncriptPassword, CasualUtils.ViewValueToTimingAdjustValue(0));
	}

	/** CDデータの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveCdSalesData(Dictionary<int, SerializedCdSalesData> val)
	{
		// Keyed by int. The whole dictionary is written in one call.
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_CD_SALES_DATA, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** CDデータの読込処理.
	 * @retval 読込んだ値
	 */
	public static Dictionary<int, SerializedCdSalesData> LoadCdSalesData()
	{
		return PlayerPrefsX.GetEncriptObject<Dictionary<int, SerializedCdSalesData>>(SaveKeyConst.SAVE_KEY_CD_SALES_DATA, EncriptPassword);
	}

	/** レーンの解放状態の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveRackUnlockData(Dictionary<int, bool> val)
	{
		// Maps an int ID to an unlocked flag. The map is stored as one object, not one key per
		// entry.
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_RACK_UNLOCK_DATA, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** レーンの解放状態の読込処理.
	 * @retval 読込んだ値
	 */
	public static Dictionary<int, bool> LoadRackUnlockData()
	{
		// Load does not call this reader.
		return PlayerPrefsX.GetEncriptObject<Dictionary<int, bool>>(SaveKeyConst.SAVE_KEY_RACK_UNLOCK_DATA, EncriptPassword);
	}

	/** 倍速モード終了時間の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveSpeedySalesEndTime(string val)
	{
		// Times are stored as strings, and Load parses them with TimeUtil.ToStringToDateTime. The
		// string format must therefore be one that parser accepts.
		PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_SPEEDY_SALES_END_TIME, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 倍速モード終了時間の読込処理.
	 * @retval 読込んだ値
	 */
	public static string LoadSpeedySalesEndTime()
	{
		// No default is passed; Load treats a null or empty result as "never set".
		return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_SPEEDY_SALES_END_TIME, EncriptPassword);
	}

	/** 解放済みスキンIDリストの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveSkinUserData(Dictionary<int, SerializedSkinUserData> val)
	{
		// Writes under the unlockSkinIdList key even though the value is a dictionary of
		// SerializedSkinUserData.
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_UNLOCK_SKIN_ID_LIST, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 解放済みスキンIDリストの読込処理.
	 * @retval 読込んだ値
	 */
	public static Dictionary<int, SerializedSkinUserData> LoadSkinUserData()
	{
		return PlayerPrefsX.GetEncriptObject<Dictionary<int, SerializedSkinUserData>>(SaveKeyConst.SAVE_KEY_UNLOCK_SKIN_ID_LIST, EncriptPassword);
	}

	/** 選択済みステージ番号の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveSelectStageId(int val)
	{
		// Read back by Load into UserData.selectStageId.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_SELECT_STAGE_ID, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 選択済みステージ番号の読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadSelectStageId()
	{
		// A missing key yields ID 1, so the first stage is selected on a fresh save.
		// LoadSelectSkinId uses the same default of 1 for the skin.
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_SELECT_STAGE_ID, EncriptPassword, 1);
	}

	/** 選択スキンIDの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveSelectSkinId(int val)
	{
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_SELECT_SKIN_ID, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 選択スキンIDの読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadSelectSkinId()
	{
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_SELECT_SKIN_ID, EncriptPassword, 1);
	}

	/** ニューアイテム状態のCDIDリストの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveNewCollection(List<int> val)
	{
		// List of int CD IDs; Load swaps a null result for an empty list.
		PlayerPrefsX.SetEncriptObject(SaveKeyConst.SAVE_KEY_NEW_COLLECTION, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** ニューアイテム状態のCDIDリストの読込処理.
	 * @retval 読込んだ値
	 */
	public static List<int> LoadNewCollection()
	{
		return PlayerPrefsX.GetEncriptObject<List<int>>(SaveKeyConst.SAVE_KEY_NEW_COLLECTION, EncriptPassword);
	}

	/** ニューアイテムが状態の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveNewDictionary(bool val)
	{
		// The flag is stored as the int 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_NEW_DICTIONARY, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** ニューアイテム状態の読込処理.
	 * @retval 読込んだ値
	 */
	public static bool LoadNewDictionary()
	{
		// No default is passed. IntToBool makes the result true only when the stored int is
		// exactly 1.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_NEW_DICTIONARY, EncriptPassword));
	}

	/** ログインボーナス受取時間の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveLastLoginBonusGetTime(string val)
	{
		// Read back and parsed in Load; an empty value there means no bonus has been received yet.
		PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_LOGIN_BONUS_GET_TIME, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** ログインボーナス受取時間の読込処理.
	 * @retval 読込んだ値
	 */
	public static string LoadLastLoginBonusGetTime()
	{
		return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_LOGIN_BONUS_GET_TIME, EncriptPassword);
	}

	/** 実績データの保存処理.
	 * @param val 保存する値
	 */
	public static void SaveAchieveData(string val)
	{
		// The achievement data is stored as one opaque string; this class does not parse it.
		PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_ACHIEVE_DATA, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 実績データの読込処理.
	 * @retval 読込んだ値
	 */
	public static string LoadAchieveData()
	{
		return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_ACHIEVE_DATA, EncriptPassword);
	}

	/** 連続プレイ日数の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveContinuousPlayDays(int val)
	{
		// Read into UserData by neither this method nor Load; only the setter and getter touch the
		// key.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_CONTINUOUS_PLAY_DAYS, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 連続プレイ日数の読込処理.
	 * @retval 読込んだ値
	 */
	public static int LoadContinuousPlayDays()
	{
		return PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_CONTINUOUS_PLAY_DAYS, EncriptPassword);
	}

	/** プレイ日時の保存処理.
	 * @param val 保存する値
	 */
	public static void SavePreviousDayPlayDateTime(string val)
	{
		// Stored as a string like the other times, but Load does not read this key.
		PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_PREVIOUS_DAY_PLAY_DATETIME, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** プレイ日時の読込処理.
	 * @retval 読込んだ値
	 */
	public static string LoadPreviousDayPlayDateTime()
	{
		return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_PREVIOUS_DAY_PLAY_DATETIME, EncriptPassword);
	}

	/** フェス表示時間の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveLastFesDisplayTime(string val)
	{
		// Load parses this and falls back to the current local time when it is empty.
		PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_FES_DISPLAY_TIME, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** フェス表示時間の読込処理.
	 * @retval 読込んだ値
	 */
	public static string LoadLastFesDisplayTime()
	{
		return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_FES_DISPLAY_TIME, EncriptPassword);
	}

	/** アプリケーションポーズ時間の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveLastOnApplicationPauseTime(string val)
	{
		// Load parses this and falls back to the current local time when it is empty.
		PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_LAST_ON_APPLICATION_PAUSE_TIME, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** アプリケーションポーズ時間の読込処理.
	 * @retval 読込んだ値
	 */
	public static string LoadLastOnApplicationPauseTime()
	{
		return PlayerPrefsX.GetEncriptString(SaveKeyConst.SAVE_KEY_LAST_ON_APPLICATION_PAUSE_TIME, EncriptPassword);
	}

	/** 音量の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveBgmVolume(float val)
	{
		// Stored as a float. Both volume readers default to 0.7 when the key is missing.
		PlayerPrefsX.SetEncriptFloat(SaveKeyConst.SAVE_KEY_BGM_VOLUME, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 音量の読込処理.
	 * @retval 読込んだ値
	 */
	public static float LoadBgmVolume()
	{
		return PlayerPrefsX.GetEncriptFloat(SaveKeyConst.SAVE_KEY_BGM_VOLUME, EncriptPassword, 0.7f);
	}

	/** SEの音量の保存処理.
	 * @param val 保存する値
	 */
	public static void SaveSeVolume(float val)
	{
		// Separate key from the BGM volume, so the two volumes are independent.
		PlayerPrefsX.SetEncriptFloat(SaveKeyConst.SAVE_KEY_SE_VOLUME, val, EncriptPassword);
		PlayerPrefs.Save();
	}

	/** SEの音量の読込処理.
	 * @retval 読込んだ値
	 */
	public static float LoadSeVolume()
	{
		return PlayerPrefsX.GetEncriptFloat(SaveKeyConst.SAVE_KEY_SE_VOLUME, EncriptPassword, 0.7f);
	}

	/** CDの売り上げが終了した時のアラート表示が不必要かどうかを保存する.
	 * @param val 保存する値
	 */
	public static void SaveAlertIsMuteCdSalesComplete(bool val)
	{
		// Defaults on a missing key differ across the three mute readers: CD sales complete and
		// fes event start read back BoolToInt(true), which is 1 and so true; speedy sales mode
		// reads back BoolToInt(false), which is 0 and so false.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_ALERT_IS_MUTE_CD_SALES_COMPLETE, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** CDの売り上げが終了した時のアラート表示が不必要かどうかを読み込む.
	 * @retval 読込んだ値
	 */
	public static bool LoadAlertIsMuteCdSalesComplete()
	{
		// 値が取得できない時は、アラート表示を有効としたいので、デフォルトはtrue.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_ALERT_IS_MUTE_CD_SALES_COMPLETE, EncriptPassword, BoolToInt(true)));
	}

	/** 倍速モードになるときのアラート表示が不必要かどうかを保存する.
	 * @param val 保存する値
	 */
	public static void SaveAlertIsMuteSpeedySalesMode(bool val)
	{
		// Written as 1 or 0 like the other mute flags.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_ALERT_IS_MUTE_SPEEDY_SALES_MODE, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 倍速モードになるときのアラート表示が不必要かどうかを読み込む.
	 * @retval 読込んだ値
	 */
	public static bool LoadAlertIsMuteSpeedySalesMode()
	{
		// 値が取得できない時は、アラート表示を有効としたいので、デフォルトはfalse.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_ALERT_IS_MUTE_SPEEDY_SALES_MODE, EncriptPassword, BoolToInt(false)));
	}

	/** フェス開催のアラート表示が不必要かどうかを保存する.
	 * @param val 保存する値
	 */
	public static void SaveAlertIsMuteFesEventStart(bool val)
	{
		// Written as 1 or 0 like the other mute flags.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_ALERT_IS_MUTE_FES_EVENT_START, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** フェス開催のアラート表示が不必要かどうかを読み込む.
	 * @retval 読込んだ値
	 */
	public static bool LoadAlertIsMuteFesEventStart()
	{
		// 値が取得できない時は、アラート表示を有効としたいので、デフォルトはtrue.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_ALERT_IS_MUTE_FES_EVENT_START, EncriptPassword, BoolToInt(true)));
	}

	/** 利用規約同意済かの保存する.
	 * @param val 保存する値
	 */
	public static void SaveTermAgree(bool val)
	{
		// Read back with a default of false, so a player with no stored value counts as not having
		// agreed.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TERM_AGREE, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** 利用規約で確認済みかを読み込む.
	 * @retval 読込んだ値
	 */
	public static bool LoadTermAgree()
	{
		// Any stored int other than 1 also reads as not agreed.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TERM_AGREE, EncriptPassword, BoolToInt(false)));
	}

	/** お知らせ画面を確認済みかの保存する.
	 * @param val 保存する値
	 */
	public static void SaveIsCheckedNews(bool val)
	{
		// Written here. InitSave sets UserData.IsCheckedNews only in memory.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_CHECKED_NEWS, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** お知らせ画面で確認済みかを読み込む.
	 * @retval 読込んだ値
	 */
	public static bool LoadIsCheckedNews()
	{
		// Default false. When Load runs, it overwrites UserData.IsCheckedNews with this stored
		// value.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_CHECKED_NEWS, EncriptPassword, BoolToInt(false)));
	}

	/** アップデートのお知らせ画面を確認済みかを保存する.
	 * @param val 保存する値
	 */
	public static void SaveIsCheckedUpdateAnnounce(bool val)
	{
		// Written here; same pattern as the news flag.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_CHECKED_UPDATE_ANNOUNCE, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** アップデートのお知らせ画面で確認済みかを読み込む.
	 * @retval 読込んだ値
	 */
	public static bool LoadIsCheckedUpdateAnnounce()
	{
		// Default false, read into UserData by Load.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_CHECKED_UPDATE_ANNOUNCE, EncriptPassword, BoolToInt(false)));
	}

	/** ストーリー一覧リストを確認済みかの保存する.
	 * @param val 保存する値
	 */
	public static void SaveIsCheckedStoryList(bool val)
	{
		// Written here; same pattern as the news flag.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_IS_CHECKED_STORY_LIST, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}

	/** ストーリー一覧リストで確認済みかを読み込む.
	 * @retval 読込んだ値
	 */
	public static bool LoadIsCheckedStoryList()
	{
		// Default false, read into UserData by Load.
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_IS_CHECKED_STORY_LIST, EncriptPassword, BoolToInt(false)));
	}

	/** ステージ選択.
	 * @param val 保存する値
	 */
	public static void SaveTutorialStageSelect(bool val)
	{
		// Each tutorial flag has a setter and a reader pair. Storing true marks that step as done.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_STAGE_SELECT, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// A missing key reads as false, so the tutorial step counts as not yet done.
	/// </summary>
	public static bool LoadTutorialStageSelect()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_STAGE_SELECT, EncriptPassword, BoolToInt(false)));
	}
	
	/** 試聴開始/ゲーム開始(イージー、ノーマル).
	 * @param val 保存する値
	 */
	public static void SaveTutorialGameStartEasyNormal(bool val)
	{
		// Separate flags for easy/normal and hard let each difficulty show its own first-start
		// guide.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_GAME_START_EASY_NORMAL, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialGameStartEasyNormal()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_GAME_START_EASY_NORMAL, EncriptPassword, BoolToInt(false)));
	}

	/** 試聴開始/ゲーム開始(ハード).
	 * @param val 保存する値
	 */
	public static void SaveTutorialGameStartHard(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_GAME_START_HARD, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialGameStartHard()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_GAME_START_HARD, EncriptPassword, BoolToInt(false)));
	}

	/** 歌の調整値.
	 * @param val 保存する値
	 */
	public static void SaveTutorialTimingAdjust(bool val)
	{
		// The flag records that the timing adjustment tutorial step is done; it is not the
		// adjustment value itself.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_TIMING_ADJUST, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialTimingAdjust()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_TIMING_ADJUST, EncriptPassword, BoolToInt(false)));
	}

	/** 初回リザルト画面　一回だけ */
	public static void SaveTutorialFirstResult(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_FIRST_RESULT, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialFirstResult()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_FIRST_RESULT, EncriptPassword, BoolToInt(false)));
	}
	
	/** リザルト→発売画面 */
	public static void SaveTutorialResultToSales(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RESULT_TO_SALES, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialResultToSales()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RESULT_TO_SALES, EncriptPassword, BoolToInt(false)));
	}

	
	/** ノーティフィケーション確認案内.
	 * @param val 保存する値
	 */
	public static void SaveTutorialNotificationGuide(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_NOTIFICATION_GUIDE, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialNotificationGuide()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_NOTIFICATION_GUIDE, EncriptPassword, BoolToInt(false)));
	}


	/** 次のステージ案内.
	 * @param val 保存する値
	 */
	public static void SaveTutorialNextStage(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_NEXT_STAGE, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialNextStage()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_NEXT_STAGE, EncriptPassword, BoolToInt(false)));
	}


	/** ライブスキン解放案内.
	 * @param val 保存する値
	 */
	public static void SaveTutorialReleaseLiveSkin(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RELEASE_LIVE_SKIN, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialReleaseLiveSkin()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RELEASE_LIVE_SKIN, EncriptPassword, BoolToInt(false)));
	}


	/** エール枚数の選択.
	 * @param val 保存する値
	 */
	public static void SaveTutorialYellSelect(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_YELL_SELECT, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialYellSelect()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_YELL_SELECT, EncriptPassword, BoolToInt(false)));
	}

	/** 初回サイリウム.
	 * @param val 保存する値
	 */
	public static void SaveTutorialFirstPsyllium(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_FIRST_PSYLLIUM, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialFirstPsyllium()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_FIRST_PSYLLIUM, EncriptPassword, BoolToInt(false)));
	}

	
	/** ランカーイベント案内.
	 * @param val 保存する値
	 */
	public static void SaveTutorialRankersGuidance(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RANKERS_GUIDANCE, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialRankersGuidance()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RANKERS_GUIDANCE, EncriptPassword, BoolToInt(false)));
	}

	
	/** ランカーイベントゲーム画面.
	 * @param val 保存する値
	 */
	public static void SaveTutorialRankersGame(bool val)
	{
		// Written as 1 or 0.
		PlayerPrefsX.SetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RANKERS_GAME, BoolToInt(val), EncriptPassword);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Default false.
	/// </summary>
	public static bool LoadTutorialRankersGame()
	{
		return IntToBool(PlayerPrefsX.GetEncriptInt(SaveKeyConst.SAVE_KEY_TUTORIAL_RANKERS_GAME, EncriptPassword, BoolToInt(false)));
	}

	/** データの保存処理
	 * @param bundleVersion バンドルバージョン
	 */
	public static void Save(string bundleVersion)
	{
		// Writes only the version marker. Every other value is persisted by its own Save* method
		// when it changes.
		Debug.Log("--- save start. ---");

		// Gathers "key=[value]" pairs so the whole save is logged as a single line.
		StringBuilder sb = new StringBuilder();

		// バージョン情報.
		PlayerPrefsX.SetEncriptString(SaveKeyConst.SAVE_KEY_VERSION_NO, bundleVersion, EncriptPassword);
		// With bundleVersion "1.2.0", the log reads versionNo=[1.2.0].
		AppendSaveLog(sb, SaveKeyConst.SAVE_KEY_VERSION_NO, bundleVersion);

		// Flushes the version write to storage before the log lines are printed.
		PlayerPrefs.Save();

		// Prints the key=value pairs collected by AppendSaveLog for this save.
		Debug.Log(sb.ToString());

		Debug.Log("--- save end. ---");
	}

	/** データの読込処理. */
	public static void Load()
	{
		// Copies stored values into UserData. It does not read the memory, music, CD sales, rack
		// or skin entries; those have their own readers.
		Debug.Log("--- load start. ---");

		// セーブデータがない場合は抜ける.
		if (!HasSaveData())
		{
			// Without the versionNo key, UserData keeps whatever values it already had.
			Debug.LogWarning("no save data.");
			return;
		}

		// Both yell counts come from readers that pass no default.
		UserData.YellCount = LoadYellCount();
		UserData.PutYellCount = LoadPutYellCount();
		// Kept in a local variable so the sentinel can be checked before it reaches UserData.
		int possessionCount = LoadStarPieceCount();
		// If nothing was ever saved, LoadStarPieceCount returns int.MinValue, so StarPieceCount
		// starts at 3. A stored 5 passes through unchanged.
		if (possessionCount == int.MinValue)
		{
			// MIN値が入っている場合は、まだデータが存在していないので3をセット.
			UserData.StarPieceCount = 3;
		}
		else
		{
			// Any non-sentinel value, including 0, is taken as stored.
			UserData.StarPieceCount = possessionCount;
		}
		// The two CD totals and the progress count load straight from their readers.
		UserData.CdSalesTotalPrice = LoadCdSalesTotalPrice();
		UserData.CdSalesTotalCount = LoadCdSalesTotalCount();
		UserData.GameProgressCount = LoadGameProgressCount();

		// Null or empty means the end time was never saved.
		string strSpeedySalesEndTime = LoadSpeedySalesEndTime();
		// Setting the end time to the current UTC time means any later check already sees it as
		// reached.
		if (string.IsNullOrEmpty(strSpeedySalesEndTime))
		{
			// 初回起動時は倍速モードを解放しておくので、無効な時間を設定.
			UserData.SpeedySalesEndTime = TimeUtil.GetDateTimeNowUtc();
		}
		else
		{
			// Stored strings must match the format TimeUtil.ToStringToDateTime parses.
			UserData.SpeedySalesEndTime = TimeUtil.ToStringToDateTime(strSpeedySalesEndTime);
		}

		// Both IDs default to 1 when missing.
		UserData.selectStageId = LoadSelectStageId();
		UserData.selectSkinId = LoadSelectSkinId();

		string lastFesDisplayTime = LoadLastFesDisplayTime();
		// Unlike the speedy sales end time, this fallback uses TimeUtil.GetDateTimeNow rather than
		// the UTC variant.
		if (string.IsNullOrEmpty(lastFesDisplayTime))
		{
			// A missing value is treated as if the fes display happened just now.
			UserData.LastFesDisplayTime = TimeUtil.GetDateTimeNow();
		}
		else
		{
			// Parsed with the same helper as the other stored times.
			UserData.LastFesDisplayTime = TimeUtil.ToStringToDateTime(lastFesDisplayTime);
		}

		// Follows the same read-then-fallback pattern as the fes display time.
		string lastOnApplicationPauseTime = LoadLastOnApplicationPauseTime();
		if (string.IsNullOrEmpty(lastOnApplicationPauseTime))
		{
			// Missing value falls back to the current local time.
			UserData.LastOnApplicationPauseTime = TimeUtil.GetDateTimeNow();
		}
		else
		{
			// Parsed with the same helper.
			UserData.LastOnApplicationPauseTime = TimeUtil.ToStringToDateTime(lastOnApplicationPauseTime);
		}
		
		List<int> newCollectionList = LoadNewCollection();
		// A null list is replaced with an empty one, so UserData.NewCollectionList is never set to
		// null here.
		if (newCollectionList == null)
		{
			newCollectionList = new List<int>();
		}
		// The loaded or freshly created list is stored on UserData.
		UserData.NewCollectionList = newCollectionList;
		// True only if the stored int is exactly 1.
		UserData.IsNewDictionary = LoadNewDictionary();

		string lastLoginBonusGetTime = LoadLastLoginBonusGetTime();
		// Null or empty means no bonus has been recorded yet.
		if (string.IsNullOrEmpty(lastLoginBonusGetTime))
		{
			// default(DateTime) is the smallest DateTime value, so any real bonus time compares
			// later than it.
			UserData.LastLoginBonusGetTime = new DateTime();
		}
		else
		{
			// Parsed with the same helper as the other stored times.
			UserData.LastLoginBonusGetTime = TimeUtil.ToStringToDateTime(lastLoginBonusGetTime);
		}

		// The volumes default to 0.7, and the mute flags use the mixed defaults of their readers.
		UserData.bgmVolume = LoadBgmVolume();
		UserData.seVolume = LoadSeVolume();
		UserData.isAlertMuteCdSalesComplete = LoadAlertIsMuteCdSalesComplete();
		UserData.isAlertMuteSpeedySalesMode = LoadAlertIsMuteSpeedySalesMode();
		UserData.isAlertMuteFesEventStart = LoadAlertIsMuteFesEventStart();
		// Missing timing value gives the internal equivalent of on-screen 0.
		UserData.TimingAdjustValue = LoadTimingAdjustValue();
		UserData.IsTermAgree = LoadTermAgree();
		// These reads replace the in-memory flags that InitSave may have set just before, with
		// whatever is stored, or false when nothing is.
		UserData.IsCheckedNews = LoadIsCheckedNews();
		UserData.IsCheckedUpdateAnnounce = LoadIsCheckedUpdateAnnounce();
		UserData.IsCheckedStoryList = LoadIsCheckedStoryList();

		// Every tutorial flag reads false when missing, so a fresh save shows every tutorial step.
		UserData.TutorialStageSelect = LoadTutorialStageSelect();
		UserData.TutorialGameStartEasyNormal = LoadTutorialGameStartEasyNormal();
		UserData.TutorialGameStartHard = LoadTutorialGameStartHard();
		UserData.TutorialTimingAdjust = LoadTutorialTimingAdjust();
		UserData.TutorialFirstResult = LoadTutorialFirstResult();
		UserData.TutorialResultToSales = LoadTutorialResultToSales();
		UserData.TutorialNotificationGuide = LoadTutorialNotificationGuide();
		UserData.TutorialNextStage = LoadTutorialNextStage();
		UserData.TutorialReleaseLiveSkin = LoadTutorialReleaseLiveSkin();
		UserData.TutorialYellSelect = LoadTutorialYellSelect();
		UserData.TutorialFirstPsyllium = LoadTutorialFirstPsyllium();
		UserData.TutorialRankersGuidance = LoadTutorialRankersGuidance();
		UserData.TutorialRankersGame = LoadTutorialRankersGame();

		// Reached only when save data exists.
		Debug.Log("--- load end. ---");
	}

	/** PlayerPrefsの情報を全て削除. */
	private static void DeleteAll()
	{
		// An instance is created only to call GetType and pass to GetValue. The consts are static,
		// so GetValue ignores the instance.
		SaveKeyConst objSaveKeyConst = new SaveKeyConst();
		// GetFields with no arguments returns public instance and static fields, and const fields
		// count as public static fields, so every key constant is listed.
		var objList = objSaveKeyConst.GetType().GetFields();
		foreach (var obj in objList)
		{
			// Skips any field whose type is not string.
			if (obj.FieldType != typeof(string))
			{
				continue;
			}

			// Reads the key string the const holds.
			string deleteKey = obj.GetValue(objSaveKeyConst) as string;
			// Logs each field name next to the key it removes.
			Debug.Log(obj.Name + " : " + deleteKey);
			// A null or empty key is skipped rather than passed to DeleteKey.
			if (string.IsNullOrEmpty(deleteKey))
			{
				continue;
			}

			// Deleting a key that was never saved does nothing, so every key can be deleted
			// without checking first.
			PlayerPrefs.DeleteKey(deleteKey);
		}
		
		// One flush after all deletions.
		PlayerPrefs.Save();
	}

	/** Saveログの作成.
	 * @param key Saveキー
	 * @param val セーブ値
	 */
	private static void AppendSaveLog(StringBuilder sb, string key, string val)
	{
		// The separator goes only before the second and later pairs. Appending (a,1) then (b,2)
		// gives a=[1], b=[2].
		if (sb.Length > 0)
		{
			sb.Append(", ");
		}
		
		sb.Append(key);
		sb.Append("=[");
		sb.Append(val);
		sb.Append("]");
	}

	/** BoolをIntに変換する.
	 * @param param 変換対象のBool
	 * @retval 変換したInt.
	 */
	private static int BoolToInt(bool param)
	{
		// true becomes 1 and false becomes 0.
		return ((param == true) ? (1) : (0));
	}

	/** IntをBoolに変換する.
	 * @param param 変換対象のInt
	 * @retval 変換したBool.
	 */
	private static bool IntToBool(int param)
	{
		// Only 1 maps to true; 0, 2 or -1 all map to false.
		return ((param == 1) ? (true) : (false));
	}

	/** 文字列のBase64エンコード. */
	private static string UnicodeBase64Encoding(string str)
	{
		// Null and empty input both return an empty string instead of reaching the encoder.
		if (string.IsNullOrEmpty(str))
		{
			return string.Empty;
		}

		// Encoding.Unicode is UTF-16 little endian, so "ab" becomes the bytes 61 00 62 00 and then
		// "YQBiAA==".
		return Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(str));
	}

	/** 文字列のBase64デコード. */
	private static string UnicodeBase64Decoding(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return string.Empty;
		}

		// Reverses the encoder, so the input must be UTF-16 bytes in Base64. Other Base64 text
		// decodes to different characters, and non-Base64 text makes FromBase64String throw.
		return System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(str));
	}

	/// <summary>
	/// JSONでオブジェクトを保存.
	/// </summary>
	private static void SetObject<T>(string key, T obj)
	{
		// JSONに変換
		string json = JsonUtility.ToJson(obj);
		// UTF8-オブジェクト保存
		PlayerPrefsX.SetEncriptString(key, json, EncriptPassword);
	}

	/// <summary>
	/// Preferenceからオブジェクトを取得.
	/// </summary>
	private static T GetObject<T>(string key)
	{
		// ゲーム内で保存したファイルを参照する場合は暗号化しない
		string stringValue = PlayerPrefs.GetString(key);
		// The string is read with plain PlayerPrefs.GetString, without the password, and is parsed
		// directly as JSON by JsonUtility.
		T obj = JsonUtility.FromJson<T>(stringValue);
		return obj;
	}
}
