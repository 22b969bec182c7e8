/*
 * Debug actions for wiring to UI buttons, each writing directly into the shared static user data,
 * the master-data managers or the game-center manager. None of them keep state of their own, and
 * some refresh a visible view afterwards.
 */
using Casual.GameCenter;
using System;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;

public class DebugButton : SimpleBaseButton {

	/// <summary>
	/// セーブデータ初期化
	/// </summary>
	public void OnClickInitSaveData() {
		SaveDataManager.ClearSave();
		// The app quits right after clearing, so the next launch starts from the cleared save
		// data.
		Application.Quit();
	}

	/// <summary>
	/// エールの加算
	/// </summary>
	public void OnClickAddYell() {
		UserData.YellCount += 10000000;

		// The stage select view may not exist in the current scene, so the yell effect is only
		// triggered when its instance is present.
		if (StageSelectContentsView.Instance != null) {
			StageSelectContentsView.Instance.YellCountEffect();
		}
	}

	/// <summary>
	/// スターピースの加算
	/// </summary>
	public void OnClickAddStarPiece() {
		UserData.StarPieceCount++;
	}

	/// <summary>
	/// 投入エール数を100000000に設定
	/// </summary>
	public void OnPutYell() {
		UserData.PutYellCount = 100000000;
	}

	/// <summary>
	/// 全ステージ解放
	/// </summary>
	public void OnAllUnlockStage() {
		// Progress is set to twice the number of stage master entries minus one, e.g. 20 entries
		// gives 39.
		UserData.GameProgressCount = StageMasterDataManager.stageMasterData.Length * 2 - 1;

		// Every story memory in the master data is also marked completed, one id at a time.
		foreach (StoryMemoryDataManager.StoryMemoryData data in StoryMemoryDataManager.storyMemoryData) {
			StoryMemoryUserDataManager.AddCompletedMemoryId(data.GetMemoryId());
		}
	}

	/// <summary>
	/// 女性誌ストーリー解放
	/// </summary>
	public void OnAllUnlockInterviewStory() {
		// Each interview memory can list several target stories, and the memory id of every target
		// story is marked released.
		foreach (InterviewStoryMemoryDataManager.InterviewMemoryData data in InterviewStoryMemoryDataManager.interviewMemoryDatas) {
			foreach (InterviewStoryMemoryDataManager.InterviewMemoryTargetStoryData targetStory in data.interviewMemoryTargetStoryDatas) {
				InterviewStoryMemoryUserDataManager.AddRelasedInterviewMemoryId(targetStory.GetMemoryId());
			}
		}
	}

	/// <summary>
	/// GooglePlay初期化
	/// </summary>
	public void GooglePlayInit() {
		MyGameCenterManager.Instance.Init();
	}

	/// <summary>
	/// googlePlayサインアウト
	/// </summary>
	public void GooglePlayLogOut() {
		GooglePlayConnection.instance.disconnect();
		// Stores the text "disconnect" in the manager's static debug text field.
		MyGameCenterManager.debugOnGUIText1 = "disconnect";
	}

    /// <summary>
    /// リーダーボード表示
    /// </summary>
    public void ShowLeaderboard()
    {
        MyGameCenterManager.Instance.ShowLeaderboard();
    }

	/// <summary>
	/// 実績リスト表示
	/// </summary>
	public void ShowAchievementsUI()
	{
		MyGameCenterManager.Instance.ShowAchievementsUI();
	}

	/// <summary>
	/// アチーブメントをリセット
	/// </summary>
	public void OnAchieveReset()
	{
        MyGameCenterManager.Instance.OnAchieveReset();
    }

	public void OnSetHiSpeedySalesModeTimeSec() {
		// Writes the shared value directly, so every later read uses 120 seconds.
		MainGameConst.SpeedySalesModeTimeSec = 120;
	}

	public void SetCdSalesTotalCount(int cdSalesTotalCount) {
		UserData.CdSalesTotalCount = cdSalesTotalCount;
	}

	public void OnNotificationFastMode() {
		DebugManager.Instance.isNotificationFastMode = true;
	}

	public void OnResetCheckedNewsAndNewStory() {
		UserData.IsCheckedNews = false;
		UserData.IsCheckedUpdateAnnounce = false;
		UserData.IsCheckedStoryList = false;
	}

	public void OnResetLoginBonusTime() {
		// new DateTime() is DateTime.MinValue, which pushes the last login bonus time as far back
		// as it can go.
		UserData.LastLoginBonusGetTime = new DateTime();
	}
}
