/*
 * Represents one skin tile in the skin selection scroller. Init shows the skin's icon, a lock
 * overlay when the skin is locked, and the selection tween when the tile matches the player's
 * chosen skin. Tapping a locked tile opens the purchase confirmation popup for that skin.
 */
using Dortefen.PageFlow;
using UnityEngine;

public class SkinSelectContentsView : MonoBehaviour
{
	public UnityEngine.UI.Image skinImage;
	public GameObject lockObj;
	public uTools.uTweener selectedTween;
	private int skinId;
	public void Init(int skinId)
	{
		this.skinId = skinId;
		SkinMasterDataManager.SkinMasterData skinMasterData = SingletonBehaviour<SkinMasterDataManager>.Instance.GetSkinMasterData(skinId);
		if (skinMasterData == null)
		{
			Debug.LogWarning("skinMasterData none");
			return;
		}
		ResourceDataManager.SkinResources skinResource = skinMasterData.GetSkinResource();
		this.skinImage.sprite = skinResource.skinSelectIcon;
		this.lockObj.SetActive(!SkinUserDataManager.IsUnlock(skinId));
		// The selection highlight is set from the saved selection so the correct tile is marked as
		// soon as it is built.
		this.Selected(UserData.selectSkinId);
	}
	public void BuySkin()
	{
		// Unlocked skins open no popup.
		if (SkinUserDataManager.IsUnlock(this.skinId))
		{
			return;
		}
		GameObject gameObject = PopupManager.CreatePopup("UI_Popup_SkinBuyConfirm", false);
		// The popup is always initialized with isUnpurchased false from this entry point.
		gameObject.GetComponent<SkinBuyConfirmContentsView>().Init(this.skinId, false);
	}
	public void Selected(int skinId)
	{
		if (this.skinId == skinId)
		{
			this.selectedTween.enabled = true;
		}
		else
		{
			this.selectedTween.enabled = false;
		}
	}
}
