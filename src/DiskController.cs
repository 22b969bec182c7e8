/*
 * Runs a rhythm game on a rotating disk and also records new timings for it. A bar turns around
 * the disk while taps are judged against note, star and charge-note times read from
 * PlayMusicDataManager. Play and Record start only from Stop; Update then turns the bar every
 * frame and, in Play mode, checks the song end, object animations and notes that passed without a
 * tap. NextNote moves to the next note and loads the stars and charge notes that lie between the
 * previous and next note times, placing objects at the angle the bar will reach at each time. Fire
 * and TapUp judge presses and releases, and both use the shared time lists, the tapped-time lists
 * and the object lists that stay index-aligned with the time lists.
 */
using UnityEngine;
using Dortefen.Sound;
using System.Collections.Generic;
using Dortefen.PageFlow;
using UnityEngine.UI;

/// <summary>
/// ディスクコントローラー
/// </summary>
public class DiskController : SingletonBehaviour<DiskController>
{
	/// <summary>
	/// Stop is the idle state and the only state Play, Record and Reset accept. Ready covers the
	/// time between Play and the end of the start effect. Update does work only in Play and Record.
	/// </summary>
	public enum Mode
	{
		Ready,
		Play,
		Record,
		Stop
	}

	/// <summary>生成するノートオブジェクト/// </summary>
	[Header("Objects")]
	public GameObject notesParentObj;
	/// <summary>
	/// Rotated by Update each frame, and used as the reference angle when new notes, stars and
	/// charge notes are placed.
	/// </summary>
	public GameObject barObj;
	public Image bgImage;
	public Image bgMonsterImage;
	public GameObject bgAcceessoryParent;
	public GameObject bgAcceessoryBgParent;
	public Image barImage;
	/// <summary>
	/// The base prefabs from here down are replaced by InitSkinObjs with prefabs from the selected
	/// skin's folder.
	/// </summary>
	public GameObject noteBaseObj;
	public GameObject starBaseObj;
	public GameObject chargeNoteBaseObj;
	public GameObject chargeStarBaseObj;
	public GameObject notePerfectBaseObj;
	public GameObject starHitBaseObj;
	public GameObject chargePerfectBaseObj;
	public GameObject staffrollBaseObj;
	public GameObject pauseButtonObj;
	public GameObject chargeBarEffeckObj;

	/// <summary>曲が始まった時間/// </summary>
	public float playStartTime;
	/// <summary>
	/// タップにブロックをかけるタイマー。
	/// </summary>
	private float touchBlockTimer;
	/// <summary>前回のノートの時間/// </summary>
	private float oldNoteTime;
	/// <summary>次のノートの時間/// </summary>
	private float nextNoteTime;
	/// <summary>
	/// Star times between oldNoteTime and nextNoteTime, rebuilt by NextNote, with the same order
	/// and index as starObjList.
	/// </summary>
	private List<float> nextStarTimeList = new List<float>();
	/// <summary>
	/// Charge notes between oldNoteTime and nextNoteTime, rebuilt by NextNote, with the same order
	/// and index as chargeNoteObjList.
	/// </summary>
	private List<SerializedMusicData.ChargedNoteData> nextChargeNoteTimeList = new List<SerializedMusicData.ChargedNoteData>();
	/// <summary>何曲目か/// </summary>
	private int playCount;
	/// <summary>次のノートオブジェクト/// </summary>
	private GameObject newNote;
	/// <summary>
	/// A slot is set to null when its star is hit, so the indexes still match nextStarTimeList.
	/// </summary>
	private List<GameObject> starObjList = new List<GameObject>();
	/// <summary>
	/// A slot is set to null by DestroyChargeNoteObj, so the indexes still match
	/// nextChargeNoteTimeList.
	/// </summary>
	private List<GameObject> chargeNoteObjList = new List<GameObject>();
	/// <summary>曲の最初の楽譜時間/// </summary>
	private float firstMusicNotesTime;
	/// <summary>曲の最後の楽譜時間/// </summary>
	private float lastMusicNotesTime;
	/// <summary>Settings/// </summary>
	[Header("Settings")]
	public float oneCycleTime = 3;
	/// <summary>完璧に押せた時間の範囲/// </summary>
	public float perfectRangeTime = 0.15f;
	/// <summary>
	/// Half-width of the perfect window for the start and end of a charge note, and the edge of the
	/// miss zone while one is held.
	/// </summary>
	public float chargeNotePerfectRangeTime = 0.2f;
	/// <summary>ミスが成立する時間の範囲/// </summary>
	public float missRangeTime = 0.2f;
	/// <summary>タップにブロックをかける時間。/// </summary>
	public float touchBlockTime = 0.2f;
	/// <summary>
	/// Step between the delayed activations of newly created objects, so they appear one after
	/// another.
	/// </summary>
	public float createMusicObjDelay = 0.1f;
	public float createForecastObjDelay = 1;
	/// <summary>Values/// </summary>
	[Header("Values")]
	public bool isRight = true;
	/// <summary>
	/// Read by Update to choose between play judgment and recording; Stop always sets it back to
	/// Stop.
	/// </summary>
	public Mode mode = Mode.Stop;
	/// <summary>
	/// すでにタップしたノーツの時間。
	/// </summary>
	private List<float> tapExcludedNoteTimeList = new List<float>();
	/// <summary>
	/// Star times already judged as hit or missed; found with exact float equality through
	/// Contains.
	/// </summary>
	private List<float> tapExcludedStarTimeList = new List<float>();
	/// <summary>
	/// Charge start times already hit, so Fire does not score them twice and CheckChargeNote knows
	/// the hold began properly.
	/// </summary>
	private List<float> tapExcludedChargeNoteStartTimeList = new List<float>();
	/// <summary>フルコンボ演出再生済みフラグ/// </summary>
	private bool isPlayFullComboEffect;
	/// <summary>曲終了時の演出再生済みフラグ/// </summary>
	private bool isPlayFinishSound;
	/// <summary>
	/// These three names are empty strings when the skin has no matching sound.
	/// </summary>
	private string noteTapSoundName;
	private string starTapSoundName;
	private string finishSoundName;

	/// <summary>
	/// 音楽タイマーを表示するか
	/// </summary>
	public bool isVisibleMusicTimer;

	/// <summary>
	/// Set when a recorded charge begins and read when it ends, so the start and end calls must
	/// come in pairs.
	/// </summary>
	private float recordChargeNoteStartTime;

	/// <summary>
	/// Each frame, does nothing outside Play and Record, counts down the tap block, turns the bar,
	/// then runs either the play checks or the record step.
	/// </summary>
	private void Update()
	{
		if (mode != Mode.Play && mode != Mode.Record)
		{
			return;
		}
		if (0 < touchBlockTimer)
		{
			// Counts down the block set by CheckThroughMissNote; Fire ignores presses while it
			// stays above zero.
			touchBlockTimer -= Time.deltaTime;
		}
		//回転
		if (!isRight)
		{
			// Turns at 360 / oneCycleTime degrees per second; with oneCycleTime 3 that is 120
			// degrees per second, in positive z when isRight is false and negative z when it is
			// true.
			barObj.transform.eulerAngles += CasualUtils.GetVector3(0, 0, 360 / oneCycleTime * Time.deltaTime);
		}
		else
		{
			barObj.transform.eulerAngles -= CasualUtils.GetVector3(0, 0, 360 / oneCycleTime * Time.deltaTime);
		}
		if (mode == Mode.Play)
		{
			// CheckPlayMusicLength can call Stop and switch mode to Stop, but the checks after it
			// still run for this frame.
			CheckPlayMusicLength();
			NotesObjectUpdate();
			CheckThroughMissStar();
			CheckThroughMissNote();
			CheckChargeNote();
			// Gives the bonus monster manager the same adjusted song time that the judgments use.
			SingletonBehaviour<MainGameBonusMonsterManager>.Instance.UpdateProcess(GetNowTime());
		}
		else if (mode == Mode.Record)
		{
			// Recording only moves the pending note forward; nothing is scored.
			CheckRecordNote();
		}
		if(isVisibleMusicTimer)
		{
			// The debug timer is updated only when enabled; Record turns it on and Init turns it
			// off.
			SingletonBehaviour<MusicTimer>.Instance.SetTime(GetNowTime());
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// Skin prefabs and sprites must be loaded before any notes are spawned from them.
		InitSkinObjs();
		isVisibleMusicTimer = false;

		// The staff-roll flag is used once: it is cleared, the staff roll is built under
		// staffrollBaseObj, and pausing is hidden.
		if (SingletonData<CommonData>.Instance.isViewStaffroll)
		{
			SingletonData<CommonData>.Instance.isViewStaffroll = false;
			GameObject basePrefabObj = ResourcesLoadUtil.GetGameObjDontCache("Prefabs/Game/StaffRoll", false);
			InstantiateManager.Instantiate(staffrollBaseObj, basePrefabObj);
			pauseButtonObj.SetActive(false);
		}
	}

	public void DelayPlayStart()
	{
		// Waits one second before Play; Stop's StopAllCoroutine call can cancel this wait if it
		// runs first.
		CoroutineCommon.CallWaitForSeconds(1f, () =>
			{
				Play();
				if (SingletonBehaviour<MainGameStaffrollContorller>.Instance != null)
				{
					SingletonBehaviour<MainGameStaffrollContorller>.Instance.MoveStart();
				}
			});
	}

	private void InitSkinObjs()
	{
		int selectSkinId = UserData.selectSkinId;
		// The custom format "00/" pads to two digits and adds a literal slash, so skin 3 gives
		// "Prefabs/Game/Skin/03/".
		string prefabPath = "Prefabs/Game/Skin/" + selectSkinId.ToString("00/");
		noteBaseObj = ResourcesLoadUtil.GetGameObj(prefabPath + "MusicNote", false);
		starBaseObj = ResourcesLoadUtil.GetGameObj(prefabPath + "MusicStar", false);
		chargeNoteBaseObj = ResourcesLoadUtil.GetGameObj(prefabPath + "ChargeNote", false);
		chargeStarBaseObj = ResourcesLoadUtil.GetGameObj(prefabPath + "MusicChargeStar", false);
		notePerfectBaseObj = ResourcesLoadUtil.GetGameObj(prefabPath + "NotePerfect", false);
		starHitBaseObj = ResourcesLoadUtil.GetGameObj(prefabPath + "StarPerfect", false);
		chargePerfectBaseObj = ResourcesLoadUtil.GetGameObj(prefabPath + "ChargePerfect", false);
		GameObject bgAcceessoryPrefabObj = ResourcesLoadUtil.GetGameObj(prefabPath + "SkinAccessory", false);
		// Skin accessories are optional; they are created only if the skin folder has the prefab.
		if (bgAcceessoryPrefabObj != null)
		{
			InstantiateManager.Instantiate(bgAcceessoryParent, bgAcceessoryPrefabObj);
		}
		GameObject bgAcceessoryBackPrefabObj = ResourcesLoadUtil.GetGameObj(prefabPath + "SkinAccessoryBg", false);
		if (bgAcceessoryBackPrefabObj != null)
		{
			InstantiateManager.Instantiate(bgAcceessoryBgParent, bgAcceessoryBackPrefabObj);
		}
		SkinMasterDataManager.SkinMasterData skinMasterData = SingletonBehaviour<SkinMasterDataManager>.Instance.GetSkinMasterData(selectSkinId);
		var skinResources = skinMasterData.GetSkinResource();
		bgImage.sprite = skinResources.backGround;
		bgImage.color = Color.white;
		// The monster image is hidden when the skin has no monster sprite.
		if (skinResources.monster == null)
		{
			bgMonsterImage.enabled = false;
		}
		else
		{
			bgMonsterImage.enabled = true;
			bgMonsterImage.sprite = skinResources.monster;
		}
		barImage.sprite = skinResources.bar;
		// A missing tap sound leaves an empty name, which is then passed to PlaySE like any other.
		if (skinResources.noteTapSound != null)
		{
			noteTapSoundName = skinResources.noteTapSound.name;
		}
		else
		{
			noteTapSoundName = string.Empty;
		}
		if (skinResources.starTapSound != null)
		{
			starTapSoundName = skinResources.starTapSound.name;
		}
		else
		{
			starTapSoundName = string.Empty;
		}
		if (skinResources.finishSound != null)
		{
			finishSoundName = skinResources.finishSound.name;
		}
		else
		{
			finishSoundName = string.Empty;
		}
	}

	/// <summary>
	/// 再生。
	/// </summary>
	public void Play(float startTime = 0f)
	{
		// Ignored unless stopped, so a second call during Ready or Play does not restart the song.
		if (mode != Mode.Stop)
		{
			return;
		}
		InitGame();
		// The bonus monster manager gets the last timed event, which runs after InitData has
		// computed lastMusicNotesTime.
		SingletonBehaviour<MainGameBonusMonsterManager>.Instance.Init(lastMusicNotesTime);
		// Ready holds Update idle until the start effect finishes and its callback switches to
		// Play and starts the music.
		mode = Mode.Ready;
		SingletonBehaviour<MainGameEffectsManager>.Instance.PlayStartEffect(() =>
		{
			mode = Mode.Play;
			SoundManager.Instance.PlayBGM(SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo).GetMusicSoundFileName(), false, startTime);
			//再生のタイミングを取る時用に使います。
			playStartTime = Time.time - startTime - UserData.CalcTimingAdjustTime();
			// GetNextNoteTime increments before reading index playCount - 1, so an index k
			// returned here makes the first note read be data index k.
			playCount = PlayMusicDataManager.SearchMusicNoteDataIndex(startTime);
			// Set to the start time first so that NextNote's play branch makes the previous note
			// time equal the start time.
			nextNoteTime = startTime - UserData.CalcTimingAdjustTime();
			NextNote(startTime - UserData.CalcTimingAdjustTime());
		});
	}

	/// <summary>
	/// Shared setup for Play and Record: it resets score, direction, timing data, charge input and
	/// combo display, and the two end-of-song flags.
	/// </summary>
	private void InitGame()
	{
		SingletonBehaviour<PlayScoreDataManager>.Instance.Init();
		// The first direction is random in play; Record sets it to true afterwards.
		isRight = ChoiceFirstMoveDirection();
		InitData();
		SingletonBehaviour<InputChargeManager>.Instance.Init();
		SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
		isPlayFullComboEffect = false;
		isPlayFinishSound = false;

		// Shows the timer text according to isVisibleMusicTimer at this point: Record has already
		// set it true, and Play uses the value left by Init or an earlier call.
		SingletonBehaviour<MusicTimer>.Instance.SetActiveText(isVisibleMusicTimer);
	}

	private void InitData()
	{
		playStartTime = 0;
		oldNoteTime = 0;
		nextNoteTime = 0;
		nextStarTimeList = new List<float>();
		nextChargeNoteTimeList = new List<SerializedMusicData.ChargedNoteData>();
		playCount = 0;
		//曲の長さを調べる
		firstMusicNotesTime = PlayMusicDataManager.GetMusicNoteAndStarAndChargeDataFirstTime();
		lastMusicNotesTime = PlayMusicDataManager.GetMusicNoteAndStarAndChargeDataLastTime();
		touchBlockTimer = 0;
		barObj.transform.eulerAngles = Vector3.zero;
		tapExcludedNoteTimeList = new List<float>();
		tapExcludedStarTimeList = new List<float>();
		tapExcludedChargeNoteStartTimeList = new List<float>();
		// The cycle time comes from the debug view here, replacing the inspector value each time a
		// game starts.
		oneCycleTime = SingletonBehaviour<GameDebugView>.Instance.GetBarCycleTime();
		// Objects from an earlier run are removed so that the object lists are empty before
		// NextNote fills them again.
		DestroyNoteObj();
		DestroyStarObjs();
		DestroyChargeNoteObjs();
	}

	private bool ChoiceFirstMoveDirection()
	{
		// The integer form of Random.Range excludes its upper bound, so this gives 0 or 1 with
		// even chance.
		return Random.Range(0, 2) == 0;
	}

	/// <summary>
	/// 記録。
	/// </summary>
	public void Record(float startTime = 0f)
	{
		// Recording starts the music at once, with no start effect, and uses the same clock setup
		// as Play's callback.
		if (mode != Mode.Stop)
		{
			return;
		}
		isVisibleMusicTimer = true;
		InitGame();
		isRight = true;
		SingletonBehaviour<MainGameContentsView>.Instance.SetActiveTapImage(true);
		SingletonBehaviour<GameDebugView>.Instance.SetActiveRecordStopButton(true);
		isVisibleMusicTimer = true;
		mode = Mode.Record;
		SoundManager.Instance.PlayBGM(SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo).GetMusicSoundFileName(), false, startTime);
		//再生のタイミングを取る時用に使います。
		playStartTime = Time.time - startTime - UserData.CalcTimingAdjustTime();
		playCount = PlayMusicDataManager.SearchMusicNoteDataIndex(startTime);
		nextNoteTime = startTime - UserData.CalcTimingAdjustTime();
		NextNote(startTime - UserData.CalcTimingAdjustTime());
	}

	/// <summary>
	/// 停止
	/// bool ... リザルト表示を行うか
	/// </summary>
	public void Stop(bool isResult = true)
	{
		// Cancels pending delayed calls, such as object activations and a waiting DelayPlayStart,
		// before leaving the current mode.
		CoroutineCommon.StopAllCoroutine();
		switch (mode)
		{
			// Only a Play stop with isResult shows an ending; Ready and Stop fall through to the
			// common reset below.
			case Mode.Play:
				if (isResult)
				{
					bool isStaffroll = false;
					// A staff-roll run ends on the review popup, and the staff roll is destroyed
					// before the clear effect plays.
					if (SingletonBehaviour<MainGameStaffrollContorller>.Instance != null)
					{
						SingletonBehaviour<MainGameStaffrollContorller>.Instance.Destroy();
						isStaffroll = true;
					}
					SingletonBehaviour<MainGameEffectsManager>.Instance.PlayClearEffect(() =>
						{
							if (isStaffroll)
							{
								PopupManager.CreatePopup("UI_Popup_EndingReview", true);
							}
							else
							{
								// The first result of a player who has not skipped the tutorial
								// shows only page 3 of the help, and the flag is set so the result
								// popup appears next time.
								if (!UserData.TutorialFirstResult
									&& !SingletonBehaviour<DebugManager>.Instance.isSkipTutorial)
								{
									GameObject helpPopup = PopupManager.CreatePopup("UI_Popup_Help", false);
									helpPopup.GetComponent<HelpContentsView>().InitViewPage3Only();
									UserData.TutorialFirstResult = true;
								}
								else
								{
									PopupManager.CreatePopup("UI_Popup_Result", true);
								}
							}
						}, 2f, true);
				}
				break;
			case Mode.Record:
				// If recording ran past the stored song length, the length is extended to the
				// current time before saving.
				if (GetNowTime() > PlayMusicDataManager.musicData.musicLength)
				{
					PlayMusicDataManager.SetMusicLength(GetNowTime());
				}
				PlayMusicDataManager.SaveRecordMusicData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo);
				SingletonBehaviour<MainGameContentsView>.Instance.SetActiveTapImage(false);
				SingletonBehaviour<MusicTimer>.Instance.SetActiveText(false);
				SingletonBehaviour<GameDebugView>.Instance.SetActiveRecordStopButton(false);
				break;
		}
		// Reached from every mode, so the mode is Stop and the music has stopped after any call.
		mode = Mode.Stop;
		SoundManager.Instance.StopBGM();
	}

	/// <summary>
	/// 記録情報消去。
	/// </summary>
	public void Reset()
	{
		// Erases the recorded data for the selected song and loads the song data again; this only
		// works while stopped.
		if (mode != Mode.Stop)
		{
			return;
		}
		PlayMusicDataManager.RemoveRecordMusicData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo);
		SingletonBehaviour<PlayMusicDataManager>.Instance.LoadMusicData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo);
	}

	/// <summary>
	/// ノートの時間を保存。
	/// </summary>
	public void SaveMusicNoteTimePoint()
	{
		// NextNote runs before the time is added, so the pending note only moves forward if it
		// already lies behind the tap.
		float nowTime = GetNowTime();
		NextNote(nowTime, true);
		PlayMusicDataManager.AddMusicNoteData(nowTime);
	}

	/// <summary>
	/// スターの時間を保存。
	/// </summary>
	public void SaveMusicStarTimePoint()
	{
		float nowTime = GetNowTime();
		PlayMusicDataManager.AddMusicStarData(nowTime);
	}

	/// <summary>
	/// Only remembers the hold start; nothing is saved until SaveMusicChargeNoteTimeEndPoint adds
	/// the pair.
	/// </summary>
	public void SaveMusicChargeNoteTimeStartPoint()
	{

		recordChargeNoteStartTime = GetNowTime();
	}

	public void SaveMusicChargeNoteTimeEndPoint()
	{

		PlayMusicDataManager.AddMusicChargeData(recordChargeNoteStartTime, GetNowTime());
	}

	/// <summary>
	/// 叩いた時の判定発火。
	/// </summary>
	public void Fire()
	{
		// Called on each press; judges at most one star or charge start per press and then the
		// pending note.
		if (0 < touchBlockTimer)
		{
			return;
		}
		float nowTime = GetNowTime();
		// Presses outside the span from the first event minus missRangeTime to the last event plus
		// missRangeTime are ignored here.
		if (nowTime < firstMusicNotesTime - missRangeTime)
		{
			//曲の前ロードが終わっていないタイミングだと判定は出さない。
			return;
		}
		else if (nowTime > lastMusicNotesTime + missRangeTime)
		{
			//曲の後ろはTouchDiskで判定を発火
			return;
		}
		// The loop below walks the charge and star lists from their first entries, each time
		// taking whichever head comes earlier, with charges winning ties; float.MaxValue marks a
		// list that is used up.
		bool isTapChargeNote = false;
		bool isTapStar = false;
		int indexChargeNote = 0;
		float chargeNoteTime = float.MaxValue;
		if (indexChargeNote < nextChargeNoteTimeList.Count)
		{
			chargeNoteTime = nextChargeNoteTimeList[indexChargeNote].startTime;
		}
		int indexStar = 0;
		float starTime = float.MaxValue;
		if (indexStar < nextStarTimeList.Count)
		{
			starTime = nextStarTimeList[indexStar];
		}
		while (true)
		{
			// A charge start is only ever judged as perfect here; a late or missing start is
			// scored as a miss by CheckChargeNote.
			if (chargeNoteTime <= starTime && chargeNoteTime != float.MaxValue)
			{
				if (!tapExcludedChargeNoteStartTimeList.Contains(chargeNoteTime)
					&& IsPerfectChargedStartTime(chargeNoteTime, nowTime))
				{
					Debug.Log("charge start perfect");
					GameObject perfectObj = InstantiateManager.Instantiate(notesParentObj, chargePerfectBaseObj);
					ChargeNote chargeNote = chargeNoteObjList[indexChargeNote].GetComponent<ChargeNote>();
					perfectObj.transform.eulerAngles = CasualUtils.GetVector3(barObj.transform.eulerAngles.x, barObj.transform.eulerAngles.y, chargeNote.startAngle);
					SingletonBehaviour<PlayScoreDataManager>.Instance.AddCombo(1);
					SingletonBehaviour<PlayScoreDataManager>.Instance.AddStar(1);
					SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayGoodEffect();
					SoundManager.Instance.PlaySE(starTapSoundName);
					// Tells the charge note to start its star following the bar; TapUp or
					// CheckChargeNote then settles the hold.
					chargeNoteObjList[indexChargeNote].GetComponent<ChargeNote>().StartStarObjToFollowBar();
					tapExcludedChargeNoteStartTimeList.Add(chargeNoteTime);
					isTapChargeNote = true;
				}
				indexChargeNote++;
				if (indexChargeNote < nextChargeNoteTimeList.Count)
				{
					chargeNoteTime = nextChargeNoteTimeList[indexChargeNote].startTime;
				}
				else
				{
					chargeNoteTime = float.MaxValue;
				}
			}
			else if (starTime != float.MaxValue)
			{
				// Stars already judged are skipped; otherwise one press gives either a perfect or,
				// in the outer band of the miss window, a miss.
				if (!tapExcludedStarTimeList.Contains(starTime))
				{
					if (IsPerfectStarTime(starTime, nowTime))
					{
						Debug.Log("star perfect");
						GameObject perfectObj = InstantiateManager.Instantiate(notesParentObj, starHitBaseObj);
						perfectObj.transform.eulerAngles = starObjList[indexStar].transform.eulerAngles;
						// The star object is destroyed but its slot is set to null, not removed,
						// so the indexes still match nextStarTimeList.
						Destroy(starObjList[indexStar]);
						starObjList[indexStar] = null;
						SingletonBehaviour<PlayScoreDataManager>.Instance.AddCombo(1);
						SingletonBehaviour<PlayScoreDataManager>.Instance.AddStar(1);
						SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayGoodEffect();
						// No tap sound for a star exactly at the last event time; the finish sound
						// from CheckPlayMusicLength is used at that point instead.
						if (starTime != lastMusicNotesTime)
						{
							SoundManager.Instance.PlaySE(starTapSoundName);
						}
						tapExcludedStarTimeList.Add(starTime);
						isTapStar = true;
					}
					else if (IsMissStarTime(starTime, nowTime))
					{
						Debug.Log("star miss: nowTime=" + nowTime + ", starTime=" + starTime);
						SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
						SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
						SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
						SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
						SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
						tapExcludedStarTimeList.Add(starTime);
						isTapStar = true;
					}
				}
				indexStar++;
				if (indexStar < nextStarTimeList.Count)
				{
					starTime = nextStarTimeList[indexStar];
				}
				else
				{
					starTime = float.MaxValue;
				}
			}
			// && binds more tightly than ||, so the loop stops after the first star or charge
			// judgment, or once both lists are used up.
			if (isTapStar || isTapChargeNote || indexChargeNote >= nextChargeNoteTimeList.Count && indexStar >= nextStarTimeList.Count)
			{
				break;
			}
		}
		// A star judged by this press blocks the note judgment, but a charge-start hit does not,
		// so one press can score both a charge start and the note.
		if (!tapExcludedNoteTimeList.Contains(nextNoteTime) && IsPerfectNoteTime(nowTime) && !isTapStar)
		{
			Debug.Log("note perfect");
			SingletonBehaviour<PlayScoreDataManager>.Instance.AddScore(1);
			SingletonBehaviour<PlayScoreDataManager>.Instance.AddCombo(1);
			SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayGoodEffect();
			GameObject perfectObj = InstantiateManager.Instantiate(notesParentObj, notePerfectBaseObj);
			// The perfect effect is given the note's angle, and NextNote then replaces newNote
			// with the following note.
			perfectObj.transform.eulerAngles = newNote.transform.eulerAngles;
			if (nextNoteTime != lastMusicNotesTime)
			{
				SoundManager.Instance.PlaySE(noteTapSoundName);
			}
			tapExcludedNoteTimeList.Add(nextNoteTime);
			NextNote(nowTime);
		}
		else if (!tapExcludedNoteTimeList.Contains(nextNoteTime) && IsMissNoteTime(nowTime) && !isTapStar && !isTapChargeNote)
		{
			Debug.Log("note miss: nowTime=" + nowTime + ", nextNoteTime=" + nextNoteTime);
			SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
			SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
			SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
			SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
			tapExcludedNoteTimeList.Add(nextNoteTime);
			NextNote(nowTime);
		}
		else if (nextNoteTime <= 0 && !isTapStar && !isTapChargeNote)
		{
			Debug.Log("note none miss");
			SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
			SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
			SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
			SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
		}
	}

	/// <summary>
	/// Called on release; every live charge note is checked for an early release or a release at
	/// its end.
	/// </summary>
	public void TapUp()
	{
		float nowTime = GetNowTime();
		for (int i = 0; i < nextChargeNoteTimeList.Count; i++)
		{
			if (chargeNoteObjList[i] == null)
			{
				continue;
			}
			SerializedMusicData.ChargedNoteData chargedNoteData = nextChargeNoteTimeList[i];
			float chargeStartTime = chargedNoteData.startTime;
			float chargeEndTime = chargedNoteData.endTime;
			// A release after the start window but before the end window is a miss, and the charge
			// note is removed.
			if (IsMissPointUpCharagedTime(chargeStartTime, chargeEndTime, nowTime))
			{
				SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
				SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
				SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
				SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
				SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
				DestroyChargeNoteObj(i);
			}
			// This window starts where the miss window above ends, so a note removed just above is
			// never read here as well.
			if (IsPerfectChargedEndTime(chargeEndTime, nowTime))
			{
				Debug.Log("charge end perfect");
				GameObject perfectObj = InstantiateManager.Instantiate(notesParentObj, chargePerfectBaseObj);
				ChargeNote chargeNote = chargeNoteObjList[i].GetComponent<ChargeNote>();
				perfectObj.transform.eulerAngles = CasualUtils.GetVector3(barObj.transform.eulerAngles.x, barObj.transform.eulerAngles.y, chargeNote.endAngle);
				SingletonBehaviour<PlayScoreDataManager>.Instance.AddCombo(1);
				SingletonBehaviour<PlayScoreDataManager>.Instance.AddStar(1);
				SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayGoodEffect();
				SoundManager.Instance.PlaySE(starTapSoundName);
				DestroyChargeNoteObj(i);
			}
		}
	}

	private bool IsPerfectChargedStartTime(float chargeStartTime, float nowTime)
	{
		// Half-open window: with a start of 10 and a range of 0.2 it accepts 9.8 <= now < 10.2.
		return chargeStartTime - chargeNotePerfectRangeTime <= nowTime && nowTime < chargeStartTime + chargeNotePerfectRangeTime;
	}

	private bool IsPerfectChargedEndTime(float chargeEndTime, float nowTime)
	{
		return chargeEndTime - chargeNotePerfectRangeTime <= nowTime && nowTime < chargeEndTime + chargeNotePerfectRangeTime;
	}

	private bool IsMissPointUpCharagedTime(float chargeStartTime, float chargeEndTime, float nowTime)
	{
		// True between start + range and end - range. For a charge shorter than twice the range
		// this is never true, so an early release there is not counted as a miss.
		return nowTime >= chargeStartTime + chargeNotePerfectRangeTime && chargeEndTime - chargeNotePerfectRangeTime > nowTime;
	}

	private bool IsPerfectStarTime(float starTime, float nowTime)
	{
		// With the default 0.15, a star at 5.0 is perfect for 4.85 <= now < 5.15.
		return starTime - perfectRangeTime <= nowTime && nowTime < starTime + perfectRangeTime;
	}

	private bool IsMissStarTime(float starTime, float nowTime)
	{
		bool isPerfect = IsPerfectStarTime(starTime, nowTime);
		if (isPerfect)
		{
			return false;
		}
		// Only the outer band counts: for a star at 5.0 with defaults, 4.8 <= now < 4.85 or 5.15
		// <= now < 5.2.
		return starTime - missRangeTime <= nowTime && nowTime < starTime + missRangeTime;
	}

	private float CalcMissStarBlockTime(float starTime, float nowTime)
	{
		return starTime - nowTime + missRangeTime;
	}

	private bool IsPerfectOverStarTime(float starTime, float nowTime)
	{
		// Only used after the perfect check has failed, where it means the perfect window has
		// already passed.
		return starTime - perfectRangeTime <= nowTime;
	}

	private bool IsPerfectNoteTime(float nowTime)
	{
		// Same window as the star check, but always for the single pending note nextNoteTime.
		return nextNoteTime - perfectRangeTime <= nowTime && nowTime < nextNoteTime + perfectRangeTime;
	}

	private bool IsMissNoteTime(float nowTime)
	{
		bool isPerfect = IsPerfectNoteTime(nowTime);
		if (isPerfect)
		{
			return false;
		}
		// As with stars, the miss band lies outside the perfect window but inside the miss window.
		return nextNoteTime - missRangeTime <= nowTime && nowTime < nextNoteTime + missRangeTime;
	}

	private float CalcMissNoteBlockTime(float nowTime)
	{
		return nextNoteTime - nowTime + missRangeTime;
	}

	private bool IsPerfectOverNoteTime(float nowTime)
	{
		return nextNoteTime - perfectRangeTime <= nowTime;
	}

	private void CheckPlayMusicLength()
	{
		float nowTime = GetNowTime();
		// Once the last event plus the miss range has passed, the full-combo effect and the finish
		// sound each play at most once, guarded by their flags.
		if (nowTime > lastMusicNotesTime + missRangeTime)
		{
			// A debug switch can force a full combo; it is cleared so it applies to one run only.
			if (SingletonBehaviour<DebugManager>.Instance.isFullComboClear)
			{
				SingletonBehaviour<DebugManager>.Instance.isFullComboClear = false;
				SingletonBehaviour<PlayScoreDataManager>.Instance.SetFullCombo();
			}
			if (!isPlayFullComboEffect
			    && SingletonBehaviour<PlayScoreDataManager>.Instance.IsFullCombo())
			{
				SingletonBehaviour<MainGameEffectsManager>.Instance.PlayFullComboEffect();
				isPlayFullComboEffect = true;
			}
			if (!isPlayFinishSound)
			{
				SoundManager.Instance.PlaySE(finishSoundName);
				isPlayFinishSound = true;
			}
		}
		//演奏が終わったら計測終了
		if (PlayMusicDataManager.musicData.musicLength <= nowTime)
		{
			
			Stop();
		}
	}

	/// <summary>
	/// Any unjudged star more than perfectRangeTime past its time counts as a miss; it is marked as
	/// judged but its object is kept.
	/// </summary>
	private void CheckThroughMissStar()
	{
		float nowTime = GetNowTime();
		for (int i = 0; i < nextStarTimeList.Count; i++)
		{
			float starTime = nextStarTimeList[i];
			if (tapExcludedStarTimeList.Contains(starTime))
			{
				continue;
			}
			if (starTime + perfectRangeTime < nowTime)
			{
				SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
				SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
				SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
				SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(false);
				SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
				tapExcludedStarTimeList.Add(starTime);
			}
		}
	}

	/// <summary>
	/// Does nothing when no note is pending; otherwise a note left more than perfectRangeTime
	/// behind is scored as a miss and the next note is taken.
	/// </summary>
	private void CheckThroughMissNote()
	{
		float nowTime = GetNowTime();
		if (nextNoteTime <= 0)
		{
			return;
		}
		if (nextNoteTime + perfectRangeTime < nowTime)
		{
			// Blocks Fire for touchBlockTime seconds, so a late press right after this miss is not
			// judged against the newly loaded note.
			touchBlockTimer = touchBlockTime;
			SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
			SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
			SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
			SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
			NextNote(nowTime);
		}
	}

	private void CheckRecordNote()
	{
		float nowTime = GetNowTime();
		if (nextNoteTime <= 0)
		{
			return;
		}
		// In recording, the pending note only moves forward once its time has passed, which keeps
		// the recorded objects appearing in sequence.
		if (nextNoteTime < nowTime)
		{
			NextNote(nowTime);
		}
	}

	/// <summary>
	/// Each frame, settles live charge notes: holding past end + range is a miss, and after start +
	/// range, not holding or a start that was never hit is also a miss.
	/// </summary>
	private void CheckChargeNote()
	{
		float nowTime = GetNowTime();
		for (int i = 0; i < nextChargeNoteTimeList.Count; i++)
		{
			if (chargeNoteObjList[i] == null)
			{
				continue;
			}
			SerializedMusicData.ChargedNoteData chargedNoteData = nextChargeNoteTimeList[i];
			if (chargedNoteData.endTime + chargeNotePerfectRangeTime < nowTime && SingletonBehaviour<InputChargeManager>.Instance.IsCharge())
			{
				SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
				SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
				SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
				SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
				SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
				DestroyChargeNoteObj(i);
			}
			else if (chargedNoteData.startTime + chargeNotePerfectRangeTime < nowTime)
			{
				// IsCharge comes from InputChargeManager; a start time missing from the tapped
				// list means the hold did not begin with a perfect start.
				if (!SingletonBehaviour<InputChargeManager>.Instance.IsCharge() || !tapExcludedChargeNoteStartTimeList.Contains(chargedNoteData.startTime))
				{
					SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
					SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
					SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
					SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
					SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
					DestroyChargeNoteObj(i);
				}
			}
		}
	}

	/// <summary>
	/// Chooses each object's animation by where now falls: inside the perfect window it gets
	/// PlayJustEntry, after it PlayJustExit. It runs every frame, so these calls repeat.
	/// </summary>
	private void NotesObjectUpdate()
	{
		float nowTime = GetNowTime();
		if (nextNoteTime > 0)
		{
			if (IsPerfectNoteTime(nowTime))
			{
				newNote.GetComponent<MusicObjectAnimation>().PlayJustEntry();
			}
			else if (IsPerfectOverNoteTime(nowTime))
			{
				newNote.GetComponent<MusicObjectAnimation>().PlayJustExit();
			}
		}
		for (int i = 0; i < nextStarTimeList.Count; i++)
		{
			float starTime = nextStarTimeList[i];
			GameObject starObj = starObjList[i];
			if (starObj == null)
			{
				continue;
			}
			if (IsPerfectStarTime(starTime, nowTime))
			{
				starObj.GetComponent<MusicObjectAnimation>().PlayJustEntry();
			}
			else if (IsPerfectOverStarTime(starTime, nowTime))
			{
				starObj.GetComponent<MusicObjectAnimation>().PlayJustExit();
			}
		}
	}

	private float GetNextNoteTime()
	{
		// Increments first, so a playCount of 0 reads note index 0 and leaves playCount at 1.
		playCount++;
		return GetNoteTime(playCount);
	}

	private float GetNoteTime(int targetPlayCount)
	{
		return PlayMusicDataManager.GetMusicNoteDataTime(targetPlayCount - 1);
	}

	/// <summary>
	/// 次のノートを検索。
	/// </summary>
	private void NextNote(float time, bool isRecord = false)
	{

		if (isRecord)
		{
			// A recording tap moves forward only if the pending note is already behind it;
			// otherwise the same note stays pending.
			oldNoteTime = time;
			if (nextNoteTime < oldNoteTime)
			{
				nextNoteTime = GetNextNoteTime();
			}
		}
		else
		{
			oldNoteTime = nextNoteTime;
			nextNoteTime = GetNextNoteTime();
		}
		// Fresh lists are built here, so the tapped-time lists and object lists must be rebuilt or
		// cleared to match them below.
		nextStarTimeList = new List<float>(PlayMusicDataManager.GetMusicStarDataTimes(oldNoteTime, nextNoteTime));
		nextChargeNoteTimeList = new List<SerializedMusicData.ChargedNoteData>(PlayMusicDataManager.GetMusicChargeDataTimes(oldNoteTime, nextNoteTime));
		// Set back to the current time so that placement angles are measured from where the bar is
		// now.
		oldNoteTime = time;
		if (!ExistsNextMusicData())
		{
			// With nothing left to judge, the direction still flips and all objects are removed,
			// leaving the object lists empty like the time lists.
			isRight = !isRight;
			DestroyNoteObj();
			DestroyStarObjs();
			DestroyChargeNoteObjs();
			return;
		}
		CreateNextMusicObjs();
	}

	private bool ExistsNextMusicData()
	{
		return nextNoteTime > 0 || nextStarTimeList.Count != 0 || nextChargeNoteTimeList.Count != 0;
	}

	private void CreateNextMusicObjs()
	{
		// Each new note reverses the bar, so it swings back and forth between notes, and the new
		// objects are placed in the new direction.
		isRight = !isRight;
		// A charge note still alive from the previous stretch counts as a miss before
		// CreateNewChargeNoteObjs destroys it.
		for (int i = 0; i < chargeNoteObjList.Count; i++)
		{
			if (chargeNoteObjList[i] == null)
			{
				continue;
			}
			SingletonBehaviour<PlayScoreDataManager>.Instance.AddMiss(1);
			SingletonBehaviour<PlayScoreDataManager>.Instance.SetCombo(0);
			SingletonBehaviour<DicisionEffectPlayer>.Instance.ComboReset();
			SingletonBehaviour<DicisionEffectPlayer>.Instance.PlayMissEffect(true);
			SingletonBehaviour<SoundPlayManager>.Instance.PlaySeMiss();
		}
		float chargeNoteCreateDelay = 0;
		CreateNewChargeNoteObjs(chargeNoteCreateDelay);
		int starObjCount = CreateNewStarObjs();
		// Stars appear at 0, 1, 2... times the step and the note comes after the last star: with
		// 0.1 and 2 stars the stars appear at 0 and 0.1 and the note at 0.3.
		float createDelay = createMusicObjDelay * (starObjCount + 1);
		CreateNewNoteObj(createDelay);
	}

	/// <summary>
	/// The note is made inactive, placed ahead of the bar, and switched on after the delay.
	/// </summary>
	private void CreateNewNoteObj(float createDelay)
	{
		DestroyNoteObj();

		if (nextNoteTime > 0)
		{
			newNote = InstantiateManager.Instantiate(notesParentObj, noteBaseObj);
			newNote.SetActive(false);
			// Places the note where the bar will be when it arrives: with a cycle of 3 and a note
			// 1.5 seconds ahead, this is 180 degrees, made negative when the bar turns in negative
			// z.
			float angle = 360 / oneCycleTime * (nextNoteTime - oldNoteTime);
			if (isRight)
			{
				angle *= -1;
			}
			newNote.transform.eulerAngles = CasualUtils.GetVector3(0, 0, barObj.transform.eulerAngles.z + angle);

			// The callback reads the newNote field when it runs, not the object made in this call.
			CoroutineCommon.CallWaitForSeconds(createDelay, () =>
				{
					if (newNote != null)
					{
						newNote.SetActive(true);
					}
				});
		}
	}

	/// <summary>
	/// Creates one inactive star per time in nextStarTimeList, in the same order, and returns how
	/// many were made for the note delay.
	/// </summary>
	private int CreateNewStarObjs()
	{
		DestroyStarObjs();
		int createStarObjCount = 0;
		foreach (float nextStarTime in nextStarTimeList)
		{
			createStarObjCount++;
			GameObject starObj = InstantiateManager.Instantiate(notesParentObj, starBaseObj);
			starObj.SetActive(false);
			float angle = 360 / oneCycleTime * (nextStarTime - oldNoteTime);
			if (isRight)
			{
				angle *= -1;
			}
			starObj.transform.eulerAngles = CasualUtils.GetVector3(0, 0, barObj.transform.eulerAngles.z + angle);
			starObjList.Add(starObj);
			float createDelay = createMusicObjDelay * (createStarObjCount - 1);

			// Each pass of the loop has its own starObj, so each delayed callback switches on its
			// own star unless that star has been destroyed.
			CoroutineCommon.CallWaitForSeconds(createDelay, () =>
				{
					if (starObj != null)
					{
						starObj.SetActive(true);
					}
				});
		}
		return createStarObjCount;
	}

	/// <summary>
	/// Creates one charge note per entry in nextChargeNoteTimeList, in the same order. Each is
	/// passed its start and end angles, its direction and the charge star prefab.
	/// </summary>
	private int CreateNewChargeNoteObjs(float createDelay)
	{
		DestroyChargeNoteObjs();
		int createChargeNoteObjCount = 0;
		foreach (SerializedMusicData.ChargedNoteData nextChargedNoteData in nextChargeNoteTimeList)
		{
			createChargeNoteObjCount++;
			GameObject chargeNoteObj = InstantiateManager.Instantiate(notesParentObj, chargeNoteBaseObj);
			chargeNoteObj.SetActive(false);

			// Both ends use the same angle formula as notes, measured from the current bar angle,
			// so the arc covers the bar's path during the hold.
			float startAngle = 360 / oneCycleTime * (nextChargedNoteData.startTime - oldNoteTime);
			float endAngle = 360 / oneCycleTime * (nextChargedNoteData.endTime - oldNoteTime);
			if (isRight)
			{
				startAngle *= -1;
				endAngle *= -1;
			}
			startAngle += barObj.transform.eulerAngles.z;
			endAngle += barObj.transform.eulerAngles.z;

			ChargeNote chargeNote = chargeNoteObj.GetComponent<ChargeNote>();
			chargeNote.Init(startAngle, endAngle, isRight, chargeStarBaseObj);

			chargeNoteObjList.Add(chargeNoteObj);
			float currentCreateDelay = createMusicObjDelay * (createChargeNoteObjCount - 1) + createDelay;

			CoroutineCommon.CallWaitForSeconds(currentCreateDelay, () =>
				{
					if (chargeNoteObj != null)
					{
						chargeNoteObj.SetActive(true);
					}
				});
		}
		return createChargeNoteObjCount;
	}

	/// <summary>
	/// 曲が開始してから現在の経過時間を秒で返す。<br />
	/// Game Setting のタイミング調整分を補正済み。
	/// </summary>
	private float GetNowTime()
	{
		float time;
		if (SoundManager.Instance.IsPlayingBGM())
		{
			time = SoundManager.Instance.GetBGMPlayTime();
		}
		else
		{
			time = Time.time - playStartTime;
		}
		return time - UserData.CalcTimingAdjustTime();
	}

	private void DestroyNoteObj()
	{
		if (newNote != null)
		{
			Destroy(newNote);
			newNote = null;
		}
	}

	private void DestroyStarObjs()
	{
		foreach (GameObject starObj in starObjList)
		{
			Destroy(starObj);
		}
		starObjList.Clear();
	}

	private void DestroyChargeNoteObjs()
	{
		foreach (var chargeNote in chargeNoteObjList)
		{
			Destroy(chargeNote);
		}
		chargeNoteObjList.Clear();
	}

	private void DestroyChargeNoteObj(int index)
	{
		// Sets the slot to null instead of removing it, so indexes still match
		// nextChargeNoteTimeList, and hides the charge bar effect.
		Destroy(chargeNoteObjList[index]);
		chargeNoteObjList[index] = null;
		chargeBarEffeckObj.SetActive(false);
	}

	/// <summary>
	/// ランキングスコアを計算
	/// </summary>
	/// <returns>ランキングに載るスコア</returns>
	private int CalcRankersScore()
	{
		int noteCount = PlayMusicDataManager.GetMusicNoteDataCount();
		int starCount = PlayMusicDataManager.GetMusicStarAndChargeDataCount();
		MusicMasterDataManager.MusicSettingData musicSettingData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo);
		int maxScore = musicSettingData.maxScore;
		int rankersScore = ScoreUtils.CalcScore(SingletonBehaviour<PlayScoreDataManager>.Instance.scoreCount,
							SingletonBehaviour<PlayScoreDataManager>.Instance.starCount, SingletonBehaviour<PlayScoreDataManager>.Instance.maxComboCount, noteCount, starCount, maxScore) + SingletonBehaviour<PlayScoreDataManager>.Instance.bonusMonsterScore;
		return rankersScore;
	}

	/// <summary>
	/// タップしたときのイベント(現在時間、ゴードエフェクト作成場所)
	/// </summary>
	public void MonsterTap(float monsterCreateTime, Vector3 tapGoodEffectPosition)
	{
		// Bonus is round(2000 - elapsed * 1000) kept within 1000 to 2000: a tap 0.3 s after the
		// monster appears gives 1700, and one after 1.5 s is raised to the floor of 1000.
		float nowTime = GetNowTime();
		float elapsedTime = nowTime - monsterCreateTime;
		var score = elapsedTime * 10;
		var bonusScore = Mathf.RoundToInt(2000 - (score * 100));
		bonusScore = Mathf.Clamp(bonusScore, 1000, 2000);
		SingletonBehaviour<PlayScoreDataManager>.Instance.AddBonusMonsterScore(bonusScore);
		SingletonBehaviour<MainGameBonusMonsterManager>.Instance.CreateTapGoodEffect(bonusScore, tapGoodEffectPosition);
		Debug.Log("MonsterTap score:" + bonusScore + ", elapsedTime:" + elapsedTime);
	}
}
