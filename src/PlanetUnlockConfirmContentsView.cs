/*
 * Shows the confirmation popup for unlocking a planet (stage) with yell currency and applies the
 * unlock. Init picks one of two layouts, depending on whether the player's yell count covers the
 * stage's release price. UnlockPlanet reuses the stage id saved by Init to deduct that price and
 * move game progress forward.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PlanetUnlockConfirmContentsView : SingletonBehaviour<PlanetUnlockConfirmContentsView>
{
	public UnityEngine.UI.Text descriptionText;
	public GameObject[] unlockEnableObjs;
	public GameObject[] moneyShortEnableObjs;
	private int stageId;
	public void Init(int stageId)
	{
		this.stageId = stageId;
		StageMasterDataManager.StageMasterData stageMasterData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(stageId);
		if (UserData.YellCount >= (long)stageMasterData.GetReleaseYell())
		{
			this.ChangeEnableUnlockObjs(true);
			string message = Dortefen.Localize.Localization.Get("unlock_planet_description");
			// The template receives the price as text and then the stage title.
			this.descriptionText.text = string.Format(message, stageMasterData.GetReleaseYell().ToString(), stageMasterData.stageTitle);
		}
		else
		{
			this.ChangeEnableUnlockObjs(false);
			this.descriptionText.text = Dortefen.Localize.Localization.Get("unlock_planet_short_yell_description");
		}
	}
	/// <summary>
	/// Shows one group of objects and hides the other, so exactly one of the two layouts is
	/// visible.
	/// </summary>
	private void ChangeEnableUnlockObjs(bool isUnlock)
	{
		foreach (GameObject unlockEnableObj in this.unlockEnableObjs)
		{
			unlockEnableObj.SetActive(isUnlock);
		}
		foreach (GameObject moneyShortEnableObj in this.moneyShortEnableObjs)
		{
			moneyShortEnableObj.SetActive(!isUnlock);
		}
	}
	public void UnlockPlanet()
	{
		StageMasterDataManager.StageMasterData stageMasterData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(this.stageId);
		UserData.YellCount -= (int)stageMasterData.GetReleaseYell();
		// Progress becomes stageId * 2 - 2; for example stage 3 sets GameProgressCount to 4.
		UserData.GameProgressCount = this.stageId * 2 - 1 - 1;
	}
}
