/*
 * On Start, looks up the achievement whose id CollectionContentsView.nowSelectingAchieveId holds
 * and fills in its title, its description and, once released, its icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementContentsView : MonoBehaviour {
	[SerializeField]
	Text achieveTitle;

	[SerializeField]
	Image iconImage;

	[SerializeField]
	Text descriptionText;

	// Use this for initialization
	void Start () {
		Init();
	}

	void Init()
	{
		var achieveData = AchievementManager.GetAchievementData(CollectionContentsView.nowSelectingAchieveId);

		// Unreleased achievements keep whatever sprite the icon image already has.
		if(AchievementManager.Instance.IsReleaseAchievement(achieveData.no))
		{
			iconImage.sprite = achieveData.GetAchievementIconSprite();
		}

		achieveTitle.text = achieveData.title;

		descriptionText.text = achieveData.description;
	}
}
