/*
 * Builds the confirmation shown when racks run short. Init offers unlocking a rack with yell or
 * with a purchase and remembers each target rack index. The buttons call YellUnlock,
 * CreateRackUnlockConfirmPopup or DestroyPopup. YellUnlock and DestroyPopup both end by saving the
 * earned result through MainGameResultContensView.
 */
using Dortefen.Localize;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// リザルトゲーム部分
/// </summary>
public class ResultGetCdConfirmContentsView : SingletonBehaviour<ResultGetCdConfirmContentsView>
{
	/// <summary>
	/// 自身を削除する親オブジェクト
	/// </summary>
	public GameObject destroyPopupBaseObj = null;

	/// <summary>
	/// 内容テキスト
	/// </summary>
	public Text descriptionText = null;

	/// <summary>
	/// エールの値段テキスト
	/// </summary>
	public Text yellPriceText = null;

	/// <summary>
	/// 購入値段テキスト
	/// </summary>
	public Text purchasePriceText = null;

	/// <summary>
	/// エール値段の親オブジェ
	/// </summary>
	public GameObject yellPriceBaseObj = null;

	/// <summary>
	/// 購入値段の親オブジェ
	/// </summary>
	public GameObject purchasePriceBaseObj = null;

	public Button yellUnlockButton = null;
	public Button purchaseUnlockButton = null;


	/// <summary>
	/// 解除を行うラック番号
	/// </summary>
	private int yellUnlockTargetRackIndex = -1;
	/// <summary>
	/// Both indices stay -1 when Init finds no rack for that kind of unlock.
	/// </summary>
	private int purchaseUnlockTargetRackIndex = -1;


	void Start()
	{
		Init();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		//----- 説明文セット.
		string s = Localization.Get("sales_rack_extend_confirm");
		s = string.Format(s, UserData.YellCount.ToString());
		descriptionText.text = s;

		//----- エールによるラック解除.
		KeyValuePair<int, int> yellUnlockData = CdSalesDataManager.GetYellUnlockRackInfo();
		// A default pair, with key and value 0, is read as no rack available for yell.
		if (!yellUnlockData.Equals(
			default(KeyValuePair<int, int>)))
		{
			yellPriceBaseObj.SetActive(true);
			yellPriceText.text = yellUnlockData.Value.ToString();

			// 解除の対象となるラックの番号を取得
			yellUnlockTargetRackIndex = yellUnlockData.Key;

			// ユーザのエールが解除に必要なエール以上ならば
			if (UserData.YellCount >= yellUnlockData.Value)
			{
				// The button is enabled only when the user's yell is at least the price; with 3000
				// yell and a 5000 price it stays disabled.
				yellUnlockButton.interactable = true;
			}
			else
			{
				yellUnlockButton.interactable = false;
			}
		}
		else
		{
			yellUnlockButton.interactable = false;
			yellPriceBaseObj.SetActive(false);
		}


		//----- マネーによるラック解除.
		KeyValuePair<int, InAppPurchaseManager.Rack> moneyUnlockData = CdSalesDataManager.GetMoneyUnlockRackInfo();
		// The same default-pair check applies to purchase unlocks; the price text is looked up
		// from GetMoneyUnlockRackInfos by the stored key.
		if (!moneyUnlockData.Equals(
			default(KeyValuePair<int, InAppPurchaseManager.Rack>)))
		{
			purchaseUnlockButton.interactable = true;

			purchasePriceBaseObj.SetActive(true);

			// 解除の対象となるラックの番号を取得
			purchaseUnlockTargetRackIndex = moneyUnlockData.Key;

			// 値段を表示する.
			purchasePriceText.text = SingletonBehaviour<InAppPurchaseManager>.Instance.GetLocalizePriceRack(
				CdSalesDataManager.GetMoneyUnlockRackInfos()[purchaseUnlockTargetRackIndex]);
		}
		else
		{
			purchaseUnlockButton.interactable = false;
			purchasePriceBaseObj.SetActive(false);

			// In official mode, the purchase button is hidden entirely when no purchase unlock
			// exists, not just disabled.
			if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() == true)
			{
				purchaseUnlockButton.gameObject.SetActive(false);
			}
		}
	}

	public void YellUnlock()
	{
		//----- ラック解除処理.
		bool isSuccessd = CdSalesDataManager.UnlockRackData(yellUnlockTargetRackIndex);

		MainGameResultContensView.Instance.SaveGetCdSalesDataListAndMusicUserData();
	}

	public void CreateRackUnlockConfirmPopup()
	{
		var uiobj = PopupManager.CreatePopup("UI_Popup_RackUnlockConfirm", false);
		RackUnlockConfirmContentsView itemView = uiobj.GetComponent<RackUnlockConfirmContentsView>();
		// Passes the purchase target index, which is -1 if Init found no purchase unlock.
		itemView.Init(purchaseUnlockTargetRackIndex, true);
	}

	public void DestroyPopup()
	{
		// The result is saved before the popup is cleared by its base object's name.
		MainGameResultContensView.Instance.SaveGetCdSalesDataListAndMusicUserData();

		PopupManager.ClearPopup(destroyPopupBaseObj.name);
	}
}
