/*
 * Button handlers for the skin unlock popup: paying with yells, paying by purchase, and opening
 * the terms and commercial transactions pages. Each handler first returns early when
 * CheckTransition(true) is false, then plays the common button sound before delegating its work,
 * mostly to the SkinBuyConfirmContentsView singleton.
 */
using UnityEngine;

public class SkinUnlockConfirmButton : ButtonPopupCloseAnimation {

	public void OnBuyYellConfirm(){
		// 遷移中であれば操作を受け付けない.
		if( !( CheckTransition( true ) ) ) {
			return;
		}
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		SingletonBehaviour<SkinBuyConfirmContentsView>.Instance.BuyYellConfirm();
	}

	public void OnBuyPurchasedConfirm(){
		if( !( CheckTransition( true ) ) ) {
			return;
		}
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		SingletonBehaviour<SkinBuyConfirmContentsView>.Instance.BuyPurchasedConfirm();
	}

	public void OnYellUnlock(){
		// 遷移中であれば操作を受け付けない.
		if( !( CheckTransition( true ) ) ) {
			return;
		}
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		SingletonBehaviour<SkinBuyConfirmContentsView>.Instance.BuyYell();
		// After the yell purchase, the skin list and the yell count display are refreshed, then
		// the popup closes.
		SingletonBehaviour<StageSelectConfirmContentsView>.Instance.InitSkinSelectContents();
		SingletonBehaviour<StageSelectContentsView>.Instance.YellCountEffect();
		Close();
	}

	public void OnPurchaseUnlock(){
		// 遷移中であれば操作を受け付けない.
		if( !( CheckTransition( true ) ) ) {
			return;
		}
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		// The input block is shown before the purchase starts, and this handler leaves the popup
		// open.
		SingletonBehaviour<SkinBuyConfirmContentsView>.Instance.SetActiveBuyProcessInputBlockObj();
		SingletonBehaviour<SkinBuyConfirmContentsView>.Instance.BuyPurchased();
	}

	public void OnOpenTermUrl() {
        // 遷移中であれば操作を受け付けない.
        if( !( CheckTransition( true ) ) ) {
            return;
        }
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		// Opens the fixed terms page in the external browser.
		Application.OpenURL("http://terms.example/_cms-resource_/acceptable_use_policy/acceptable_use_policy_top.html");
	}

	public void OnOpenSpecifiedCommercialTransactions() {
        // 遷移中であれば操作を受け付けない.
        if( !( CheckTransition( true ) ) ) {
            return;
        }
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		// Opens the fixed commercial transactions page in the same way.
		Application.OpenURL("http://terms.example/_cms-resource_/acceptable_use_policy/tokusyouhou.html");
	}
	// ポップアップを閉じる.
	public void Close() {
		// Closes through the inherited OnClose with fixed flags.
		OnClose( false, true, false );
	}

}
