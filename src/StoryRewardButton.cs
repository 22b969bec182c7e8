/*
 * After checking that no page transition is running, it asks StoryContentsView to grant the
 * Twitter reward.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class StoryRewardButton : SimpleBaseButton
{
	public void OnClick()
	{
		if (CheckTransition() == false) return;

		SingletonBehaviour<StoryContentsView>.Instance.GetTwitterReward();
	}
}
