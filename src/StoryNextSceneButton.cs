/*
 * Ends a story scene. It records the story as completed in memory data and unlocks the story
 * achievement, then stops the background music. It then sends the player to the staff roll, to the
 * planet arrival page or to stage select, depending on which story was read and how it was
 * reached. Replays picked from memory select never set the new dictionary flag, and they never go
 * to the staff roll or arrival.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class StoryNextSceneButton : SimpleBaseButton
{
	public PageFlowButton stageSelectFlowButton;
	public PageFlowButton planetArrivalFlowButton;
	public PageFlowButton staffrollFlowButton;
	
	public void OnClick()
	{
		// CheckTransition false means a page transition is already running, so nothing is recorded
		// twice.
		if (CheckTransition() == false) return;

		//StoryMemoryAI追加 プレイ済み記録メモリーストーリーの記録
		StoryMemoryDataManager.StoryMemoryData memoryData = StoryMemoryDataManager.GetStoryMemoryData(UserData.NowStoryMajorID, UserData.NowStoryMinorID);
		StoryMemoryUserDataManager.AddCompletedMemoryId(memoryData.GetMemoryId());

		//アチーブメント用記録
		SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockStoryAchievement();

		//辞典を作る解放対象のストーリーを読んだ
		if (UserData.NowStoryMajorID == 1 && UserData.NowStoryMinorID == 11 && !SingletonData<CommonData>.Instance.isMemorySelectStory)
		{
			UserData.IsNewDictionary = true;
		}

		Dortefen.Sound.SoundManager.Instance.StopBGM();
		// Story 1-13 in the normal flow goes to the staff roll ahead of any other check.
		if (UserData.NowStoryMajorID == 1 && UserData.NowStoryMinorID == 13 && !SingletonData<CommonData>.Instance.isMemorySelectStory)
		{
			staffrollFlowButton.CallOnClick();
		}
		else if (SingletonData<CommonData>.Instance.IsStoryToStageArrival == true && !SingletonData<CommonData>.Instance.isMemorySelectStory)
		{
			// Arriving at a stage raises the game progress count and sets the push tag for that
			// stage before the page changes.
			UserData.GameProgressCount++;
			LogPushTagManager.SetTagStage(UserData.NowStageID);
			Dortefen.Sound.SoundManager.Instance.PlaySE("jgl_epend");
			planetArrivalFlowButton.CallOnClick();
		}
		else
		{
			stageSelectFlowButton.CallOnClick();
		}
		//ストーリーの流れかどうかのデータを初期化
		SingletonData<CommonData>.Instance.isMemorySelectStory = false;

	}
}
