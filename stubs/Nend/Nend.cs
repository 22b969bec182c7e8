// Stand-in for the nend ad SDK: no network here, so banners only record Show/Hide and a native ad
// load fails with a code and message.
using System;
using System.Collections;
using UnityEngine;
using Stubs;

namespace NendUnityPlugin.AD
{
	public class NendAdBanner : MonoBehaviour
	{
		public bool IsShown { get; private set; }
		public void Show() { IsShown = true; StubCalls.Record("nend.Show " + gameObject.name); }
		public void Hide() { IsShown = false; StubCalls.Record("nend.Hide " + gameObject.name); }
	}
}

namespace NendUnityPlugin.AD.Native
{
	public enum AdvertisingExplicitly { PR, Sponsored, AD, Promotion }

	public interface INativeAd
	{
		string ShortText { get; }
		string LongText { get; }
		string PromotionName { get; }
		string GetAdvertisingExplicitlyText(AdvertisingExplicitly type);
		IEnumerator LoadAdImage(Action<Texture2D> callback);
		void Activate(GameObject adImageObject, GameObject prTextObject);
	}

	public interface INativeAdClient
	{
		void LoadNativeAd(Action<INativeAd, int, string> callback);
	}

	public static class NativeAdClientFactory
	{
		/// <summary>
		/// apiKey is ignored, and spotId only labels the recorded call.
		/// </summary>
		public static INativeAdClient NewClient(string spotId, string apiKey) { return new OfflineClient(spotId); }

		class OfflineClient : INativeAdClient
		{
			readonly string spotId;
			public OfflineClient(string spotId) { this.spotId = spotId; }
			public void LoadNativeAd(Action<INativeAd, int, string> callback)
			{
				StubCalls.Record("nend.LoadNativeAd " + spotId);
				// Answers synchronously, inside LoadNativeAd, with a null ad rather than loading
				// later.
				callback(null, 600, "network not reachable");
			}
		}
	}
}
