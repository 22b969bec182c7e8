/*
 * Drives the skin purchase popup, which offers buying with yell or through an in-app purchase.
 * Init resets the popup to its selection page, builds a note preview from the skin's prefabs, and
 * sets prices and the enabled state of each button. BuyYellConfirm and BuyPurchasedConfirm switch
 * pages behind a close-then-open tween. BuyYell completes a yell purchase directly. BuyPurchased
 * hands off to InAppPurchaseManager, whose completion event is registered in Awake. That handler
 * hides the input blocker, closes the popup and rebuilds the stage select skin list.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SkinBuyConfirmContentsView : SingletonBehaviour<SkinBuyConfirmContentsView>
{
	public GameObject unpurchasedTextObj;
	public GameObject buySelectObjs;
	public GameObject buyYellObjs;
	public GameObject buyPurchasedObjs;
	public GameObject iOSNoteTextObj;
	public UnityEngine.UI.Button[] yellButton;
	public UnityEngine.UI.Text[] yellPriceTexts;
	public UnityEngine.UI.Button purchasedButton;
	public UnityEngine.UI.Text[] purchasedPriceTexts;
	public GameObject purchasedUnlockButton;
	public GameObject buyPurchasedPurchasedDescription;
	public GameObject buyPurchasedUnPurchasedDescription;
	public GameObject[] omakeObjs;
	public GameObject notesParentObj;
	public UnityEngine.UI.Image bgImage;
	public UnityEngine.UI.Image bgMonsterImage;
	public UnityEngine.UI.Image barImage;
	public uTools.uTweener fakeClosePopupAnimation;
	public uTools.uTweener fakeOpenPopupAnimation;
	public GameObject termBaseObj;
	public GameObject specifiedBaseObj;
	public GameObject destroyPopupBaseObj;
	/// <summary>
	/// Shown by SetActiveBuyProcessInputBlockObj during a store purchase and hidden again when the
	/// purchase close event fires.
	/// </summary>
	public GameObject buyProcessInputBlockObj;
	/// <summary>
	/// Stored by Init and used later by BuyYell and BuyPurchased.
	/// </summary>
	private int skinId;
	private void Awake()
	{
		// The static event is replaced with a fresh instance, so only this popup's handler
		// receives the next purchase result.
		InAppPurchaseManager.closeAfterUnityEvent = new InAppPurchaseManager.CloseAfterUnityEvent();
		InAppPurchaseManager.closeAfterUnityEvent.AddListener(delegate(bool isSucess)
		{
			if (isSucess)
			{
				// A successful purchase also records terms agreement, so later popups enable the
				// purchase button directly.
				UserData.IsTermAgree = true;
				LogPushTagManager.SetTagBilling();
			}
			this.buyProcessInputBlockObj.SetActive(false);
			// Runs on success and failure alike, so the popup is always closed once the store flow
			// ends.
			Dortefen.PageFlow.PopupManager.ClearPopup(this.destroyPopupBaseObj.name);
			SingletonBehaviour<StageSelectConfirmContentsView>.Instance.InitSkinSelectContents();
		});
	}
	public void Init(int skinId, bool isUnpurchased)
	{
		this.skinId = skinId;
		this.unpurchasedTextObj.SetActive(isUnpurchased);
		// Every Init starts on the selection page, whatever page a previous use left visible.
		this.buySelectObjs.SetActive(true);
		this.buyYellObjs.SetActive(false);
		this.buyPurchasedObjs.SetActive(false);
		this.iOSNoteTextObj.SetActive(false);
		SkinMasterDataManager.SkinMasterData skinMasterData = SingletonBehaviour<SkinMasterDataManager>.Instance.GetSkinMasterData(skinId);
		// With unknown master data, the page flags are already set but no preview or prices are
		// filled in.
		if (skinMasterData == null)
		{
			Debug.LogWarning("skinMasterData none");
			return;
		}
		ResourceDataManager.SkinResources skinResource = skinMasterData.GetSkinResource();
		// The "00/" format pads the id and appends a slash; for example skin 3 gives
		// "Prefabs/Game/Skin/03/".
		string skinPath = "Prefabs/Game/Skin/" + skinId.ToString("00/");
		GameObject musicNotePrefab = ResourcesLoadUtil.GetGameObj(skinPath + "MusicNote", false);
		GameObject musicNote = Dortefen.PageFlow.InstantiateManager.Instantiate(this.notesParentObj, musicNotePrefab, default(Vector3));
		musicNote.transform.eulerAngles = new Vector3(0f, 0f, 30f);
		GameObject musicStarPrefab = ResourcesLoadUtil.GetGameObj(skinPath + "MusicStar", false);
		GameObject musicStar = Dortefen.PageFlow.InstantiateManager.Instantiate(this.notesParentObj, musicStarPrefab, default(Vector3));
		musicStar.transform.eulerAngles = new Vector3(0f, 0f, -30f);
		GameObject chargeNotePrefab = ResourcesLoadUtil.GetGameObj(skinPath + "ChargeNote", false);
		GameObject chargeStarPrefab = ResourcesLoadUtil.GetGameObj(skinPath + "MusicChargeStar", false);
		GameObject chargeNoteObj = Dortefen.PageFlow.InstantiateManager.Instantiate(this.notesParentObj, chargeNotePrefab, default(Vector3));
		// Init is called while the charge note object is inactive, and the object is activated
		// only afterwards.
		chargeNoteObj.SetActive(false);
		float makeEndScale = 100f;
		float makeEnableAngle = 170f;
		ChargeNote chargeNote = chargeNoteObj.GetComponent<ChargeNote>();
		chargeNote.Init(makeEndScale, makeEnableAngle, false, chargeStarPrefab);
		chargeNoteObj.SetActive(true);
		this.bgImage.sprite = skinResource.backGround;
		if (skinResource.monster == null)
		{
			this.bgMonsterImage.enabled = false;
		}
		else
		{
			this.bgMonsterImage.enabled = true;
			this.bgMonsterImage.sprite = skinResource.monster;
		}
		this.barImage.sprite = skinResource.bar;
		int buyYellSkinCount = SkinUserDataManager.GetBuyYellSkinCount();
		// The yell price depends on how many skins the player has already bought with yell.
		int yellPrice = SingletonBehaviour<SkinMasterDataManager>.Instance.CalcSkinYellPrice(buyYellSkinCount);
		Text[] yellPriceTextArray = this.yellPriceTexts;
		for (int i = 0; i < yellPriceTextArray.Length; i++)
		{
			Text yellPriceText = yellPriceTextArray[i];
			yellPriceText.text = yellPrice.ToString();
		}
		if (skinMasterData.isBuyYell)
		{
			// The buttons stay visible but become non-interactable when the player's yell is below
			// the price.
			bool isYellShort = UserData.YellCount < (long)yellPrice;
			UnityEngine.UI.Button[] yellButtonArray = this.yellButton;
			for (int j = 0; j < yellButtonArray.Length; j++)
			{
				UnityEngine.UI.Button button = yellButtonArray[j];
				button.interactable = !isYellShort;
				button.gameObject.SetActive(true);
			}
		}
		else
		{
			UnityEngine.UI.Button[] yellButtonArray = this.yellButton;
			for (int k = 0; k < yellButtonArray.Length; k++)
			{
				UnityEngine.UI.Button button = yellButtonArray[k];
				button.gameObject.SetActive(false);
			}
		}
		Text[] purchasedPriceTextArray = this.purchasedPriceTexts;
		for (int l = 0; l < purchasedPriceTextArray.Length; l++)
		{
			Text purchasedPriceText = purchasedPriceTextArray[l];
			// Every purchase price label shows the same store-localized price for the skin's
			// product id.
			purchasedPriceText.text = SingletonBehaviour<InAppPurchaseManager>.Instance.GetLocalizePriceSkin(skinMasterData.skinProductId);
		}
		bool isPurchased = SkinUserDataManager.IsPurchasedBuySkin();
		GameObject[] omakeObjArray = this.omakeObjs;
		for (int m = 0; m < omakeObjArray.Length; m++)
		{
			GameObject omakeObj = omakeObjArray[m];
			// These objects appear only while the player has not yet made a store purchase.
			omakeObj.SetActive(!isPurchased);
		}
		// Until terms are agreed, the purchase button is disabled and the terms block is shown
		// instead of the specified block.
		if (UserData.IsTermAgree)
		{
			this.SetActivePurchasedButton(true);
			this.termBaseObj.SetActive(false);
			this.specifiedBaseObj.SetActive(true);
		}
		else
		{
			this.SetActivePurchasedButton(false);
			this.termBaseObj.SetActive(true);
			this.specifiedBaseObj.SetActive(false);
		}
		// The direct unlock button is shown only outside official mode.
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
		{
			this.purchasedUnlockButton.SetActive(false);
		}
		else
		{
			this.purchasedUnlockButton.SetActive(true);
		}
	}
	public void BuyYellConfirm()
	{
		this.FakePopupCloseToOpen(delegate
		{
			this.buySelectObjs.SetActive(false);
			this.buyYellObjs.SetActive(true);
			this.buyPurchasedObjs.SetActive(false);
			this.iOSNoteTextObj.SetActive(false);
		});
	}
	public void BuyPurchasedConfirm()
	{
		this.FakePopupCloseToOpen(delegate
		{
			this.buySelectObjs.SetActive(false);
			this.buyYellObjs.SetActive(false);
			this.buyPurchasedObjs.SetActive(true);
			bool isPurchased = SkinUserDataManager.IsPurchasedBuySkin();
			this.buyPurchasedPurchasedDescription.SetActive(isPurchased);
			this.buyPurchasedUnPurchasedDescription.SetActive(!isPurchased);
			this.iOSNoteTextObj.SetActive(false);
		});
	}
	/// <summary>
	/// Plays the close tween; when it finishes, it runs the page switch and then starts the open
	/// tween. Without a close tween, nothing runs and the page stays as it was.
	/// </summary>
	private void FakePopupCloseToOpen(UnityAction action)
	{
		if (!(this.fakeClosePopupAnimation != null))
		{
			return;
		}
		this.fakeClosePopupAnimation.enabled = true;
		this.fakeClosePopupAnimation.onFinished.AddListener(delegate
		{
			if (action != null)
			{
				action();
			}
			this.fakeOpenPopupAnimation.enabled = true;
		});
	}
	public void BuyYell()
	{
		int buyYellSkinCount = SkinUserDataManager.GetBuyYellSkinCount();
		int yellPrice = SingletonBehaviour<SkinMasterDataManager>.Instance.CalcSkinYellPrice(buyYellSkinCount);
		// The price is recomputed here, so a change in bought-skin count since Init is taken into
		// account.
		if (UserData.YellCount < (long)yellPrice)
		{
			Debug.LogError("BuyYell() 所持エール不足. YellCount:" + UserData.YellCount);
			return;
		}
		UserData.YellCount -= (int)yellPrice;
		SkinUserDataManager.AddUserUnlockSkinData(this.skinId, true);
	}
	public void BuyPurchased()
	{
		SkinMasterDataManager.SkinMasterData skinMasterData = SingletonBehaviour<SkinMasterDataManager>.Instance.GetSkinMasterData(this.skinId);
		// Only starts the store flow; the result comes back through the close event registered in
		// Awake.
		SingletonBehaviour<InAppPurchaseManager>.Instance.BuySkinProducts(skinMasterData.skinProductId);
	}
	public void SetActiveBuyProcessInputBlockObj()
	{
		this.buyProcessInputBlockObj.SetActive(true);
	}
	public void SetActivePurchasedButton(bool enable)
	{
		this.purchasedButton.interactable = enable;
	}
}
