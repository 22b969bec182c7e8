/*
 * Shows the confirmation popup for unlocking an interview story and performs the unlock. Init
 * looks up the story's star-piece cost and title, then enables the unlock button only when the
 * player holds at least that many star pieces. UnlockInterviewStory runs afterwards with the ids
 * that Init stored. It deducts the cost, records the memory id as released, and refreshes the
 * memory select list and the UFO's new-story objects.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InterviewStoryUnlockConfirmContentsView : SingletonBehaviour<InterviewStoryUnlockConfirmContentsView>
{
	public UnityEngine.UI.Text descriptionText;
	public UnityEngine.UI.Text storyTitleText;
	public UnityEngine.UI.Text starPieceCountText;
	public UnityEngine.UI.Button unlockButton;
	/// <summary>
	/// Set by Init and read again by UnlockInterviewStory, so Init must run before the unlock
	/// button is pressed.
	/// </summary>
	public int majorId = 1;
	public int minorId = 1;
	public void Init(int majorId, int minorId)
	{
		this.majorId = majorId;
		this.minorId = minorId;
		InterviewStoryMemoryDataManager.InterviewMemoryTargetStoryData interviewMemoryTargetStoryData = InterviewStoryMemoryDataManager.GetInterviewMemoryTargetStoryData(majorId, minorId);
		string message = Dortefen.Localize.Localization.Get("unlock_interview_story_description");
		// The localized template takes the required star-piece count as its only argument.
		this.descriptionText.text = string.Format(message, interviewMemoryTargetStoryData.releaseReqCnt);
		StoryMemoryDataManager.StoryMemoryData storyMemoryData = StoryMemoryDataManager.GetStoryMemoryData(majorId, minorId);
		this.storyTitleText.text = storyMemoryData.titleName;
		// A player holding exactly the required count can unlock; for example 5 pieces against a
		// cost of 5 enables the button.
		if (UserData.StarPieceCount >= (long)interviewMemoryTargetStoryData.releaseReqCnt)
		{
			this.unlockButton.interactable = true;
		}
		else
		{
			this.unlockButton.interactable = false;
		}
	}
	public void UnlockInterviewStory()
	{
		// The cost is looked up again from the stored ids rather than cached from Init.
		InterviewStoryMemoryDataManager.InterviewMemoryTargetStoryData interviewMemoryTargetStoryData = InterviewStoryMemoryDataManager.GetInterviewMemoryTargetStoryData(this.majorId, this.minorId);
		UserData.StarPieceCount -= (int)interviewMemoryTargetStoryData.releaseReqCnt;
		InterviewStoryMemoryUserDataManager.AddRelasedInterviewMemoryId(interviewMemoryTargetStoryData.GetMemoryId());
		SingletonBehaviour<MemorySelectContentsView>.Instance.RefreshUnlockStorys();
		SingletonBehaviour<UfoController>.Instance.EnableNewStoryObjs();
	}
}
