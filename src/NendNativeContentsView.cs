/*
 * Loads a nend native ad into a text and a raw image and scrolls the text in a loop. Show picks a
 * client based on NendAdManager's AdMode; Dummy and None only switch objects and load nothing. It
 * then requests an ad, writes the PR label and promotion name, loads the image in a coroutine and
 * registers both views with the ad. One frame after a successful load, the text is reset, and one
 * frame after that a looping horizontal tween starts. Nothing happens while
 * NendAdManager.canRequest is false.
 */
using System.Collections;
using System.Collections.Generic;
using NendUnityPlugin.AD.Native;
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Util;

public class NendNativeContentsView : MonoBehaviour 
{
	INativeAdClient m_AdClient;

	const string androidProductionSpotId = "YOUR_ANDROID_PRODUCTION_SPOT_ID";
	const string androidProductionApiKey = "YOUR_ANDROID_PRODUCTION_API_KEY";
	const string androidTestSpotId = "YOUR_ANDROID_TEST_SPOT_ID";
	const string androidTestApiKey = "YOUR_ANDROID_TEST_API_KEY";
	const string iosProductionSpotId = "YOUR_IOS_PRODUCTION_SPOT_ID";
	const string iosProductionApiKey = "YOUR_IOS_PRODUCTION_API_KEY";
	const string iosTestSpotId = "YOUR_IOS_TEST_SPOT_ID";
	const string iosTestApiKey = "YOUR_IOS_TEST_API_KEY";

	public Text prText;
	public RawImage adImage;

	[SerializeField]
	bool automaticLoad;

	[SerializeField]
	GameObject nativeAdObject;

	[SerializeField]
	GameObject dummyAdImageObject;

	Vector3 defaultPos;

	void Start() 
	{
		if (!NendAdManager.canRequest)
			return;
		
		if(automaticLoad)
		{
			Show();
		}
	}

	public void Show()
	{
		if (!NendAdManager.canRequest)
			return;
				
		// Saved here so that each scroll restart puts the text back at this spot.
		defaultPos = prText.transform.localPosition;
			
		if(SetAdClient())
		{
			LoadAd();
		}
	}

	void LoadAd()
	{
		m_AdClient.LoadNativeAd((ad, code, message) => 
		{
			// A null ad means loading failed: only the code and message are logged, and the views
			// are left unchanged.
			if (ad != null)
			{
				Debug.Log(ad.ShortText);
				Debug.Log(ad.LongText);
				Debug.Log(ad.PromotionName);
				prText.text = "【" + ad.GetAdvertisingExplicitlyText(AdvertisingExplicitly.PR) + "】" + ad.PromotionName;

				StartCoroutine(ad.LoadAdImage(texture =>
					adImage.texture = texture)
				);

				ad.Activate(adImage.gameObject, prText.gameObject);

				CallWaitForOneFrame(() =>
				{
					DescriptionMoveStart();
				});
			}
			else
			{
				Debug.Log(string.Format("Failed to load ad. code = {0}, message = {1}", code, message));
			}
		});
	}


	bool SetAdClient()
	{
		bool result = false;

		switch (SingletonBehaviour<NendAdManager>.Instance.GetAdMode())
		{
			case NendAdManager.AdMode.Product:
				nativeAdObject.SetActive(true);
				dummyAdImageObject.SetActive(false);
				
				m_AdClient = NativeAdClientFactory.NewClient(androidProductionSpotId, androidProductionApiKey);
				result = true;
				break;
			case NendAdManager.AdMode.Test:
				nativeAdObject.SetActive(true);
				dummyAdImageObject.SetActive(false);
				
				m_AdClient = NativeAdClientFactory.NewClient(androidTestSpotId, androidTestApiKey);
				result = true;
				break;
			case NendAdManager.AdMode.Dummy:
				nativeAdObject.SetActive(false);
				dummyAdImageObject.SetActive(true);
				break;
			case NendAdManager.AdMode.None:
				nativeAdObject.SetActive(false);
				dummyAdImageObject.SetActive(false);
				break;
		}

		return result;
	}

	void DescriptionMoveStart()
	{
		// The tween moves the text left by its full width at about 90 units per second, rounded up
		// to whole seconds. For example, a 200-wide text takes ceil(2.22) = 3 seconds, after a 2
		// second delay, and then loops.
		float textWidth = prText.GetComponent<RectTransform> ().sizeDelta.x;
		// Stopping any running tween and resetting the position keeps repeated calls from stacking
		// moves or starting from a shifted spot.
		iTween.Stop(prText.gameObject);
		prText.transform.localPosition = defaultPos;

		CallWaitForOneFrame(() =>
		{
			iTween.MoveTo(prText.gameObject, iTween.Hash(
				"x", defaultPos.x + -textWidth,
				"easeType", iTween.EaseType.linear,
				"time", Mathf.CeilToInt(textWidth / 90),
				"delay", 2f,
				"loopType", iTween.LoopType.loop,
				"islocal", true));
		});		
	}

	IEnumerator DoCallWaitForOneFrame(System.Action act)
	{
		yield return 0;
		act();
	}

	void CallWaitForOneFrame(System.Action act)
	{
		StartCoroutine(DoCallWaitForOneFrame(act));
	}
}
