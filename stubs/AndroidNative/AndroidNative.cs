// Stand-in for the Android native plug-in (billing, local notifications, popups, Google Play).
// Billing answers unpaid: the store connects, no product is purchased, and a purchase fails.
// Only a test's own call (TestReportPurchase) makes it report a purchase.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Stubs;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null) _instance = (T)FindObjectOfType(typeof(T));
			if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }
}

public class BillingResult
{
	public BillingResult(int response, string message, GooglePurchaseTemplate purchase = null)
	{
		this.response = response;
		this.message = message;
		this.purchase = purchase ?? new GooglePurchaseTemplate();
	}
	public int response { get; private set; }
	public string message { get; private set; }
	public bool isSuccess { get { return response == 0; } }
	public GooglePurchaseTemplate purchase { get; private set; }
}

public class GooglePurchaseTemplate
{
	public string SKU = "";
	public string originalJson = "";
}

public class GoogleProductTemplate
{
	public string SKU;
	public string Title;
	public string LocalizedPrice;
}

public class AndroidInventory
{
	internal readonly List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	internal readonly HashSet<string> purchased = new HashSet<string>();

	public List<GoogleProductTemplate> Products { get { return products; } }
	public GoogleProductTemplate GetProductDetails(string sku) { return products.Find(p => p.SKU == sku); }
	public bool IsProductPurchased(string sku) { return purchased.Contains(sku); }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	public const int ResponseOk = 0;
	public const int ResponseServiceUnavailable = 2;

	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;

	readonly List<string> skus = new List<string>();
	public AndroidInventory Inventory { get; private set; } = new AndroidInventory();

	public void AddProduct(string sku) { skus.Add(sku); StubCalls.Record("billing.AddProduct " + sku); }

	public void LoadStore()
	{
		StubCalls.Record("billing.LoadStore");
		// Raised synchronously inside LoadStore and always as a success, so a handler subscribed
		// after this call never hears of the setup.
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(ResponseOk, "Setup successful."));
	}

	/// <summary>Answers in the next frame: no product details come without network, and nothing is purchased.</summary>
	public void RetrieveProducDetails()
	{
		StubCalls.Record("billing.RetrieveProducDetails");
		StartCoroutine(Raise(() => ActionRetrieveProducsFinished, new BillingResult(ResponseOk, "Inventory refreshed.")));
	}

	/// <summary>Unpaid: the purchase fails in the next frame.</summary>
	public void Purchase(string sku)
	{
		StubCalls.Record("billing.Purchase " + sku);
		StartCoroutine(Raise(() => ActionProductPurchased, new BillingResult(ResponseServiceUnavailable, "Billing service unavailable.", new GooglePurchaseTemplate { SKU = sku })));
	}

	/// <summary>For tests only: the store reports a completed purchase of this product.</summary>
	public void TestReportPurchase(string sku)
	{
		Inventory.purchased.Add(sku);
		if (ActionProductPurchased != null) ActionProductPurchased(new BillingResult(ResponseOk, "Purchased.", new GooglePurchaseTemplate { SKU = sku, originalJson = "{\"productId\":\"" + sku + "\"}" }));
	}

	IEnumerator Raise(Func<Action<BillingResult>> handler, BillingResult result)
	{
		yield return null;
		Action<BillingResult> h = handler();
		if (h != null) h(result);
	}
}

public class AndroidNotificationBuilder
{
	public AndroidNotificationBuilder(int id, string title, string message, int time)
	{
		Id = id; Title = title; Message = message; Time = time;
	}
	public int Id { get; private set; }
	public string Title { get; private set; }
	public string Message { get; private set; }
	public int Time { get; private set; }
	public string IconName { get; private set; }
	public string LargeIcon { get; private set; }
	public void SetIconName(string name) { IconName = name; }
	public void SetLargeIcon(string name) { LargeIcon = name; }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	int lastId;
	public readonly List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();

	public int GetNextId { get { return ++lastId; } }

	public int ScheduleLocalNotification(AndroidNotificationBuilder builder)
	{
		scheduled.Add(builder);
		// Nothing is posted to the device: the builder only waits in scheduled until
		// CancelAllLocalNotifications clears the list.
		StubCalls.Record("notification.Schedule " + builder.Time + " " + builder.Title);
		return builder.Id;
	}

	public void CancelAllLocalNotifications() { scheduled.Clear(); StubCalls.Record("notification.CancelAll"); }
}

public static class AN_PoupsProxy
{
	/// <summary>
	/// No dialog appears and okButtonText is ignored; only the title and message are recorded.
	/// </summary>
	public static void showMessage(string title, string message, string okButtonText) { StubCalls.Record("popup " + title + ": " + message); }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public void ShowAchievementsUI() { StubCalls.Record("googleplay.ShowAchievementsUI"); }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public void disconnect() { StubCalls.Record("googleplay.disconnect"); }
}
