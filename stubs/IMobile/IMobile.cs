// Stand-in for the i-mobile ad SDK: requests are recorded and, with no network, never answered.
using System;
using UnityEngine;
using Stubs;

public class IMobileNativeAdParams
{
	public int requestAdCount;
	public bool nativeImageGetFlag;
}

public class IMobileNativeAdObject
{
	public string AdDescription { get; set; }
	public Texture2D AdImage { get; set; }
	/// <summary>
	/// Empty: no listener is registered, unlike the SDK.
	/// </summary>
	public void setClickListener(GameObject target) { }
}

public static class IMobileSdkAdsUnityPlugin
{
	static int nextId;

	public static void registerInline(string publisherId, string mediaId, string spotId) { StubCalls.Record("imobile.registerInline " + spotId); }
	public static void start(string spotId) { StubCalls.Record("imobile.start " + spotId); }

	public static int getNativeAdData(string spotId, IMobileNativeAdParams adParams, Action<IMobileNativeAdObject[]> onLoaded, bool flag)
	{
		StubCalls.Record("imobile.getNativeAdData " + spotId);
		return ++nextId;
	}

	public static void destroyReciever(int adViewId) { StubCalls.Record("imobile.destroyReciever " + adViewId); }
}
