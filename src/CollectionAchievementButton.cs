/*
 * When CheckTransition allows it, plays the button sound and then has the collection view open the
 * popup for achievementId.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class CollectionAchievementButton : SimpleBaseButton 
{
	public int achievementId;

	public void OnClick()
	{
		if (!CheckTransition(true))
			return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		SingletonBehaviour<CollectionContentsView>.Instance.AchievePopup(achievementId);
	}
}
