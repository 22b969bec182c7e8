/*
 * Handles the buttons in the rack unlock confirm popup. Each handler returns at once unless
 * CheckTransition(true) passes, then plays the common button sound. Two handlers open external web
 * pages. OnYellUnlock reads the rack index from the RackUnlockConfirmContentsView singleton,
 * unlocks with yell and closes the popup. OnPurchaseUnlock blocks input and starts a store
 * purchase. The popup stays open until the purchase listener in RackUnlockConfirmContentsView
 * clears it.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Analytics;

public class RackUnlockButton : ButtonPopupCloseAnimation {

    public void OnOpenTermUrl()
    {
        if (!CheckTransition(true))
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // Opens an external web page in the system browser.
        Application.OpenURL("http://www.portal.example/_cms-resource_/acceptable_use_policy/acceptable_use_policy_top.html");
    }

    public void OnOpenSpecifiedCommercialTransactions(){
        if (!CheckTransition(true))
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // Opens another external web page in the system browser.
        Application.OpenURL("http://www.portal.example/_cms-resource_/acceptable_use_policy/tokusyouhou.html");
    }

    public void OnYellUnlock()
    {
        if (!CheckTransition(true))
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // The index comes from the open confirm popup, so this handler depends on that popup's
        // Init having run.
        var index = SingletonBehaviour<RackUnlockConfirmContentsView>.Instance.rackIndex;
        var isSales = CdSalesDataManager.UnlockRackData(index);
        // The rack views and the count animation are refreshed only when UnlockRackData returns
        // true. The popup closes in either case.
        if (isSales)
        {
            SingletonBehaviour<RackContentsView>.Instance.UnlockRack();
            SingletonBehaviour<SalesContentsView>.Instance.YellCountEffect();
        }
        Close();
    }

    public void OnPurchaseUnlock()
    {
        if (!CheckTransition(true))
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // Blocks input until the purchase callback hides the blocker again.
        SingletonBehaviour<RackUnlockConfirmContentsView>.Instance.SetActiveBuyProcessInputBlockObj();

        var index = SingletonBehaviour<RackUnlockConfirmContentsView>.Instance.rackIndex;
        // The rack index maps to a store product through the money unlock table, so it must be a
        // key there.
        SingletonBehaviour<InAppPurchaseManager>.Instance.BuyRackProducts(CdSalesDataManager.GetMoneyUnlockRackInfos()[index]);
    }

    public void Close()
    {
        base.OnClose(false, true, false);
    }
}
