/*
 * Maps rack and skin enum values to store product IDs and runs purchases through the Android
 * billing plugin. InitStore must run first: it fills the static ID maps from the serialized arrays
 * and registers every product, and it connects to the store when requests are allowed.
 * storeKitInitFlg becomes true only once product details have loaded, or straight away when
 * requests are off. Buy and restore calls then go either to the store or, with requests off,
 * unlock content directly. Every unlock goes through UnlockProducts, and callers learn the outcome
 * through the static closeAfterUnityEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;

using Dortefen.PageFlow;

public class InAppPurchaseManager : SingletonBehaviour<InAppPurchaseManager> {

	//buying result
	public class CloseAfterUnityEvent:UnityEngine.Events.UnityEvent<bool>{}

	//購入の詳細を表示するテキスト
	private Text debugText;

	//棚
	private static Dictionary<Rack, string> rackProductIds = new Dictionary<Rack, string>();
	
	//衣装
	private static Dictionary<Skin, string> skinProductIds = new Dictionary<Skin, string>();

	//products text
	public enum Rack{
		/// <summary>
		/// Declaration order matches the ID array index: Rack1 pairs with element 0 of the rack
		/// arrays.
		/// </summary>
		Rack1 = 0,
		Rack2 = 1,
		Rack3 = 2
	}

	//products text
	public enum Skin{
		/// <summary>
		/// Skin02 pairs with element 0, through Skin12 with element 10, which fills all 11 entries
		/// of the skin arrays.
		/// </summary>
		Skin02 = 0,
		Skin03 = 1,
		Skin04 = 2,
		Skin05 = 3,
		Skin06 = 4,
		Skin07 = 5,
		Skin08 = 6,
		Skin09 = 7,
		Skin10 = 8,
		Skin11 = 9,
		Skin12 = 10
	}

	//GooglePlay　棚の商品ID
	public string[] googlePlayRackProductIds = new string[3];

	//GooglePlay　スキンの商品ID
	public string[] googlePlaySkinProductIds = new string[11];

	//iTunes　棚の商品ID
	public string[] itunesConnectRackProductIds = new string[3];

	//iTunes　スキンの商品ID
	public string[] itunesConnectSkinProductIds = new string[11];

	//デバッグ　GooglePlay　棚の商品ID
	public string[] debugGooglePlayRackProductIds = new string[3];

	//デバッグ　GooglePlay　スキンの商品ID
	public string[] debugGooglePlaySkinProductIds = new string[11];

	//デバッグ　iTunes　棚の商品ID
	public string[] debugItunesConnectRackProductIds = new string[3];

	//デバッグ　iTunes　スキンの商品ID
	public string[] debugItunesConnectSkinProductIds = new string[11];

	//SSSDKとストアが初期化完了した
	public static bool storeKitInitFlg = false;

	/// <summary>
	/// 課金処理完了後に呼び出されるイベント
	/// </summary>
	public static CloseAfterUnityEvent closeAfterUnityEvent = null;

	//リクエスト可能かどうか
	private bool canRequest = true;
	
	/// <summary>
	/// When false, buys and restores skip the store and unlock content locally, and prices fall
	/// back to the default strings.
	/// </summary>
	public bool CanRequest
	{
		get{ return canRequest; }
		set{ canRequest = value; }
	}

	//ストア初期化
	public void InitStore (bool isDebug = false) {
		// Cleared first, so buys and restores show the failure dialog until initialisation
		// completes.
		storeKitInitFlg = false;

		string[] rackProductIdData;
		string[] skinProductIdData;

		// The debug flag chooses between the debug and release arrays, and only the Google Play
		// arrays are read.
		if( isDebug ){
			rackProductIdData = debugGooglePlayRackProductIds;
			skinProductIdData = debugGooglePlaySkinProductIds;
		}else{
			rackProductIdData = googlePlayRackProductIds;
			skinProductIdData = googlePlaySkinProductIds;
		}

		//棚
		int ctRacki = 0;
		// Enum.GetValues returns values in ascending order, so the nth Rack takes element n of the
		// array. The array must hold at least as many entries as the enum, and Add throws on a key
		// that is already present in the static map.
		foreach (Rack i in System.Enum.GetValues(typeof(Rack))) {
			rackProductIds.Add(i, rackProductIdData[ctRacki]);
			ctRacki++;
		}
		//衣装
		int ctSkini = 0;
		// Same pairing for skins: Skin05, value 3, takes element 3.
		foreach (Skin i in System.Enum.GetValues(typeof(Skin))) {
			skinProductIds.Add(i, skinProductIdData[ctSkini]);
			ctSkini++;
		}

		//棚
		foreach (var rackProductId in rackProductIdData) {
			// Products are registered with the plugin even when requests are off.
			AndroidInAppPurchaseManager.Instance.AddProduct(rackProductId);
		}

		//衣装
		foreach (var skinProductId in skinProductIdData) {
			AndroidInAppPurchaseManager.Instance.AddProduct(skinProductId);
		}

		if(CanRequest){
			//イベントを登録
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
			
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

			//ストアに接続
			AndroidInAppPurchaseManager.Instance.LoadStore ();
		}else{
			// Without store requests the manager is ready at once, so buys take the local unlock
			// path.
			storeKitInitFlg = true;
		}
	}

	/// <summary>
	/// 棚の商品購入
	/// </summary>
	public void BuyRackProducts (Rack rack) {
		string productId = string.Empty;
		// An unmapped rack leaves the ID empty, and BuyProducts is still called with it.
		if (rackProductIds.ContainsKey (rack)) {
			productId = rackProductIds [rack];
		}

		BuyProducts (productId);
	}

	/// <summary>
	/// スキンの商品購入
	/// </summary>
	public void BuySkinProducts (Skin skin) {
		string productId = string.Empty;
		if (skinProductIds.ContainsKey (skin)) {
			productId = skinProductIds [skin];
		}
		
		BuyProducts (productId);
	}

	/// <summary>
	/// 商品購入
	/// </summary>
	/// <param name="productId">コンテンツID</param>
	private void BuyProducts(string productId){
		// There are three outcomes: a store purchase, a local unlock reported as success, or a
		// failure dialog reported as false when the store is not ready.
		if (storeKitInitFlg) {
			if(CanRequest){
				// The result arrives later through OnProductPurchased, which fires
				// closeAfterUnityEvent.
				AndroidInAppPurchaseManager.Instance.Purchase(productId);
			}else{
				//ロック解除
				UnlockProducts(productId);

				//戻る処理
				if( closeAfterUnityEvent != null ){
					closeAfterUnityEvent.Invoke( true );
				}
			}
		} else {
			// The dialog is created first so that the DialogPopup instance exists before
			// ShowDialog is called.
			PopupManager.CreatePopup("UI_Popup_CommonDialog");
			SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK, "購入処理に失敗しました", "購入失敗");
			if( closeAfterUnityEvent != null ){
				closeAfterUnityEvent.Invoke( false );
			}
		}
	}

	/// <summary>
	/// 棚or衣装の解除
	/// </summary>
	/// <param name="pId">product id</param>
	private static void UnlockProducts(string pId){
		
		string productName = string.Empty;
		
		//棚
		if (rackProductIds.ContainsValue (pId)) {

			// Picks the first enumerated pair whose value equals pId.
			Rack productKey = rackProductIds.First (x => x.Value == pId).Key;

			// Rack1, Rack2 and Rack3 unlock rack numbers 6, 7 and 8; the initial 1 stays only for
			// a value outside the enum.
			int productNo = 1;
			switch (productKey) {
			case Rack.Rack1:
				productNo = 6;
				break;
			case Rack.Rack2:
				productNo = 7;
				break;
			case Rack.Rack3:
				productNo = 8;
				break;
			}
		
			//棚の開放
			CdSalesDataManager.UnlockRackData(productNo);
				
			Debug.Log("棚アンロック成功:" + pId);

		}

		//衣装
		if (skinProductIds.ContainsValue (pId)) {
			// An ID found in both maps unlocks both a rack and a skin.
			Skin productKey = skinProductIds.First (x => x.Value == pId).Key;

			// Each skin number matches the digits in the enum name, so Skin07 unlocks skin 7; the
			// second argument passed below is false.
			int productNo = 1;
			switch (productKey) {
			case Skin.Skin02:
				productNo = 2;
				break;
			case Skin.Skin03:
				productNo = 3;
				break;
			case Skin.Skin04:
				productNo = 4;
				break;
			case Skin.Skin05:
				productNo = 5;
				break;
			case Skin.Skin06:
				productNo = 6;
				break;
			case Skin.Skin07:
				productNo = 7;
				break;
			case Skin.Skin08:
				productNo = 8;
				break;
			case Skin.Skin09:
				productNo = 9;
				break;
			case Skin.Skin10:
				productNo = 10;
				break;
			case Skin.Skin11:
				productNo = 11;
				break;
			case Skin.Skin12:
				productNo = 12;
				break;
			}
			
			//スキンの開放
			SkinUserDataManager.AddUserUnlockSkinData(productNo, false);
			
			Debug.Log("スキンアンロック成功:" + pId);
		}
	}


	/// <summary>
	/// 購入済みのアイテムを復元
	/// </summary>
	public void RestorePurchases () {
		// With the store active nothing happens here and no event fires; UpdateStoreData unlocks
		// owned items once the store has loaded.
		if (storeKitInitFlg) {
			if( CanRequest ){
				//Do Nothing
			}else{
				//棚・スキン すべてロック解除
				foreach(KeyValuePair<Rack, string> item in rackProductIds){
					// With requests off, every mapped rack and skin is unlocked and success is
					// reported.
					UnlockProducts(item.Value);
				}
				foreach(KeyValuePair<Skin, string> item in skinProductIds){
					UnlockProducts(item.Value);
				}

				//戻る処理
				if( closeAfterUnityEvent != null ){
					closeAfterUnityEvent.Invoke( true );
				}
			}
		} else {
			PopupManager.CreatePopup("UI_Popup_CommonDialog");
			SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK, "復元処理に失敗しました", "復元失敗");
			if( closeAfterUnityEvent != null ){
				closeAfterUnityEvent.Invoke( false );
			}
		}
	}

	//棚の値段を取得(ローカライズ付き)
	public string GetLocalizePriceRack (Rack rack) {
		string productId = string.Empty;
		if (rackProductIds.ContainsKey (rack)) {
			productId = rackProductIds [rack];
		}
		// The fallback string is returned when no store price is available.
		return GetLocalizePrice( productId, "￥ 120" );
	}

	//スキンの値段を取得(ローカライズ付き)
	public string GetLocalizePriceSkin (Skin skin) {
		string productId = string.Empty;
		if (skinProductIds.ContainsKey (skin)) {
			productId = skinProductIds [skin];
		}
		return GetLocalizePrice( productId, "￥ 240" );
	}

	// ローカライズ済みの値段を取得
	private string GetLocalizePrice(string productId, string defaultPrice = ""){
		string localizePrice = defaultPrice;

		// Prices are read from the store only when it is ready and requests are on; otherwise, or
		// when the product has no details, the default is kept.
		if (storeKitInitFlg && CanRequest) {
			GoogleProductTemplate product = AndroidInAppPurchaseManager.instance.Inventory.GetProductDetails (productId);
			if (product != null) {
				localizePrice = product.LocalizedPrice;
			}
		}
		Debug.Log("product price:" + localizePrice);
		return localizePrice;
	}

	//--------------------------------------
	// EVENTS
	//--------------------------------------

	private static void OnBillingConnected(BillingResult result) {
		// Each handler detaches itself on its first call, so it runs once for each subscription.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if(result.isSuccess) {
			//Store connection is Successful. Next we loading product and customer purchasing details
			AndroidInAppPurchaseManager.Instance.RetrieveProducDetails();
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
		} 
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);
		
	}

	private static void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

		//check for errors

		if (result.isSuccess) {

			UpdateStoreData();
			// Set only after owned items have been restored; on failure the flag stays false, so
			// later buys show the failure dialog.
			storeKitInitFlg = true;

		} else {
			Debug.Log ("ストア情報の取得処理に失敗しました");
			Debug.Log("Connection Responce" + result.response.ToString() + " " + result.message);
		}
	}

	//検索後に価格情報の更新
	private static void UpdateStoreData() {
		foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.instance.Inventory.Products) {
			Debug.Log("Loaded product: " + product.Title + product.SKU);
		}

		//リストア処理
		foreach(KeyValuePair<Rack, string> item in rackProductIds){
			// Every mapped rack or skin that the store reports as purchased is unlocked again on
			// each successful initialisation.
			if (AndroidInAppPurchaseManager.instance.Inventory.IsProductPurchased (item.Value)) {
				Debug.Log ("google play restore! : " + item.Value);
				UnlockProducts (item.Value);
			}
		}
		foreach(KeyValuePair<Skin, string> item in skinProductIds){
			if (AndroidInAppPurchaseManager.instance.Inventory.IsProductPurchased (item.Value)) {
				Debug.Log ("google play restore! : " + item.Value);
				UnlockProducts (item.Value);
			}
		}
	}

	//購入時の処理
	private static void OnProductPurchased(BillingResult result) {
		// On success the purchased SKU is unlocked; on failure a dialog is shown.
		if(result.isSuccess) {
			//製品の初期化
			UnlockProducts(result.purchase.SKU);
		} else {
			PopupManager.CreatePopup("UI_Popup_CommonDialog");
			SingletonBehaviour<DialogPopup>.Instance.ShowDialog(DialogPopup.DialogButtonKind.OK, "購入処理に失敗しました", "購入失敗");
			Debug.Log ("購入処理に失敗しました");
		}

		//戻る処理
		if( closeAfterUnityEvent != null ){
			// The listener receives the billing result in both cases.
			closeAfterUnityEvent.Invoke( result.isSuccess );
		}

		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
		Debug.Log (result.purchase.originalJson);
	}

	//購入が消費されたとき
	private static void OnProductConsumed(BillingResult result) {
	}
}
