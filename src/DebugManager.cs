using UnityEngine;

/// <summary>
/// The switches set in the inspector of the first scene.
/// </summary>
public class DebugManager : SingletonBehaviour<DebugManager> {
	public bool officialMode = false;
	public bool reviewMode = false;
	public bool debugMode = false;
	public bool allwaysSkipStory = false;

	public bool useGameCenter = true;
	public bool useAppPurchase = true;
	public bool useAnalytics = true;
	public bool useLobiCommunity = false;

	//キートークモード
	public bool isKeyTalkMode = false;
	public bool isCdCollectionComplete = false;
	public bool isFullComboClear = false;
	public bool isSkipTutorial = false;
	public bool isNotificationFastMode = false;

	public bool IsOfficialMode() {
		return officialMode;
	}

	public bool IsReviewMode() {
		return reviewMode;
	}

	public bool IsDebugMode() {
		return debugMode;
	}

	public bool IsAllwaysSkipStory() {
		return allwaysSkipStory;
	}
}
