/*
 * One story row in the interview list. Init stores the ids, sets the title from the story data,
 * applies the lock state and hands the ids to the play and unlock buttons. SetEnableLock can be
 * called again later to re-read the released list.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterviewStoryNodeContentsView : MonoBehaviour {
	public Text storyTitleText;
	public GameObject lockActiveObject;
	public GameObject unlockActiveObject;
	public MemorySelectConfirmToStoryButton playStoryButton;
	public InterviewStoryUnlockButton unlockStoryButton;

	private string memoryId;
	private int majorId = 1;
	private int minorId = 1;
	// 初期化.
	public void Init(int majorId, int minorId, string memoryId){
		this.majorId = majorId;
		this.minorId = minorId;
		this.memoryId = memoryId;
		StoryMemoryDataManager.StoryMemoryData story = StoryMemoryDataManager.GetStoryMemoryData( majorId, minorId );
		storyTitleText.text = story.titleName;

		//解放状態の更新
		SetEnableLock();

		// Both buttons get the same ids, so play and unlock act on this node's story.
		playStoryButton.SetId( majorId, minorId );
		unlockStoryButton.SetId( majorId, minorId );
	}

	//解放状態の更新
	public void SetEnableLock(){
		// The node counts as locked while memoryId is missing from the released interview list.
		// The method is public so it can be rerun after an unlock, as RefreshUnlockStorys does.
		bool isLock=! InterviewStoryMemoryUserDataManager.ContainsRelasedInterviewMemoryIdList( memoryId );
		SetActiveLock( isLock );
	}

	//解放状態に合わせて表示を変更
	private void SetActiveLock(bool isActive){
		// The two objects are always set opposite, so exactly one of the locked and unlocked views
		// is active.
		lockActiveObject.SetActive( isActive );
		unlockActiveObject.SetActive( !isActive );
	}
}
