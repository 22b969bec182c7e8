/*
 * Connects game code to a reward-video utility object found in the scene by name. Init registers
 * this GameObject with that utility as its callback source, but only in TEST or PRODUCT mode.
 * PlayAdMovie stores the caller's completion callbacks, saves the screen orientation and starts
 * playback only if an ad is prepared. The utility's status reports arrive in MovieRewardCallback,
 * which logs each one; on finish, failure or close it resets orientation, and on finish or failure
 * it calls the matching stored callback.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdfurikunMovieController : SingletonBehaviour<AdfurikunMovieController> {
	/// <summary>
	///  Scene state.
	/// </summary>
	enum SCENE_STATE
	{
		MAIN = 0,
		QUIT_WAIT,
		QUIT,
		END,
	};
	public enum TestMode{
		// Testモード
		TEST,
		// Productionモード
		PRODUCT,
		// null gameobject
		NONE,
		//次へ進みやすくするためのダミー
		DUMMY
	}
	private bool initialized = false;
	public TestMode testMode = TestMode.TEST;

	private string logText = string.Empty;


	/// <summary>
	/// Orientation saved just before playback, so MovieRewardCallback can put it back when the
	/// video ends.
	/// </summary>
	private ScreenOrientation nowScreenOrientation;

	/// <summary>
	/// These stay set after a callback fires; each PlayAdMovie call replaces them, even with null.
	/// </summary>
	private UnityEngine.Events.UnityAction closeAfterSuccessCallback = null;
	private UnityEngine.Events.UnityAction closeAfterFailedCallback = null;

	/// <summary>
	/// vars holds the status, ad name and ad network key in that order; the status must parse as an
	/// integer or int.Parse throws.
	/// </summary>
	void MovieRewardCallback(ArrayList vars){
		string result = vars [0].ToString ();
		int resultInt = int.Parse (result);
		string adName = vars [1].ToString ();
		string adKey = vars [2].ToString ();
		
		switch (resultInt)
		{
		case 0:
			addLog (string.Empty + adName + ":準備が未完了");
			break;
		case 1:
			addLog (string.Empty + adName + ":準備完了");
			break;
		case 2:
			addLog (string.Empty + adName + ":再生開始(" + adKey + ", " + ConvertAdNetworkKeyToCompanyName(adKey));
			break;
		case 3:
			addLog (string.Empty + adName + ":再生完了");
			Screen.orientation = nowScreenOrientation;
			Screen.orientation = ScreenOrientation.AutoRotation;
			if (closeAfterSuccessCallback != null) {
				closeAfterSuccessCallback();
			}
			break;
		case 4:
			addLog (string.Empty + adName + ":再生失敗");
			Screen.orientation = nowScreenOrientation;
			Screen.orientation = ScreenOrientation.AutoRotation;
			if (closeAfterFailedCallback != null) {
				closeAfterFailedCallback();
			}
			break;
		case 5:
			addLog (string.Empty + adName + ":動画を閉じた");
			Screen.orientation = nowScreenOrientation;
			Screen.orientation = ScreenOrientation.AutoRotation;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 初期化
	/// リスナー登録、動画プリロード、リワードテスト開始前に呼び出します
	/// </summary>
	public void Init() {

		// NONE and DUMMY return before registration, so the utility is never given this object as
		// its callback source.
		switch (testMode) {
		case TestMode.TEST:
		case TestMode.PRODUCT:
			break;
		case TestMode.NONE:
		case TestMode.DUMMY:
			return;
		}

		// 初期化完了
		initialized = true;

		// 動画リワード準備＆再生用object取得
		GameObject ob = GameObject.Find("AdfurikunMovieRewardUtility");
		AdfurikunMovieRewardUtility controller = ob.GetComponent<AdfurikunMovieRewardUtility>();
		// コールバック先指定
		controller.setMovieRewardSrcObject(gameObject);
		addLog("読込開始");
	}
	
	/**
	 * ログ追記
	 */
	void addLog(string str){
		// Each entry is prepended, so the newest line is first; for example, "ready" logged after
		// "loading" appears above it.
		logText = "<size=18>" + DateTime.Now.ToString("HH:mm:ss: ")  + str + "</size>\n" + logText;
	}

	/// <summary>
	/// Plays the ad movie.
	/// </summary>
	/// <param name="closeAfterSuccessCallback">Close after success callback.</param>
	/// <param name="closeAfterFailedCallback">Close after failed callback.</param>
	public void PlayAdMovie(UnityEngine.Events.UnityAction closeAfterSuccessCallback = null,  UnityEngine.Events.UnityAction closeAfterFailedCallback = null) {

		// リワードの結果を外から受け取る
		this.closeAfterSuccessCallback = closeAfterSuccessCallback;
		this.closeAfterFailedCallback = closeAfterFailedCallback;

		// 動画リワード準備＆再生用object取得
		GameObject ob = GameObject.Find("AdfurikunMovieRewardUtility");
		AdfurikunMovieRewardUtility controller = ob.GetComponent<AdfurikunMovieRewardUtility>();

		// If no ad is prepared, nothing plays and the stored callbacks wait for a later status
		// report.
		if(controller.isPreparedMovieReward())
		{
			// 最適広告を選択して再生
			System.GC.Collect();
			
			nowScreenOrientation = Screen.orientation;
			controller.playMovieReward();
		}
	}

	// Adnetworks keyをAdnetworkの社名に変換
	string ConvertAdNetworkKeyToCompanyName(string adnetworkKey) {
		// Maps the five known keys to display names; any other key, or an empty one, gets the
		// fallback text.
		switch(adnetworkKey) {
		case "6000": return "AppLovin";
		case "6001": return "Unity Ads";
		case "6002": return "AdColony";
		case "6004": return "maio";
		case "6006": return "Vungle";
		default:
			return "不明なADkeyです";
		}
	}
}
