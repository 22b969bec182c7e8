/*
 * Bootstraps the game when the scene starts. Awake sets the frame rate and a serializer
 * environment variable, and Start then runs a fixed sequence: language, save data, sound volume,
 * the user data lists, notifications, analytics, and then the game center, ad and in-app purchase
 * singletons. Control passes to the page flow last. DebugManager flags decide, service by service,
 * whether requests are allowed, and official mode turns off game center, ads, icon ads, analytics
 * and purchases alike. The key-talk debug mode runs after all data is loaded, so its values
 * replace the loaded ones.
 */
using UnityEngine;
using Casual.Advertisements;
using Casual.GameCenter;

using Dortefen.Analytics;
using Dortefen.PageFlow;
using Dortefen.Localize;

public class GameInitManager : SingletonBehaviour<GameInitManager> {
	/// <summary>
	/// Version number compared with the one in the save; Start uses it both to detect a stale save
	/// and to tag a freshly initialised one.
	/// </summary>
	public string verNo;

	void Awake(){
		// Caps rendering at 60 frames per second for the whole app.
		Application.targetFrameRate = 60;
		//或JSON序列化/反序列化时出错(M_serialization_platform_independent)的解决方法
		//http://answers.unity3d.com/questions/1376963/jsonutility-unable-to-create-or-cast-object-to-ith.html
		System.Environment.SetEnvironmentVariable ("MONO_REFLECTION_SERIALIZER", "yes");
	}

	/// <summary>
	/// Setup order matters here: save data is settled first, and later steps such as InitSound read
	/// values from UserData.
	/// </summary>
	void Start(){
		//多言語対応の言語設定
		SetLocalizeLanguage();

		//セーブデータ読み込み
		if (SaveDataManager.HasSaveData() && !SaveDataManager.DifferentVersionNo(verNo)) {
			SaveDataManager.Load();
		} else {
			// With no save, or a save from another version, InitSave writes a new save tagged with
			// verNo before Load runs, so Load is called in both branches.
			SaveDataManager.InitSave(verNo);
			SaveDataManager.Load();
		}

		//音量初期化
		InitSound();

		//ユーザーデータのロード
		MusicUserDataManager.LoadMusicUserDataList();
		// Each user data list loads only after the save data above has been loaded or initialised.
		CdSalesDataManager.LoadCdSalesDataList();
		StoryMemoryUserDataManager.LoadCompletedMemoryIdList();
		InterviewStoryMemoryUserDataManager.LoadRelasedInterviewMemoryIdList();
		SkinUserDataManager.LoadUserUnlockSkinIdList();

		//通知
		InitNotification();

		//Analytics
		InitAnalytics();

		// GameCenter
		if( SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() || ! SingletonBehaviour<DebugManager>.Instance.useGameCenter ){
			// Game center requests stay off in official mode or when the debug switch
			// useGameCenter is false; the achievements load below runs in either case.
			GameCenterServiceManager.Instance.CanRequest = false;
			
		}else{
			GameCenterServiceManager.Instance.CanRequest = true;
		}
		AchievementManager.Instance.LoadAchievementsData();

		// Ad
		AdManager.Instance.CanRequest = ( ! SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() );

		//審査用ビルドの場合は広告のリクエストはできない
		if (SingletonBehaviour<DebugManager>.Instance.IsReviewMode()) {
			// Review mode overrides the value set just above, so ads are off in a review build
			// even outside official mode.
			AdManager.Instance.CanRequest = false;
		}

		// Init runs only after both settings above are final, so it sees the final CanRequest
		// value.
		AdManager.Instance.Init();

		//Adfrikun動画広告初期化
		SingletonBehaviour<AdfurikunMovieController>.Instance.Init();

		//nendアイコン広告初期化
		NendAdManager.canRequest = (!SingletonBehaviour<DebugManager>.Instance.IsOfficialMode());
		// The static request flag is set before Init for the same reason.
		SingletonBehaviour<NendAdManager>.Instance.Init();

		// アプリ内課金
		if( SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() || ! SingletonBehaviour<DebugManager>.Instance.useAppPurchase ){
			// Purchases are disabled in official mode or when useAppPurchase is off; InitStore
			// then unlocks content locally instead of calling the store.
			SingletonBehaviour<InAppPurchaseManager>.Instance.CanRequest = false;
		}else{
			SingletonBehaviour<InAppPurchaseManager>.Instance.CanRequest = true;
		}
		// Must follow the CanRequest assignment, since InitStore reads it to decide whether to
		// connect to the store; the debug flag selects the debug product ID arrays.
		SingletonBehaviour<InAppPurchaseManager>.Instance.InitStore( SingletonBehaviour<DebugManager>.Instance.IsDebugMode() );

		//キートークモードON
		if (SingletonBehaviour<DebugManager>.Instance.isKeyTalkMode) {
			// Sets CD collection complete, progress to twice the stage count minus one (10 stages
			// gives 19), every story memory completed, and the yell count to at least 100000000.
			SetSelrilixMode();
		}

		// 初回処理がある場合はここに記述し、通常はタイトルへ
		PageFlowEntryPoint.Instance.FirstFlow();
	}

	//本体の言語設定で多言語対応の言語を設定
	private void SetLocalizeLanguage(){
		// Both branches pick "Japanese", so the localization language is Japanese on every system
		// language.
		SystemLanguage systemLanguage = Application.systemLanguage;
		string localizeLanguage = "Japanese";
		if(systemLanguage == SystemLanguage.Japanese){
			localizeLanguage = "Japanese";
		}else{
			localizeLanguage = "Japanese";
		}
		Localization.language = localizeLanguage;
	}
	
	//通知の初期化
	private void InitNotification(){
		// Clears pending local notifications on each launch.
		SingletonBehaviour<NotificationManager>.Instance.ClearLocalNotification();
	}

	//Sound
	private void InitSound(){
		// Volumes come from UserData, which Start has loaded just before calling this.
		SingletonBehaviour<SoundPlayManager>.Instance.SetBgmVolume(UserData.bgmVolume);
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume(UserData.seVolume);
	}

	private void InitAnalytics(){

		// Analytics is turned off in official mode, when useAnalytics is false, or on any platform
		// other than Android and iPhone, such as the editor.
		if( SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() || ! SingletonBehaviour<DebugManager>.Instance.useAnalytics
			|| ( Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer ) ){
			// Otherwise CanRequest is left at whatever value SimpleGoogleAnalytics already holds.
			SimpleGoogleAnalytics.Instance.CanRequest = false;
		}
	}

	// [Debug]キートークモード用設定
	public void SetSelrilixMode(){
		//CDコンプリートモード
		SingletonBehaviour<DebugManager>.Instance.isCdCollectionComplete = true;
		
		//進行度を100%
		UserData.GameProgressCount = (StageMasterDataManager.stageMasterData.Length * 2) -1;
		
		//全メモリカンプリート
		foreach (StoryMemoryDataManager.StoryMemoryData storyMemoryData in StoryMemoryDataManager.storyMemoryData) {
			// Marks every story memory in the master data as completed.
			StoryMemoryUserDataManager.AddCompletedMemoryId(storyMemoryData.GetMemoryId());
		}
		
		//チャットカンストしてからエフェクトが激しくなるのでCountを詰める
		if (UserData.PutYellCount < 100000000) {
			// Raises the count only when it is lower, so a larger count is kept.
			UserData.PutYellCount = 100000000;
		}
	}
}
