/*
 * Starts a story replay: stores the chosen ids, marks a memory replay, clears popups and presses
 * the linked flow button.
 */
using Dortefen.PageFlow;

/// <summary>
/// Replays the chosen story from the memory list.
/// </summary>
public class MemorySelectConfirmToStoryButton : SimpleBaseButton
{
	public PageFlowButton storyFlowButton;

	private int majorId;
	private int minorId;

	public void SetId(int majorId, int minorId)
	{
		this.majorId = majorId;
		this.minorId = minorId;
	}

	public void OnClick()
	{
		// Ignored while a page flow runs or the button is not interactable.
		if (CheckTransition() == false) return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		UserData.NowStoryMajorID = majorId;
		UserData.NowStoryMinorID = minorId;
		SingletonData<CommonData>.Instance.isMemorySelectStory = true;
		PopupManager.ClearPopup();
		storyFlowButton.CallOnClick();
	}
}
