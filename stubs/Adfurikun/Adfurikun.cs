// Stand-in for the Adfurikun ad SDK: no network here, so no interstitial shows and no rewarded
// movie is ever prepared; calls are recorded.
using UnityEngine;
using Stubs;

public class AdfurikunUtility : MonoBehaviour
{
	public enum TestMode { PRODUCTION, TEST, DUMMY, DISABLE }

	static AdfurikunUtility instance;
	public static bool isInterSticialActive;

	public TestMode testMode = TestMode.PRODUCTION;

	public static AdfurikunUtility Instance
	{
		get
		{
			if (instance == null) instance = (AdfurikunUtility)FindObjectOfType(typeof(AdfurikunUtility));
			if (instance == null) instance = new GameObject("AdfurikunUtility").AddComponent<AdfurikunUtility>();
			return instance;
		}
	}

	public void showBannerAd(int index) { StubCalls.Record("adfurikun.showBannerAd " + index); }
	public void hideBannerAd(int index) { StubCalls.Record("adfurikun.hideBannerAd " + index); }
	public void showCustomSizeAd(int index) { StubCalls.Record("adfurikun.showCustomSizeAd " + index); }
	public void hideCustomSizeAd(int index) { StubCalls.Record("adfurikun.hideCustomSizeAd " + index); }
	public void showWallAd(GameObject callbackTarget) { StubCalls.Record("adfurikun.showWallAd"); }

	/// <summary>Nothing can be shown offline: the target hears at once that no ad was displayed.</summary>
	public void showIntersAd(GameObject callbackTarget, int index)
	{
		StubCalls.Record("adfurikun.showIntersAd " + index);
		isInterSticialActive = false;
		callbackTarget.SendMessage("AdfurikunIntersAdNotDisplayed", index);
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public GameObject callbackTarget { get; private set; }

	public void setMovieRewardSrcObject(GameObject target) { callbackTarget = target; StubCalls.Record("adfurikun.setMovieRewardSrcObject"); }
	public bool isPreparedMovieReward() { StubCalls.Record("adfurikun.isPreparedMovieReward"); return false; }
	public void playMovieReward() { StubCalls.Record("adfurikun.playMovieReward"); }
}
