/*
 * Plays a paged story scene. Story rows are parsed once from a CSV into a static list and looked
 * up by UserData's current major and minor story IDs plus the static page counter. Each
 * ProgressPage call shows one row as a speech balloon with five portrait slots, a background, BGM
 * and a sound effect. Rows with a special command instead start flashes, white or black fades,
 * popups, alerts or the staff roll movie, and the iTween completion callbacks either call
 * ProgressPage again or move the page themselves. Static fade flags block input while a fade runs,
 * and when no next row exists the page button is swapped for the scene button.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

using Casual;
using Casual.File;
using Casual.Advertisements;

using Dortefen.Analytics;
using Dortefen.PageFlow;
using Dortefen.Localize;
using Dortefen.Sound;

public class StoryContentsView : SingletonBehaviour<StoryContentsView> {

	private const float OLD_BALLOON_COLOR = 0.6f;

	public const string STORY_DATA_FILE_PATH = "Csv/StoryData";
	public const string STORY_SPRITE_PATH = "Sprite/Story/";

	private const float BALLOON_MOVE_SPEED = 0.5f;
	private const float OLD_BALLOON_MOVE_SPEED = 0.2f;

	//----------

	private const float SHAKE_RANGE_X = 1.0f;
	private const float SHAKE_RANGE_Y = 0.8f;
	private const float SHAKE_TIME = 0.2f;
	/// <summary>
	/// AdjustBalloonSize adds these margins to the text RectTransform height: with a 100-unit text
	/// box the balloon becomes 180 high normally and 250 when shouting, and the name plate sits at
	/// 120 or 190.
	/// </summary>
	private const int ADJUST_HEIGHT_DEFAULT = 80;	// ちょっと余裕を持たせる
	private const int ADJUST_HEIGHT_SHOUT = 150;	// 叫びモードの場合の必要Height
	private const int ADJUST_NAMEPLATE_POS_DEFAULT = 20;
	private const int ADJUST_NAMEPLATE_POS_SHOUT = 90;  // BalloonTextの大きさだけ引いて表示されるため、大きめの値で調整
	private const int ADJUST_TEXT_POS_DEFAULT = -58;	// BalloonText自体の位置調整
	private const int ADJUST_TEXT_POS_SHOUT = -28;		// NamePlateの位置調整 
	/// <summary>
	/// Number of portrait slots. The CSV carries this many image columns and ApplyImages loops over
	/// this many charaImages entries.
	/// </summary>
	private const int MEMBER_QUANTITY = 5;
	private const float DEFAULT_BALLOON_IMAGE_HEIGHT = 142.0f;
	private const float DEFAULT_NAME_PLATE_POSITION_Y = 82.5f;
	private const float BALLOON_IMAGE_WIDTH_DEFAULT = 571.0f;
	private const float BALLOON_IMAGE_WIDTH_SHOUT = 618.0f;
	/// <summary>
	/// Talker IDs 0 to 4 index a portrait slot directly; these two values lie outside that range
	/// and select the all-speakers and balloon-only modes instead.
	/// </summary>
	private const int TALKER_POSITION_ID_ALL = 99;
	private const int TALKER_POSITION_ID_BALOON_ONLY = 98;
	/// <summary>
	/// Both constants hold the same name, so that one background both shows the sleeping planet and
	/// enables the ad objects in ApplyImages.
	/// </summary>
	private const string VisiblePlanetImageBgName = "bg_01";
	private const string VisibleAdImageBgName = "bg_01";

	/// <summary>
	/// 1-based row number within the current story part. Init resets it, ProgressPage advances it,
	/// and the fade callbacks also advance it.
	/// </summary>
	public static int nowPage;

	private string takeNameAll;
	/// <summary>
	/// Indexed by the color ID from ConvertCharaNameToColorID, so it needs one more entry than
	/// there are slots (IDs 0 to 5); Init replaces it with six localized names in that order.
	/// </summary>
	string[] nameData = new string[MEMBER_QUANTITY + 1];

	[Header ("Buttons")]
	[SerializeField] GameObject nextPageButton; // 次のページへ
	[SerializeField] GameObject nextSceneButton; // 次のセリフへ

	[Header ("Balloon Objs")]
	[SerializeField] GameObject balloonObj;
	[SerializeField] Image[] balloonImages;
	[SerializeField] Image namePlateImage;
	[SerializeField] Transform balloonTransform;
	[SerializeField] Text nameText;
	[SerializeField] Text balloonText;

	/// <summary>
	/// Scratch value reused by SetColor. Color is a struct, so each caller receives its own copy.
	/// </summary>
	Color tempColor = new Color();

	[SerializeField] Sprite[] balloonNormalSprites;
	[SerializeField] Sprite[] balloonShoutSprites;

	[Header ("Character Objs")]
	[SerializeField] Image[] charaImages;

	[SerializeField] Image backgroundImage;
	[SerializeField] Image backgroundPlanetImage;
	[SerializeField] Image backgroundSpaceImage;
	[SerializeField] Text locationNameText;


	/// <summary>
	/// Static, so the parsed rows outlive this view and later story scenes reuse them without
	/// reading the CSV again.
	/// </summary>
	static List<StoryData> dataList;

	/// <summary>
	/// An empty value keeps the current track playing; any other value first stops it.
	/// </summary>
	static string nowBGMName = string.Empty;

	[SerializeField] Color[] balloonColors;
	[SerializeField] Color takeAllColor;
	[SerializeField] Color baloonOnlyColor;

	/// <summary>
	/// Scratch value reused by SetVector3. Vector3 is a struct, so the returned value is a copy.
	/// </summary>
	Vector3 tempVector3 = new Vector3();

	[SerializeField] GameObject skipButton;

	[SerializeField] GameObject tutorialArrow;

	[SerializeField] RectTransform balloonImageRectTransform;
	[SerializeField] RectTransform textRectTransform;
	[SerializeField] RectTransform namePlateRectTransform;

	Color SetColor(float r, float g, float b, float a) {
		tempColor.r = r;
		tempColor.g = g;
		tempColor.b = b;
		tempColor.a = a;
		return tempColor;
	}

	Vector3 SetVector3(float x, float y, float z) {
		tempVector3.x = x;
		tempVector3.y = y;
		tempVector3.z = z;
		return tempVector3;
	}

	void Awake() {

	}

	// Use this for initialization
	void Start () {
		// Init has to run first, because ProgressPage's GetData walks dataList, which
		// LoadStoryData fills.
		Init();
		ProgressPage();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Shows the row at nowPage and then moves nowPage to the next row. Besides being public, it is
	/// called again by EndFlash and EndWhiteIn, so a fade always ends by drawing the following row.
	/// </summary>
	public void ProgressPage() {

		// フェード中は進めない
		if (isWhiteIning) {
			return;
		}

		if (iswhiteOuting) {
			return;
		}

		// After a finished fade-out that was not followed by a white-in, this redraws the current
		// row's images and starts the white-in instead of showing a balloon. nowPage does not move
		// here.
		if (isWhiteOuted) {
			StoryData fadeData = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
			ApplyImages(fadeData);
			StartWhiteIn();
			isWhiteOuted = false;
			return;
		}

		// fadeObject is also active during a flash, so calls are ignored until EndFlash hides it.
		// While the counter is positive, each call uses up one count and passes anyway.
		if (ignoreInputIgnoreCount > 0) {
			ignoreInputIgnoreCount--;
		} else if (fadeObject.activeSelf) {
			return;
		}

		StoryData data = GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);

		if (data != null) {

			nowBGMName = data.bgmName;

			// The skip button is only checked on a part's first row.
			if (nowPage == 1) {
				CheckAndShowSkipButton(data);
			}

			if (UserData.NowStoryMajorID == 2) {
				CheckAndShowTutorialArrow(data);
			}

			// BGM
			if (nowBGMName.Length > 0) {
				SoundManager.Instance.StopBGM();
				if (nowBGMName != "None") {
					SoundManager.Instance.PlayBGM(nowBGMName, true, 0f);
				}
			}

			// SE
			if (!string.IsNullOrEmpty(data.seName)) {
				SoundManager.Instance.PlaySE(data.seName, false);
			}

			// ツイート用の吹き出し
			if (!string.IsNullOrEmpty(data.twitterText)) {
				// "End" hides the Twitter balloon, any other text shows it with that text, and an
				// empty column leaves it as it is.
				if (data.twitterText == "End") {
					SetEnabledTwitterBalloon(false);
				} else {
					twitterBalloonText.text = data.twitterText;
					SetEnabledTwitterBalloon(true);
				}
			}

			// Special rows skip the balloon and the images, so the previous balloon stays on
			// screen. When SpecialFunction returns true, the fade or skip handles the page itself.
			// Otherwise the page advances below; for example, Flash on page 5 sets nowPage to 6,
			// and EndFlash then shows page 6.
			if (data.special.Length > 0) {
				Debug.Log("special:" + data.special);
				if (SpecialFunction(data.special)) {
					return;
				}
			} else {
				CreateBalloon(data);
				ApplyImages(data);
			}

			// Looks ahead one row. If the next row is missing, the button swap happens now, so the
			// last row's tap goes to the next scene.
			nowPage++;

			if (GetData(UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage) == null) {
				StartCoroutine(SwitchPageButtonToSceneButton());
			}

		} else {
			Debug.Log("null Major:" + UserData.NowStoryMajorID + ", Minor:" + UserData.NowStoryMinorID + ", Page:" + nowPage);
			StartCoroutine(SwitchPageButtonToSceneButton());
		}
	}

	/// <summary>
	/// Runs once from Start. The Twitter disable listener is added on every call, and the
	/// screenview name is built from the IDs; for example, major 3 and minor 2 give
	/// Stage_Story_3_2.
	/// </summary>
	void Init() {

		Debug.Log("Init LoadStoryData");

		nowPage = 1;

		LoadStoryData();

		nameData = new string[]{
			Localization.Get("character_name_teranaka"),
			Localization.Get("character_name_ono"),
			Localization.Get("character_name_shuto"),
			Localization.Get("character_name_yagi"),
			Localization.Get("character_name_koga"),
			Localization.Get("character_name_gmaru")
		};

		takeNameAll = Localization.Get("character_name_all");
		isEnabledTwitterReward = false;

		twitterBalloon.SetActive(false);
		twitterBallonDisableAnimation.onFinished.AddListener (() => twitterBalloon.SetActive (false));
		twitterRewardButton.SetActive (false);
		twitterRewardEffect.SetActive (false);

		string pageName = string.Format("Stage_Story_{0}_{1}", UserData.NowStoryMajorID, UserData.NowStoryMinorID);
		SimpleGoogleAnalytics.Instance.TrackScreenview(pageName);
	}

	/// <summary>
	/// Loads only while the static list is null. LoadData returns a list even after a parse error,
	/// so a partial load is kept and is not retried.
	/// </summary>
	void LoadStoryData() {

		if(dataList == null) {
			dataList = new List<StoryData>();
			dataList = LoadData(STORY_DATA_FILE_PATH);
		}

	}

	/// <summary>
	/// Linear scan that returns the first matching row. null means the part has no such page, which
	/// callers treat as its end.
	/// </summary>
	public StoryData GetData(int major, int minor, int page) {

		StoryData retStoryData = null;

		foreach(StoryData data in dataList) {

			if(major == data.majorID && minor == data.minorID && page == data.pageID) {
				//再生するデータが見つかった
				retStoryData = data;
				break;
			}

		}

		return retStoryData;
	}

	/// <summary>
	/// Columns, in order: major, minor, page, text, talker, five portrait names, background, stage,
	/// special, shout, balloon color, BGM, SE, tweet text, which makes 18 fields. Any exception,
	/// such as a short row or a non-numeric ID, stops the whole load at that row, logs it, and
	/// returns the rows parsed so far. Stage and shout use TryParse, so bad values there become 0
	/// and false.
	/// </summary>
	private List<StoryData> LoadData(string filePath) {
		List<StoryData> dataList = new List<StoryData> ();

		// テストのためにstring型のデータを流し込む
		int lineNo = 0;
		string lineStr = string.Empty;
		try {
			var csvData = CSVReader.ReadCsv(filePath);
			foreach (var line in csvData) {
				int index = 0;

				lineNo += 1;
				// Kept only so the error log can show the failing row's text.
				lineStr = string.Join(",", line.ToArray());

				StoryData data = new StoryData();
				data.majorID = int.Parse(line[index++]);						//A
				data.minorID = int.Parse(line[index++]);						//B
				data.pageID = int.Parse(line[index++]);						//C
				data.text = CommonUtil.ParseLinebreak (line[index++]);	//D
				data.talkerPositionID = int.Parse(line[index++]);			//E

				for (int i = 0; i < MEMBER_QUANTITY; i++) {
					data.charaImages[i] = line[index++];
				}

				data.backgroundImage = line[index++];
				int.TryParse(line[index++], out data.stageID);                  //L
				data.special = line[index++];									//M
				bool.TryParse(line[index++], out data.isShout);					//N
				data.balloonColor = line[index++];								//O
				data.bgmName = line[index++];									//P
				data.seName = line[index++];									//Q
				data.twitterText = line [index++];

				dataList.Add(data);

			}

		} catch (Exception e) {
			Debug.LogError("loadData:line=[" + lineNo + "], lineStr=[" + lineStr + "], stackTrace=[" + e.StackTrace + "]");
		}

		return dataList;
	}

	/// <summary>
	/// Sets the text speed, name, text and default size first. It then colors the balloon, picks
	/// its sprite and mirroring, and finally applies the shout offset and shake. isShouting must be
	/// set before ChangeBalloonImageWithTalkerId reads it.
	/// </summary>
	void CreateBalloon(StoryData data) {

		// AdjustBalloonSize(true) below sets this again to the default balloon height.
		balloonObj.GetComponent<LayoutElement>().minHeight = 0f;
		isShouting = data.isShout;

		// 叫びの場合は、即全文表示
		if (isShouting) {
			SingletonBehaviour<StoryTextController>.Instance.SetIntervalForCharacterDisplay(0.0f);
		} else {
			SingletonBehaviour<StoryTextController>.Instance.ResetIntervalForCharacterDisplay();
		}

		// 発言者に応じて、埋め込む名称を変更します
		string displayName = string.Empty;
		if (data.talkerPositionID == TALKER_POSITION_ID_ALL) {
			// すべてに
			displayName = takeNameAll;

		} else if (data.talkerPositionID == TALKER_POSITION_ID_BALOON_ONLY) {
			displayName = string.Empty;
		} else {
			// それ以外の人に
			displayName = ConvertTalkerNameToCharaName(data.charaImages[data.talkerPositionID]);
		}

		nameText.text = displayName;

		namePlateImage.gameObject.SetActive(true);

		string outputText = CommonUtil.TextForming (data.text, balloonText);
		AdjustBalloonSize(true);

		SingletonBehaviour<StoryTextController>.Instance.SetStoryMessageText(outputText);

		// セリフの色は、発言者の色と同一にする
		if (data.talkerPositionID == TALKER_POSITION_ID_ALL) {
			foreach (Image balloon in balloonImages) {
				balloon.color = takeAllColor;
			}
		} else if (data.talkerPositionID == TALKER_POSITION_ID_BALOON_ONLY) {
			namePlateImage.gameObject.SetActive(false);
			foreach (Image balloon in balloonImages) {
				balloon.color = baloonOnlyColor;
			}
		} else {
			// When the portrait is unrecognized (-1), the name plate is hidden and the balloon
			// keeps the colors of the previous row.
			int id = ConvertCharaNameToColorID(data.charaImages[data.talkerPositionID]);
			if (id != -1) {
				foreach (Image balloon in balloonImages) {
					balloon.color = GetBalloonColor(ConvertCharaNameToColorID(data.charaImages[data.talkerPositionID]));
				}
			} else {
				namePlateImage.gameObject.SetActive(false);
			}
		}

		// 特殊色
		if (data.balloonColor.Length > 0) {
			foreach (Image balloon in balloonImages) {
				balloon.color = ConvertColorNameToColor(data.balloonColor);
			}
		}


		// name,　balloonImgのSpriteをすべて更新
		ChangeBalloonImageWithTalkerId(data.talkerPositionID);

		// 叫びの場合の処理をここに記載する
		if (data.isShout == true) {
			textRectTransform.localPosition = SetVector3(0f, ADJUST_TEXT_POS_SHOUT, 0f);
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeShake();
			iTween.ShakePosition(
				balloonObj, 
				iTween.Hash (
					"x", SHAKE_RANGE_X, 
					"y", SHAKE_RANGE_Y, 
					"time", SHAKE_TIME
				));
		} else {
			textRectTransform.localPosition = SetVector3(0f, ADJUST_TEXT_POS_DEFAULT, 0f);
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMoji();
		}

	}

	/// <summary>
	/// Maps a color word to a speaker's balloon color by looking up that speaker's color ID. Black
	/// and White are fixed colors, and anything else is gray.
	/// </summary>
	Color ConvertColorNameToColor (string str) {

		switch (str) {

		case "Red":		return balloonColors[ConvertCharaNameToColorID("sako")];
		case "Yellow":	return balloonColors[ConvertCharaNameToColorID("takemasa")];
		case "Purple":	return balloonColors[ConvertCharaNameToColorID("yoshikatsu")];
		case "Green":	return balloonColors[ConvertCharaNameToColorID("yagi")];
		case "Blue":	return balloonColors[ConvertCharaNameToColorID("koga")];
		case "Black":	return Color.black;
		case "White":	return Color.white;

		}

		return Color.gray;
	}

	/// <summary>
	/// With forceDefaultSize, the balloon keeps its width and is reset to 142 high with the plate
	/// at 82.5. Otherwise the size follows the text height. For example, a 120-unit text gives
	/// 571x200 with the plate at 140, and when shouting 618x270 with the plate at 210.
	/// </summary>
	public void AdjustBalloonSize (bool forceDefaultSize = false ) {

		// 戻して表示する場合
		if (forceDefaultSize == true) {
			balloonImageRectTransform.sizeDelta = 
				new Vector2(
					balloonImageRectTransform.sizeDelta.x, 
					DEFAULT_BALLOON_IMAGE_HEIGHT
				);

			// The LayoutElement minimum mirrors the balloon height so the surrounding layout
			// reserves that space.
			balloonObj.GetComponent<LayoutElement>().minHeight = balloonImageRectTransform.sizeDelta.y;

			namePlateRectTransform.localPosition = SetVector3(namePlateRectTransform.localPosition.x, DEFAULT_NAME_PLATE_POSITION_Y, namePlateRectTransform.localPosition.z);

			return;
		}


		if (isShouting) {
			// Heightを伸ばす
			balloonImageRectTransform.sizeDelta = 
				new Vector2(
					BALLOON_IMAGE_WIDTH_SHOUT, 
					textRectTransform.sizeDelta.y + ADJUST_HEIGHT_SHOUT
				);
		} else {
			// Heightを伸ばす
			balloonImageRectTransform.sizeDelta = 
				new Vector2(
					BALLOON_IMAGE_WIDTH_DEFAULT, 
					textRectTransform.sizeDelta.y + ADJUST_HEIGHT_DEFAULT
				);
		}

		balloonObj.GetComponent<LayoutElement>().minHeight = balloonImageRectTransform.sizeDelta.y;
		// NamePlateの位置を調整する
		if (isShouting) {
			// シャウトモードの場合は、シャウトモード時のものを利用
			namePlateRectTransform.localPosition = 
				SetVector3(
					namePlateRectTransform.localPosition.x, 
					textRectTransform.sizeDelta.y + ADJUST_NAMEPLATE_POS_SHOUT, 
					namePlateRectTransform.localPosition.z
				);
		} else {
			namePlateRectTransform.localPosition = 
				SetVector3(
					namePlateRectTransform.localPosition.x, 
					textRectTransform.sizeDelta.y + ADJUST_NAMEPLATE_POS_DEFAULT, 
					namePlateRectTransform.localPosition.z
				);
		}
	}

	/// <summary>
	/// Substring checks in a fixed order, and the first match wins. The result indexes nameData and
	/// balloonColors. It returns -1 for null, empty or unknown names.
	/// </summary>
	private int ConvertCharaNameToColorID(string srcName) {

		if (string.IsNullOrEmpty(srcName)) {
			return -1;
		}

		if (srcName.Contains("sako")) { return 0; } 
		if (srcName.Contains ("takemasa")) { return 1; } 
		if (srcName.Contains ("yoshikatsu")) { return 2; } 
		if (srcName.Contains ("yagi")) { return 3; } 
		if (srcName.Contains ("koga")) { return 4; } 
		if (srcName.Contains ("g-maru")) { return 5; }
		return -1;
	}

	private string ConvertTalkerNameToCharaName(string srcName) {
		int id = ConvertCharaNameToColorID (srcName);

		if (id == -1) {
			return string.Empty;
		}

		return nameData [id];
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so a change to Time.timeScale changes this delay.
	/// </summary>
	IEnumerator SwitchPageButtonToSceneButton() {
		//ぬるぬる動かすために少し作る
		nextPageButton.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		nextSceneButton.SetActive(true);
	}

	/// <summary>
	/// Clears all five slots, then loads each named portrait fully opaque and hides the empty ones
	/// with alpha 0. It then dims everyone except the speaker and sets the background, planet,
	/// location name and ad objects. A null row leaves the screen unchanged.
	/// </summary>
	void ApplyImages (StoryData data) {

		Debug.Log("ID:" + UserData.NowStoryMajorID + "," + UserData.NowStoryMinorID + ",:" + nowPage);

		if(data == null) return;

		//まずは全員リセットする
		for(int i = 0; i < MEMBER_QUANTITY; i++) {
			charaImages[i].sprite = null;
		}

		//出るはずのだけ表示
		for(int i = 0; i < MEMBER_QUANTITY; i++) {
			if(data.charaImages[i].Length > 0) {
				charaImages[i].sprite = SingletonBehaviour<ResourceDataManager>.Instance.GetStoryCharacterSprite(data.charaImages[i]);
				charaImages[i].color = SetColor(charaImages[i].color.r, charaImages[i].color.g, charaImages[i].color.b, 1f);
			} else {
				charaImages[i].color = SetColor(charaImages[i].color.r, charaImages[i].color.g, charaImages[i].color.b, 0f);
			}
		}

		//しゃべる人は明るくする
		if (data.talkerPositionID == TALKER_POSITION_ID_ALL || data.talkerPositionID == TALKER_POSITION_ID_BALOON_ONLY) {
			for(int i = 0; i < MEMBER_QUANTITY; i++) {
				if(charaImages[i].sprite != null) {
					SetCharacterBrightness (i, 1f, 1f);
				}
			}
		} else {
			for(int i = 0; i < MEMBER_QUANTITY; i++) {
				if(charaImages[i].sprite != null) {
					SetCharacterBrightness (i, 0.3f, 1f);
				}
			}

			// Here talkerPositionID indexes the slots directly, so it must be 0 to 4. An empty
			// speaker slot stays invisible with alpha 0.
			if(charaImages[data.talkerPositionID].sprite != null) {
				SetCharacterBrightness (data.talkerPositionID, 1f, 1f);
			} else {
				SetCharacterBrightness (data.talkerPositionID, 1f, 0f);
			}
		}

		//背景
		bool isSleep = false;
		bool isUseAd = false;
		// An empty background column keeps the previous background sprite.
		if(data.backgroundImage.Length > 0) {
			backgroundImage.sprite = SingletonBehaviour<ResourceDataManager>.Instance.GetStoryBackgroundSprite(data.backgroundImage);

			if(data.backgroundImage == StoryContentsView.VisiblePlanetImageBgName) {
				isSleep = true;
			}

			if(data.backgroundImage == StoryContentsView.VisibleAdImageBgName) {
				isUseAd = true;
			}
		}

		locationNameText.text = string.Empty;
		backgroundPlanetImage.color = SetColor(1f, 1f, 1f, 0f);
		// Looked up for every row but only used when the sleeping-planet background is shown.
		StageMasterDataManager.StageMasterData stageData = null;
		stageData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(data.stageID);

		// 眠っている惑星が出る場合、宇宙は出ない
		if(isSleep) {
			backgroundSpaceImage.color = SetColor(1f, 1f, 1f, 0f);
			if(stageData != null) {
				backgroundPlanetImage.sprite = stageData.GetStagePlanetSprite();
				backgroundPlanetImage.color = SetColor(1f, 1f, 1f, 1f);
			} else {
				backgroundPlanetImage.color = SetColor(1f, 1f, 1f, 0f);
			}
		}else{
			backgroundSpaceImage.color = SetColor(1f, 1f, 1f, 1f);
		}
			
		StoryMemoryDataManager.StoryMemoryData tempData;
		// The location label shows the title stored for this major and minor pair, and stays blank
		// otherwise.
		if((tempData = StoryMemoryDataManager.GetStoryMemoryData(data.majorID, data.minorID)) != null) {
			locationNameText.text = tempData.titleName;
		}

		// まっくら
		if (data.backgroundImage == "Black") {
			backgroundImage.sprite = null;
			backgroundImage.color = new Color (0,0,0,1);
		}

		// まっしろ
		if (data.backgroundImage == "White") {
			backgroundImage.sprite = null;
			backgroundImage.color = new Color (1,1,1,1);
		}

		//广告逻辑
		if (!SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() && isUseAd == true) {
			
			foreach(GameObject obj in adObjes) {
				obj.SetActive(true);
			}

		} else {
			foreach(GameObject obj in adObjes) {
				obj.SetActive(false);
			}
		}
	}

	void ShakeScreen() {
		// When the shake completes, iTween calls StartFlashShort by name on this object.
		iTween.ShakePosition(
			this.gameObject, 
			iTween.Hash("amount", new Vector3(SHAKE_RANGE_X, SHAKE_RANGE_Y), 
				"islocal", true,
				"time", SHAKE_TIME,
				"delay", 0.001f,
				"looptype", iTween.LoopType.none,
				"oncomplete", "StartFlashShort",
				"oncompletetarget", this.gameObject));
	}

	void CheckAndShowSkipButton (StoryData data) {
		// This only hides the button: it is turned off unless the story is replayed from the
		// memory screen or the debug always-skip flag is set.
		if (SingletonData<CommonData>.Instance.isMemorySelectStory == false
			&& SingletonBehaviour<DebugManager>.Instance.IsAllwaysSkipStory() == false) {
			skipButton.SetActive(false);
		}
	}

	void CheckAndShowTutorialArrow(StoryData data) {

	}

//------------------------------ ここから、まっしろアウト関連 ------------------------------

	[SerializeField] Image fadeImage;
	[SerializeField] GameObject fadeObject;

	[SerializeField] GameObject alertObject;

	// レビュー画面とシェア画面に対応するため、ページを飛ばすために作成
	int ignoreInputIgnoreCount = 0;

	/// <summary>
	/// The two tweens overlap in time. Alpha rises 0 to 1 over half the time, then falls from the
	/// halfway mark. For 0.8 s that is 0.4 s up and 0.4 s down, after which EndFlash runs.
	/// fadeObject stays active throughout, which blocks ProgressPage.
	/// </summary>
	void StartFlash(float flashTime)
	{
		Debug.Log("StartFlash");

		SetFadeImageColor(SetColor(1f, 1f, 1f, 0f));
		fadeObject.SetActive(true);

		// increase all
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 0f, 
			"to", 1f, 
			"delay", 0.01f,
			"time", flashTime * 0.5f, 
			"onUpdate", "UpdateFadeAlpha"));

		// decrease all
		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 1f, 
			"to", 0f, 
			"delay", flashTime * 0.5f,
			"time", flashTime * 0.5f, 
			"onUpdate", "UpdateFadeAlpha",
			"onComplete", "EndFlash"));
	}
	void StartFlashShort()
	{
		StartFlash(0.8f);
	}

	void StartFlashLong()
	{
		// 4 s gives 2 s of rising alpha and 2 s of falling alpha.
		StartFlash(4f);
	}

	void EndFlash()
	{
		Debug.Log("EndFlash");
		// The fade object must be hidden before ProgressPage, or its active-fade check would
		// return at once.
		fadeObject.SetActive(false);

		ProgressPage();
	}




	/// <summary>
	/// Static, so the fade state outlives this view instance.
	/// </summary>
	static bool isWhiteOuted = false;
	static bool iswhiteOuting = false;
	static bool isWhiteIning = false;
	/// <summary>
	/// The fade color is set with alpha 0 and only the alpha is tweened, so the RGB stays white or
	/// black for the matching white-in. The fade takes 2 s, then EndWhiteOut.
	/// </summary>
	void StartWhiteOut(bool useBlackFade = false)
	{
		iswhiteOuting = true;
		float time = 4.0f;
		if (useBlackFade == false)
		{
			SetFadeImageColor(SetColor(1.0f, 1.0f, 1.0f, 0.0f));
		} else {
			SetFadeImageColor(SetColor(0.0f, 0.0f, 0.0f, 0.0f));
		}
		fadeObject.SetActive(true);

		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 0f, 
			"to", 1f, 
			"delay", 0.01f,
			"time", time * 0.5f, 
			"onUpdate", "UpdateFadeAlpha",
			"onComplete", "EndWhiteOut"));

	}

	/// <summary>
	/// Same 2 s fade to black, but completion starts the staff roll movie before the common
	/// fade-out ending.
	/// </summary>
	void StartBlackOutBeforePlayMovie()
	{
		iswhiteOuting = true;
		float time = 4.0f;
		SetFadeImageColor(SetColor(0.0f, 0.0f, 0.0f, 0.0f));
		fadeObject.SetActive(true);

		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 0f, 
			"to", 1f, 
			"delay", 0.01f,
			"time", time * 0.5f, 
			"onUpdate", "UpdateFadeAlpha",
			"onComplete", "EndBlackOutBeforePlayMovie"));

	}

	/// <summary>
	/// Hides the balloon and clears its text so nothing from the old row shows through. The fade
	/// then runs from opaque to clear over 2 s, keeping the fade-out's color, so a blackout returns
	/// from black.
	/// </summary>
	void StartWhiteIn()
	{
		for (int i = 0; i < balloonImages.Length; i++) {
			balloonImages [i].color = SetColor (balloonImages [i].color.r, balloonImages [i].color.g, balloonImages [i].color.b, 0);
		}

		balloonText.text = string.Empty;
		nameText.text = string.Empty;

		isWhiteIning = true;
		Debug.Log("StartWhiteIn");
		ignoreInputIgnoreCount = 0;
		float time = 4.0f;
		fadeObject.SetActive(true);

		iTween.ValueTo(this.gameObject, iTween.Hash(
			"from", 1f, 
			"to", 0f, 
			"delay", 0.01f,
			"time", time * 0.5f, 
			"onUpdate", "UpdateFadeAlpha",
			"onComplete", "EndWhiteIn"));
	}


	void EndWhiteOut()
	{
		alertObject.SetActive(false);
		EndFadeOut();
	}
	void EndBlackOutBeforePlayMovie()
	{
		SingletonBehaviour<MovieManager>.Instance.PlayMovie(MovieManager.Movie.Staffroll);
		EndFadeOut();
	}
	/// <summary>
	/// SpecialFunction returned true, so nowPage still points at the fade row and the next row is
	/// nowPage + 1. For example, a WhiteOut on page 7 moves to page 8 and draws its images behind
	/// the fade, and EndWhiteIn later shows page 8's balloon. When no next row exists, it goes
	/// straight to the next scene.
	/// </summary>
	void EndFadeOut()
	{
		iswhiteOuting = false;
			
		isWhiteOuted = true;
		if (GetData (UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage + 1) == null) {

			MoveToNextScene ();

		} else {
			
			nowPage++;
			StoryData data = GetData (UserData.NowStoryMajorID, UserData.NowStoryMinorID, nowPage);
			ApplyImages (data);
			StartWhiteIn ();
			isWhiteOuted = false;
		}
	}
	void EndWhiteIn()
	{
		// Restores the balloon alpha that StartWhiteIn cleared.
		for (int i = 0; i < balloonImages.Length; i++)
		{
			balloonImages[i].color = SetColor(balloonImages[i].color.r, balloonImages[i].color.g, balloonImages[i].color.b, 1.0f);
		}

		isWhiteIning = false;
		Debug.Log("EndWhiteIn");
		ignoreInputIgnoreCount = 0;
		fadeObject.SetActive(false);

		// Shows the current row's balloon now that the fade has finished.
		ProgressPage();
	}

	void StartAlert()
	{
		alertObject.SetActive(true);
	}

	void StopAlert()
	{
		alertObject.SetActive(false);
	}

	/// <summary>
	/// Target of the iTween onUpdate callbacks, which call it by name; only the alpha changes.
	/// </summary>
	private void UpdateFadeAlpha(float value)
	{
		fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, value);
	}

	private void SetFadeImageColor(Color color)
	{
		fadeImage.color = color;
	}
	//------------------------------ ここまで、まっしろアウト関連 ------------------------------

	public void MoveToNextScene () {
		// Reuses the page button's click handling to leave the scene, even while that button is
		// hidden.
		nextPageButton.GetComponent<PageFlowButton>().CallOnClick();
	}

	// 主の人の色
	public Color GetBalloonColor(int i) {
		// i is a color ID; CreateBalloon checks for -1 before calling this.
		return balloonColors[i];
	}

	void SetCharacterBrightness(int talkerPosId, float brightness, float alpha) {
		// The grayscale tint multiplies the sprite, so 0.3 darkens a portrait while 1 leaves it
		// unchanged.
		charaImages[talkerPosId].color = SetColor(brightness, brightness, brightness, alpha);
	}

	// 発言IDに応じて、優先的に読み込むべきSpriteをセットします
	void ChangeBalloonImageWithTalkerId(int talkerId) {

		// Resets the scale before the switch, so only talkers 0 and 1 end up mirrored
		// horizontally.
		balloonTransform.localScale = SetVector3(1, 1, 1);

		// とりあえずここだけ、talkerIdそのまま入れてるので気をつける
		switch(talkerId) {

		// Only balloonImages[1] receives a sprite. Talkers 0 and 4 use entry 0, 1 and 3 use entry
		// 1, 2 and all-speakers use entry 2, and balloon-only uses entry 3. Any other ID keeps the
		// previous sprite.
		case 0:		//sako

			// シャウトの設定
			if (isShouting) {
				balloonImages[1].sprite = balloonShoutSprites[0];
			} else {
				balloonImages[1].sprite = balloonNormalSprites[0];

			}
			balloonTransform.localScale = SetVector3(-1, 1, 1);
			break;

		case 1:		//takemasa

			// シャウトの設定
			if (isShouting) {
				balloonImages[1].sprite = balloonShoutSprites[1];
			} else {
				balloonImages[1].sprite = balloonNormalSprites[1];

			}
			balloonTransform.localScale = SetVector3(-1, 1, 1);

			break;

		case 2:		//yoshi
		case TALKER_POSITION_ID_ALL:

			// シャウトの設定
			if (isShouting) {
				balloonImages[1].sprite = balloonShoutSprites[2];
			} else {
				balloonImages[1].sprite = balloonNormalSprites[2];

			}
			break;

		case 3:			//yagi

			// シャウトの設定
			if (isShouting) {
				balloonImages[1].sprite = balloonShoutSprites[1];
			} else {
				balloonImages[1].sprite = balloonNormalSprites[1];

			}

			break;

		case 4:			//koga
		
				// シャウトの設定
			if (isShouting) {
				balloonImages[1].sprite = balloonShoutSprites[0];
			} else {
				balloonImages[1].sprite = balloonNormalSprites[0];

			}

			break;

		case TALKER_POSITION_ID_BALOON_ONLY:	//誰も出ない場合
				// シャウトの設定
			if (isShouting) {
				balloonImages[1].sprite = balloonShoutSprites[3];
			} else {
				balloonImages[1].sprite = balloonNormalSprites[3];

			}

			break;
		}
	}

	/// <summary>
	/// Returns true when the caller must not advance the page, because a fade will do it or because
	/// a skipped review popup has advanced it here. Unknown commands do nothing and return false.
	/// </summary>
	bool SpecialFunction(string special) {

		bool isUseReturn = false;

		if(special == "Flash") {
			Debug.Log("Flash");
			StartFlashShort();

		} else if(special == "WhiteOut") {
			Debug.Log("WhiteOut");
			StartWhiteOut();
			isUseReturn = true;

		} else if(special == "BlackOut") {
			Debug.Log("BlackOut");
			StartWhiteOut(true);
			isUseReturn = true;

		} else if(special == "Review") {
			Debug.Log("Review");

			// When the user opted out, the page is advanced here and true is returned so
			// ProgressPage does not add another. For example, Review on page 10 leaves nowPage at
			// 11, and the next call shows page 11.
			if (UserData.neverShowReviewDialog == false) {
				PopupManager.CreatePopup("UI_Popup_Review", true);
			} else {
				nowPage++;
				isUseReturn = true;
			}
		} else if(special == "Share") {
			Debug.Log("Share");

			PopupManager.CreatePopup("UI_Popup_Share", true);

		} else if(special == "StaffRoll") {
			Debug.Log("StaffRoll");
			// Hides the footer ad before the blackout that leads into the movie.
			AdManager.Instance.DisableAd(AdManager.AdType.Footer);
			StartBlackOutBeforePlayMovie();
			isUseReturn = true;

		} else if(special == "Timing") {
			PopupManager.CreatePopup("UI_Popup_TimingSetting", true);

		} else if (special == "AlertStart") {

			Debug.Log("AlertStart");
			StartAlert();

		} else if (special == "AlertEnd") {

			Debug.Log("AlertEnd");
			StopAlert();

		}
		Debug.Log("SpecialFunction, useReturn:"+isUseReturn);
		return isUseReturn;
	}



	//色々ツイートに通知する部分サイン
	[Header ("Share Objs")]
	[SerializeField] GameObject[] shareButtons;

	/// <summary>
	/// Set by CreateBalloon and read by AdjustBalloonSize and ChangeBalloonImageWithTalkerId.
	/// </summary>
	static bool isShouting = false;
	public void SetActiveShareButtons (bool value) {
		foreach(GameObject obj in shareButtons) {
			obj.SetActive(value);
		}
	}



	[SerializeField] GameObject twitterBalloon;
	[SerializeField] Text twitterBalloonText;
	[SerializeField] uTools.uTweener twitterBallonEnableAnimation;
	[SerializeField] uTools.uTweener twitterBallonDisableAnimation;
	[SerializeField] uTools.uTweener twitterBallonIdleAnimation;

	/// <summary>
	/// Turning the object off and on restarts the enable animation. Disabling only acts when the
	/// balloon was enabled, so repeated "End" rows do nothing. The listener added in Init
	/// deactivates the object when the disable animation finishes.
	/// </summary>
	void SetEnabledTwitterBalloon(bool isEnable) {
		if (isEnable) {
			twitterBalloon.SetActive (false);
			twitterBalloon.SetActive (true);
			twitterBallonEnableAnimation.enabled = true;
			twitterBallonDisableAnimation.enabled = false;
			twitterBallonIdleAnimation.enabled = true;
			isEnabledTwitterReward = true;
		} else if (isEnabledTwitterReward) {
			twitterBallonIdleAnimation.enabled = false;
			twitterBallonEnableAnimation.enabled = false;
			twitterBallonDisableAnimation.enabled = true;
			isEnabledTwitterReward = false;
		}
	}

	[SerializeField] GameObject twitterRewardButton;
	[Header ("Sale Effect Objs")]
	[SerializeField] GameObject twitterRewardEffect;
	[SerializeField] Text twitterRewardPriceText;
	/// <summary>
	/// True while a tweet balloon is shown; it gates the reward button.
	/// </summary>
	bool isEnabledTwitterReward = false;

	public void SetEnableTwitterRewardButton () {
		// The button appears only while a balloon is up, and clearing the flag means one balloon
		// yields at most one button.
		if (isEnabledTwitterReward) {
			twitterRewardButton.SetActive (true);
			twitterBalloon.SetActive(false);
			SetEnabledTwitterBalloon(false);
		}
	}

	/// <summary>
	/// Adds a fixed 100 to YellCount. The effect object is turned off and on so its animation
	/// restarts on each claim.
	/// </summary>
	public void GetTwitterReward () {
		twitterRewardButton.SetActive (false);
		UserData.YellCount += 100;
		SoundManager.Instance.PlaySE ("se_sales", false);
		twitterRewardEffect.SetActive (false);
		twitterRewardPriceText.text = 100.ToString ();
		twitterRewardEffect.SetActive (true);
	}

	/// <summary>
	/// Shown or hidden as a group by ApplyImages.
	/// </summary>
	[Header("Ad Objs")]
	[SerializeField] GameObject[] adObjes;
}
