/*
 * Builds the result screen shown after a song. Start calls Init, which resets the display,
 * computes score and rank, stores the rank in CommonData and prepares the list of earned CD sales
 * data. Start then runs the ViewResult coroutine, which slides the panels in, counts the numbers
 * up, reveals the rank and either opens the CD popup or saves at once.
 * SaveGetCdSalesDataListAndMusicUserData commits the earned CDs, the song's best data and
 * achievements. Other popups call it and the accessors below through the singleton instance.
 * Score, rank and the CD list live in fields set during Init, so every later call depends on Init
 * having run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Casual.Advertisements;
using Dortefen.Sound;
using Dortefen.PageFlow;
using Dortefen.Analytics;

/// <summary>
/// リザルトゲーム部分
/// </summary>
public class MainGameResultContensView : SingletonBehaviour<MainGameResultContensView>
{
	/// <summary>
	/// CDの決定ランクと表示ランクを保持
	/// </summary>
	public GameObject[] rankObjs = new GameObject[] { };

	/// <summary>
	/// テキスト演出時間
	/// </summary>
	private const float textCountTime = 0.9f;

	/// <summary>
	/// Titleテキスト
	/// </summary>
	public Text titleText = null;

	/// <summary>
	/// Goodテキスト
	/// </summary>
	public Text goodText = null;
	/// <summary>
	/// Missテキスト
	/// </summary>
	public Text missText = null;
	/// <summary>
	/// Starテキスト
	/// </summary>
	public Text starText = null;
	/// <summary>
	/// 最大コンボ数テキスト
	/// </summary>
	public Text maxComboText = null;
	/// <summary>
	/// Scoreテキスト
	/// </summary>
	public Text scoreText = null;

	/// <summary>
	/// ニューレコードObj
	/// </summary>
	public GameObject newRecordObj = null;

	/// <summary>
	/// ハードレベルObj
	/// 表示インデックスを使用して
	/// </summary>
	public GameObject[] difficultObjs = null;

	/// <summary>
	/// 文字がスライドしてくるObj
	/// </summary>
	public GameObject[] slideInObjs = null;

	/// <summary>
	/// ボタンの親オブジェクト
	/// </summary>
	public GameObject buttonBaseObj = null;

	/// <summary>
	/// シェアボタンの親オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject shareButtonsObj = null;

	/// <summary>
	/// チュートリアル販売Obj
	/// </summary>
	public GameObject tutorialSalesObj = null;


	/// <summary>
	/// ノート数の最大値
	/// </summary>
	private int noteMaxCount;

	/// <summary>
	/// 星の最大値
	/// </summary>
	private int starMaxCount;

	/// <summary>
	/// スコアの最大値
	/// </summary>
	private int maxScore;

	/// <summary>
	/// 今回のスコア
	/// </summary>
	private int score;

	/// <summary>
	/// ランク
	/// </summary>
	private ScoreUtils.ScoreRank rank;

	/// <summary>
	/// 最高スコアであるか
	/// </summary>
	private bool isNewRecord;

	/// <summary>
	/// フルコンボ達成か
	/// </summary>
	private bool isFullCombo;

	/// <summary>
	/// 入手したCD販売データ
	/// </summary>
	private List<SerializedCdSalesData> getCdSalesDataList = null;


	void Start()
	{
		// Init must come before ViewResult, which reads the score, rank and isNewRecord that Init
		// sets.
		Init();

		StartCoroutine(ViewResult());

		// 広告停止と表示
		AdManager.Instance.DisableAd(AdManager.AdType.Footer);
		// Swaps the footer ad for the rectangle ad on this screen.
		AdManager.Instance.EnableAd(AdManager.AdType.Rectangle);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// Counters start at 0 and are counted up later in ViewResult.
		goodText.text = "0";
		missText.text = "0";
		starText.text = "0";
		maxComboText.text = "0";
		scoreText.text = "0";
		newRecordObj.SetActive(false);

		foreach (GameObject go in difficultObjs)
		{
			go.SetActive(false);
		}

		foreach (GameObject go in rankObjs)
		{
			go.SetActive(false);
		}

		foreach (GameObject go in slideInObjs)
		{
			go.SetActive(false);
		}

		// The buttons stay hidden until the end of ViewResult.
		buttonBaseObj.SetActive(false);
		{
			// 曲マスタデータ取得
			MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData(SingletonData<CommonData>.Instance.selectMusicId);

			// タイトルに曲名の表示
			titleText.text = musicMasterData.musicTitle;
			{
				ViewDifficult();
				// CalcScore must run before the next lines, which read the rank it sets.
				CalcScore();
				// Stored in CommonData because SaveGetCdSalesDataListAndMusicUserData reads the
				// rank from there, not from the field.
				SingletonData<CommonData>.Instance.musicScoreRank = rank;

				isFullCombo = SingletonBehaviour<PlayScoreDataManager>.Instance.IsFullCombo();

				// The list is built now but only saved later, by
				// SaveGetCdSalesDataListAndMusicUserData.
				getCdSalesDataList = CdSalesDataManager.CreateCdSalesDataList(
						SingletonData<CommonData>.Instance.selectMusicId,
						isFullCombo,
						rank,
						SingletonData<CommonData>.Instance.selectMusicSubNo,
						SingletonData<CommonData>.Instance.isFesEvent,
						SingletonBehaviour<PlayScoreDataManager>.Instance.scoreCount,
						SingletonBehaviour<PlayScoreDataManager>.Instance.starCount,
						PlayMusicDataManager.GetMusicNoteDataCount(),
						PlayMusicDataManager.GetMusicStarAndChargeDataCount(),
						SingletonBehaviour<PlayScoreDataManager>.Instance.maxComboCount
						);

				// BGM再生
				SoundManager.Instance.PlayBGM("bgm_result", true, 0f);

				// GoogleAnalytics リザルト画面表示
				string uaStr = string.Format("Result_{0}_{1}_{2}", SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo, ScoreUtils.ToRankString(rank));
				// The screen name is Result_ followed by the song id, the difficulty number and
				// the rank string, joined with underscores.
				SimpleGoogleAnalytics.Instance.TrackScreenview(uaStr);
			}
		}
	}

	/// <summary>
	/// スコア計算
	/// </summary>
	private void CalcScore()
	{
		// スコア計算
		noteMaxCount = PlayMusicDataManager.GetMusicNoteDataCount();
		// Note and star counts come from the played chart, while maxScore and the S, A and B rank
		// thresholds come from the song's settings for the chosen difficulty.
		starMaxCount = PlayMusicDataManager.GetMusicStarAndChargeDataCount();

		MusicMasterDataManager.MusicSettingData musicSettingData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo);
		maxScore = musicSettingData.maxScore;

		score = ScoreUtils.CalcScore(
			SingletonBehaviour<PlayScoreDataManager>.Instance.scoreCount,
			SingletonBehaviour<PlayScoreDataManager>.Instance.starCount,
			SingletonBehaviour<PlayScoreDataManager>.Instance.maxComboCount,
			noteMaxCount, starMaxCount, maxScore, 83, 17);
		rank = ScoreUtils.CalcRank(score, maxScore, musicSettingData.rankScorePerS, musicSettingData.rankScorePerA, musicSettingData.rankScorePerB);

		// ベストスコア
		SerializedMusicUserData userData = MusicUserDataManager.GetMusicUserData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo);
		// The comparison is strictly greater, so matching the stored best score does not count as
		// a new record.
		isNewRecord = (score > userData.score);
	}

	/// <summary>
	/// リザルトを表示させる
	/// </summary>
	public IEnumerator ViewResult()
	{
		yield return new WaitForSeconds(0.75f);

		float delay = 0f;
		// コンテンツをスライドさせながら画面に表示させる
		for (int index = 0; index < slideInObjs.Length; index++)
		{
			var go = slideInObjs[index];
			go.SetActive(true);

			// 初期位置設定
			var pos = go.transform.localPosition;
			// The designed position is kept, the panel is moved off to x = 1000, and iTween brings
			// it back in local space.
			float defaultPosX = pos.x;
			pos.x = 1000f;
			go.transform.localPosition = pos;

			// 一定の速度で目標位置まで移動
			iTween.MoveTo(go,
				iTween.Hash("x", defaultPosX,
					"time", 0.2f,
					"delay", delay,
					"islocal", true)
				);

			// Each panel starts 0.1 s after the previous one. With four panels, the last starts at
			// 0.3 s and lands at 0.5 s, and the wait below is 0.4 + 0.5 = 0.9 s.
			delay += 0.1f;
		}

		// 移動待ち
		yield return new WaitForSeconds(delay + 0.5f);

		// 結果に応じて値を表示する（ゴーストで上がっていく）
		goodText.GetComponent<TextCounterVisualEffect>().Play(textCountTime, 0f, SingletonBehaviour<PlayScoreDataManager>.Instance.scoreCount, true, "se_numup");
		// The Miss, Star, Max Combo and Score counters start in the same frame as Good, each
		// lasting textCountTime.
		missText.GetComponent<TextCounterVisualEffect>().Play(textCountTime, 0f, SingletonBehaviour<PlayScoreDataManager>.Instance.missCount, true, "se_numup");
		starText.GetComponent<TextCounterVisualEffect>().Play(textCountTime, 0f, SingletonBehaviour<PlayScoreDataManager>.Instance.starCount, true, "se_numup");
		maxComboText.GetComponent<TextCounterVisualEffect>().Play(textCountTime, 0f, SingletonBehaviour<PlayScoreDataManager>.Instance.maxComboCount, true, "se_numup");
		scoreText.GetComponent<TextCounterVisualEffect>().Play(textCountTime, 0f, score, true, "se_numup");

		// ハイスコアならばハードランクの新記録を表示させる
		if (isNewRecord == true)
		{
			// スコアが上がり終わった時点では表示させない
			yield return new WaitForSeconds(0.75f);

			// The new record badge adds 0.75 + 0.05 s before the common 0.75 s wait, so on a
			// record the rank appears 0.8 s later.
			newRecordObj.SetActive(true);

			//ハードレベルに新記録表記込みで表示を調整したので、間隔を空けて出す
			yield return new WaitForSeconds(0.05f);
		}

		// スコアが上がり終わるぐらいで表示
		yield return new WaitForSeconds(0.75f);

		ViewRank(rank);

		// SE再生
		SoundManager.Instance.PlaySE("jgl_rank", false);

		yield return new WaitForSeconds(0.75f);

		// 空きラックがある場合
		if (CdSalesDataManager.GetVacancyRackCount() > 0)
		{
			// CDを抜き取る
			PopupManager.CreatePopup("UI_Popup_CdCreate", false);
		}
		// ない場合
		else
		{
			// With no vacant rack, the earned data is saved right away; with a vacancy, the
			// UI_Popup_CdCreate popup opens instead and this coroutine does not save.
			SaveGetCdSalesDataListAndMusicUserData();
		}

		yield return new WaitForSeconds(0.5f);

		// ボタンを表示させる
		buttonBaseObj.SetActive(true);
	}

	/// <summary>
	/// 難易度を表示
	/// </summary>
	private void ViewDifficult()
	{
		// Difficulty numbers 1, 2 and 3 map to indices 0, 1 and 2; any other number keeps index 0.
		int viewIndex = 0;

		//選択した難易度の色を表示
		switch (SingletonData<CommonData>.Instance.selectMusicSubNo)
		{
			case 1:
				// Easy
				viewIndex = 0;
				break;
			case 2:
				// Normal
				viewIndex = 1;
				break;
			case 3:
				// Hard
				viewIndex = 2;
				break;
		}

		//表示
		difficultObjs[viewIndex].SetActive(true);
	}

	/// <summary>
	/// ランクを表示
	/// </summary>
	private void ViewRank(ScoreUtils.ScoreRank rank)
	{
		//作業用変数
		int rankIndex = 0;

		//ランクに応じた表示インデックスを決める
		switch (rank)
		{
			// Ranks S, A, B and C map to indices 0 to 3; any other rank value keeps index 0.
			case ScoreUtils.ScoreRank.S:
				// S
				rankIndex = 0;
				break;
			case ScoreUtils.ScoreRank.A:
				// A
				rankIndex = 1;
				break;
			case ScoreUtils.ScoreRank.B:
				// B
				rankIndex = 2;
				break;
			case ScoreUtils.ScoreRank.C:
				// C
				rankIndex = 3;
				break;
		}

		//CDのランクを更新
		rankObjs[rankIndex].SetActive(true);
	}

	/// <summary>
	/// 入手したCD販売データと曲ユーザーデータを保存する
	/// </summary>
	public void SaveGetCdSalesDataListAndMusicUserData()
	{
		// はじめてクリアならアルバムに登録.
		SerializedMusicUserData musicUserData = MusicUserDataManager.GetMusicUserData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo);
		// Registers the song in the new collection list only when this difficulty has no clears
		// and IsClearedMusic reports the song as not cleared. The check reads the user data before
		// SetMusicUserData below writes the new result.
		if (musicUserData.clearCount == 0 && !MusicUserDataManager.IsClearedMusic(SingletonData<CommonData>.Instance.selectMusicId))
		{
			UserData.NewCollectionList.Add(SingletonData<CommonData>.Instance.selectMusicId);
			// Assigning the list back to itself invokes the property setter, which the in-place
			// Add alone does not.
			UserData.NewCollectionList = UserData.NewCollectionList;	// Updateを行う
		}

		// CD販売データリストの追加
		CdSalesDataManager.AddCdSalesData(getCdSalesDataList);

		// 曲ユーザーデータの保存
		MusicUserDataManager.SetMusicUserData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo, score, SingletonData<CommonData>.Instance.musicScoreRank, SingletonBehaviour<PlayScoreDataManager>.Instance.maxComboCount, isFullCombo);
		// The S rank achievement checks the rank stored in CommonData during Init.
		SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockContinuousPlayDaysAchievement();
		if (SingletonData<CommonData>.Instance.musicScoreRank == ScoreUtils.ScoreRank.S) {
			SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockSRankAchievement();
		}
	}

	/// <summary>
	/// クリア時に入手した販売データの取得
	/// </summary>
	/// <returns></returns>
	public SerializedCdSalesData GetClearGetCdSalesData()
	{
		SerializedCdSalesData ret = null;

		// Returns null when the list is empty; the list itself is only created in Init.
		if (getCdSalesDataList.Count > 0)
		{
			ret = getCdSalesDataList[0];
		}

		return ret;
	}

	/// <summary>
	/// 歌った時に入手した販売データの取得
	/// </summary>
	/// <returns></returns>
	public SerializedCdSalesData GetSingGetCdSalesData()
	{
		SerializedCdSalesData ret = null;

		// Needs at least two entries; with one entry this returns null, while
		// GetClearGetCdSalesData still returns that entry.
		if (getCdSalesDataList.Count > 1)
		{
			ret = getCdSalesDataList[1];
		}

		return ret;
	}

	/// <summary>
	/// 入手したCD販売データリストの数の取得
	/// </summary>
	/// <returns></returns>
	public int GetAddCdSalesDataCount()
	{
		int ret = 0;

		ret = getCdSalesDataList.Count;

		return ret;
	}

	/// <summary>
	/// シェアボタンをアクティブにするかセット
	/// </summary>
	/// <param name="value"></param>
	public void SetShareButtonsObjActive(bool value)
	{
		shareButtonsObj.SetActive(value);
	}

	/// <summary>
	/// チュートリアル販売をセット
	/// </summary>
	/// <param name="enable"></param>
	public void SetActiveTutorialSales(bool enable)
	{
		tutorialSalesObj.SetActive(enable);
	}

	//難易度を文字列にして渡す
	private string GetDiffcultToString()
	{
		// Difficulty 1, 2 or 3 yields Easy, Normal or Hard; any other number returns string.Empty.
		string result = string.Empty;

		//選択した難易度の文字列を返す
		switch (SingletonData<CommonData>.Instance.selectMusicSubNo)
		{
			case 1:
				// Easy
				result = "Easy";
				break;

			case 2:
				// Normal
				result = "Normal";
				break;

			case 3:
				// Hard
				result = "Hard";
				break;
		}

		return result;
	}

	public string GetShareScore()
	{
		return score.ToString();
	}

	public string GetShareMusicName()
	{
		MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData(SingletonData<CommonData>.Instance.selectMusicId);
		return musicMasterData.musicTitle;
	}

	public string GetShareDifficult()
	{
		return GetDiffcultToString();
	}
}
