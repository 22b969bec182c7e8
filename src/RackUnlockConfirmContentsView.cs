/*
 * Confirm popup for unlocking a rack. Init chooses either the yell-price controls or the
 * store-price controls, and gates the purchase button on whether the user has agreed to the terms.
 * Awake registers the one listener that runs when a store purchase finishes. That listener records
 * agreement on success, removes the input blocker, clears the popup, and then either handles the
 * result screen or refreshes the racks. rackIndex is public so that RackUnlockButton can read it.
 */
using UnityEngine;

using UnityEngine.UI;
using Dortefen.PageFlow;
using Dortefen.Analytics;

public class RackUnlockConfirmContentsView : SingletonBehaviour<RackUnlockConfirmContentsView>
{
    private const float CallResultOffsetPosiY = 310f;
    public Transform windowDialogObj;
    public GameObject yellUnlockButtonParent;
    public Text yellPriceText;
    public GameObject purchaseUnlockButtonParent;
    public Text purchasePriceText;
    public GameObject destroyPopupBaseObj;
    public GameObject buyProcessInputBlockObj;
    public Button purchasedButton;
    public GameObject iOSNoteTextObj;
    public GameObject termBaseObj;
    public GameObject specifiedBaseObj;
    
    private bool isCallResult;
    public int rackIndex;

    void Awake()
    {
        // A new event object is assigned on each Awake, so only the most recently created popup's
        // listener receives purchase results.
        InAppPurchaseManager.closeAfterUnityEvent = new InAppPurchaseManager.CloseAfterUnityEvent();
        InAppPurchaseManager.closeAfterUnityEvent.AddListener((isSucess) =>
        {
            // Success also counts as agreeing to the terms, so later popups open with the purchase
            // button already enabled.
            if (isSucess)
            {
                UserData.IsTermAgree = true;
                LogPushTagManager.SetTagBilling();
            }

            buyProcessInputBlockObj.SetActive(false);

            // The popup is cleared by the name of destroyPopupBaseObj, whatever the outcome of the
            // purchase.
            PopupManager.ClearPopup(destroyPopupBaseObj.name);

            // From the result screen, any dialog is moved out of the way, and on success the
            // result popup is destroyed as well. From the rack screen, the racks re-check their
            // lock state instead.
            if (isCallResult)
            {
                if (SingletonBehaviour<DialogPopup>.Instance != null)
                {
                    SingletonBehaviour<DialogPopup>.Instance.SetPosition(new Vector2(0, 300));
                }
                if (isSucess)
                {
                    SingletonBehaviour<ResultGetCdConfirmContentsView>.Instance.DestroyPopup();
                }
            }
            else
            {
                SingletonBehaviour<RackContentsView>.Instance.UnlockRack();
            }
        });
    }

    public void Init(int rackIndex,bool isCallResult)
    {
        this.rackIndex = rackIndex;
        this.isCallResult = isCallResult;

        // A rack found in neither table leaves both button groups as they were.
        if (CdSalesDataManager.GetYellUnlockRackInfos().ContainsKey(rackIndex))
        {
            yellUnlockButtonParent.SetActive(true);
            purchaseUnlockButtonParent.SetActive(false);
            iOSNoteTextObj.SetActive(false);

            var yellPrice = CdSalesDataManager.GetYellUnlockRackInfos()[rackIndex];
            yellPriceText.text = yellPrice.ToString();
        }
        else if (CdSalesDataManager.GetMoneyUnlockRackInfos().ContainsKey(rackIndex))
        {
            yellUnlockButtonParent.SetActive(false);
            purchaseUnlockButtonParent.SetActive(true);
            iOSNoteTextObj.SetActive(false);

            purchasePriceText.text = SingletonBehaviour<InAppPurchaseManager>.Instance.GetLocalizePriceRack(CdSalesDataManager.GetMoneyUnlockRackInfos()[rackIndex]);
        }

        // Before agreement, the purchase button stays disabled and the terms section is shown.
        // RackUnlockTermToggle enables the button when the terms box is checked.
        if (UserData.IsTermAgree)
        {
            SetActivePurchasedButton(true);
            termBaseObj.SetActive(false);
            specifiedBaseObj.SetActive(true);
        }
        else
        {
            SetActivePurchasedButton(false);
            termBaseObj.SetActive(true);
            specifiedBaseObj.SetActive(false);
        }

        // 購入した時にダイアログが被らないように位置をずらす
        if (isCallResult)
        {
            // Only the y value changes, to the fixed offset, and x and z keep their current
            // values.
            Vector2 posi = windowDialogObj.localPosition;
            posi.y = CallResultOffsetPosiY;
            windowDialogObj.localPosition = posi;
        }
    }

    public void SetActiveBuyProcessInputBlockObj()
    {
        buyProcessInputBlockObj.SetActive(true);
    }

    public void SetActivePurchasedButton(bool enable)
    {
        purchasedButton.interactable = enable;
    }
}
