/*
 * Manages banner, interstitial and rectangle ads through the nend plugin, with a product and a
 * test object for each. Init deactivates every ad object, then activates those of the current
 * AdMode and caches their NendAdBanner components. The show and hide methods use those cached
 * components, so in Product or Test mode Init must run before them. Dummy and None activate
 * nothing, and showing or hiding in those modes only toggles the interstitial window. While the
 * static canRequest is false, Init and every show and hide path return at once.
 */
using NendUnityPlugin.AD;
using Dortefen.Analytics;
using UnityEngine;
using Dortefen.Util;
using UnityEngine.UI;
public class NendAdManager : SingletonBehaviour<NendAdManager>
{
	/// <summary>
	/// A shared static switch: when false, the ad methods here and the native ad views return
	/// without doing anything.
	/// </summary>
	public static bool canRequest = true;
	public enum AdMode
	{
		Product,
		Test,
		Dummy,
		None,
	}

	/// <summary>
	/// Chooses which set of ad objects Init activates and which set the show and hide methods use.
	/// </summary>
	[SerializeField]
	AdMode nowAdMode;

	[Header("Banner")]
	[SerializeField]
	GameObject nendProductBannerObject;
	NendAdBanner nendProductBanner;
	[SerializeField]
	GameObject nendTestBannerObject;
	NendAdBanner nendTestBanner;

	[Header("Interstitial(Banner)")]
	[SerializeField]
	GameObject nendProductInterstitialBannerObject;
	NendAdBanner nendProductInterstitialBanner;
	[SerializeField]
	GameObject nendTestInterstitialBannerObject;
	NendAdBanner nendTestInterstitialBanner;
	public GameObject interstitialWindowObj;

	[Header("Rectangle")]
	[SerializeField]
	GameObject nendProductRectangleObject;
	NendAdBanner nendProductRectangle;
	[SerializeField]
	GameObject nendTestRectangleObject;
	NendAdBanner nendTestRectangle;

	public void Init()
	{
		if (!canRequest)
			return;
		
		// Everything is deactivated first, so calling Init after a mode change leaves only the new
		// mode's objects active.
		nendProductBannerObject.SetActive(false);
		nendTestBannerObject.SetActive(false);
		nendProductInterstitialBannerObject.SetActive(false);
		nendTestInterstitialBannerObject.SetActive(false);
		nendProductRectangleObject.SetActive(false);
		nendTestRectangleObject.SetActive(false);
		interstitialWindowObj.SetActive(false);

		switch (nowAdMode)
		{
			case AdMode.Product:
				nendProductBannerObject.SetActive(true);
				nendProductBanner = nendProductBannerObject.GetComponent<NendAdBanner>();
				nendProductInterstitialBannerObject.SetActive(true);
				nendProductInterstitialBanner = nendProductInterstitialBannerObject.GetComponent<NendAdBanner>();
				nendProductRectangleObject.SetActive(true);
				nendProductRectangle = nendProductRectangleObject.GetComponent<NendAdBanner>();
				break;
			case AdMode.Test:
				nendTestBannerObject.SetActive(true);
				nendTestBanner = nendTestBannerObject.GetComponent<NendAdBanner>();
				nendTestInterstitialBannerObject.SetActive(true);
				nendTestInterstitialBanner = nendTestInterstitialBannerObject.GetComponent<NendAdBanner>();
				nendTestRectangleObject.SetActive(true);
				nendTestRectangle = nendTestRectangleObject.GetComponent<NendAdBanner>();
				break;
		}
	}

	public void ShowBanner()
	{
		if (!canRequest)
			return;
		
		switch (nowAdMode)
		{
			case AdMode.Product:
				nendProductBanner.Show();
				break;
			case AdMode.Test:
 				nendTestBanner.Show();
				break;
		}
	}

	public void HideBanner()
	{
		if (!canRequest)
			return;
		
		switch (nowAdMode)
		{
			case AdMode.Product:
				nendProductBanner.Hide();
				break;
			case AdMode.Test:
				nendTestBanner.Hide();
				break;
		}
	}

	public void ShowInterstitial()
	{
		ShowInterstitialBanner();
	}

	public void HideInterstitial()
	{
		HideInterstitialBanner();
	}

	void ShowInterstitialBanner()
	{
		if (!canRequest)
			return;
		
		switch (nowAdMode)
		{
			case AdMode.Product:
				nendProductInterstitialBanner.Show();
				break;
			case AdMode.Test:
				nendTestInterstitialBanner.Show();
				break;
		}
		// The window is shown in every mode, including Dummy and None, as long as canRequest is
		// true.
		interstitialWindowObj.SetActive(true);
	}

	void HideInterstitialBanner()
	{
		if (!canRequest)
			return;
		
		switch (nowAdMode)
		{
			case AdMode.Product:
				nendProductInterstitialBanner.Hide();
				break;
			case AdMode.Test:
				nendTestInterstitialBanner.Hide();
				break;
		}
		interstitialWindowObj.SetActive(false);
	}

	public void ShowRectangle()
	{
		if (!canRequest)
			return;
		
		switch (nowAdMode)
		{
			case AdMode.Product:
				nendProductRectangle.Show();
				break;
			case AdMode.Test:
				nendTestRectangle.Show();
				break;
		}
	}

	public void HideRectangle()
	{
		if (!canRequest)
			return;
		
		switch (nowAdMode)
		{
			case AdMode.Product:
				nendProductRectangle.Hide();
				break;
			case AdMode.Test:
				nendTestRectangle.Hide();
				break;
		}
	}

	public AdMode GetAdMode()
	{
		return nowAdMode;
	}

	/// <summary>
	/// Only records the mode. The active objects and the cached components follow it only after
	/// Init runs again.
	/// </summary>
	public void SetAdMode(AdMode mode)
	{
		nowAdMode = mode;
	}
}
