/*
 * Drives a full-screen light whose colour the player picks from a row of buttons, with one button
 * ID reserved for a cycling rainbow. Init keeps the screen awake, tints each button from the
 * matching colour entry and shows a one-time tutorial popup. OnDestroy puts the screen timeout
 * back. Nothing in Update runs until ApplyPsylliumColor has been called once. After that, Update
 * hides the buttons after a short idle time, brings them back on any press, and advances the
 * rainbow hue while that ID is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;
using Dortefen.Analytics;

public class PsylliumContentsView : MonoBehaviour {
	private const float BUTTON_DISABLE_TIME = 2f;
	private const int RAINBOW_ID = 6;
	[SerializeField]
	private Color[] psylliumColors;
	[SerializeField]
	private Image[] psylliumButtonImages;
	[SerializeField]
	private GameObject psylliumLightObject;
	[SerializeField]
	private Image psylliumLightImage;
	[SerializeField]
	private Text psylliumLightText;

	private float myTime;

	[SerializeField]
	private GameObject[] buttonObjects;
	[SerializeField]
	private uTools.uTweenPosition[] colorChangeButtonTweens;
	private float buttonTweenTime = 0.2f;

	private int nowPsylliumColorID;

	[SerializeField]
	private float rainbowChangeTime;
	private float rainbowTimeCounter;
	private Color rainbowColor;

	private bool isColorSelected;

	void Awake(){
	}

	void Start(){
		Init ();
	}

	private int lastSleepTimeout;
	private void Init(){
		// The previous timeout is saved here so that OnDestroy can restore it. The screen then
		// stays on for as long as this view exists.
		lastSleepTimeout = Screen.sleepTimeout;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Button i takes colour entry i, so psylliumColors needs at least as many entries as
		// psylliumButtonImages.
		for (var i = 0; i < psylliumButtonImages.Length; i++) {
			psylliumButtonImages [i].color = psylliumColors [i];
		}
		foreach (var iTween in colorChangeButtonTweens) {
			iTween.duration = buttonTweenTime;
		}
		if (!UserData.TutorialFirstPsyllium && !SingletonBehaviour<DebugManager>.Instance.isSkipTutorial) {
			PopupManager.CreatePopup("UI_Popup_Tutorial_Psyllium");
			UserData.TutorialFirstPsyllium = true;
		}
		SimpleGoogleAnalytics.Instance.TrackScreenview("Stage_Psyllium");
	}

	private void OnDestroy(){
		Screen.sleepTimeout = lastSleepTimeout;
	}

	public void SetButtonsActive(bool value){
		foreach (var button in buttonObjects) {
			button.SetActive(value);
		}
		foreach (var iTween in colorChangeButtonTweens) {
			iTween.enabled = value;
		}
	}

	/// <summary>
	/// Every ID other than RAINBOW_ID indexes psylliumColors directly, so it must be a valid index
	/// into that array.
	/// </summary>
	public void ApplyPsylliumColor(int buttonID){
		if (!isColorSelected) {
			isColorSelected = true;
		}
		nowPsylliumColorID = buttonID;
		if (nowPsylliumColorID != RAINBOW_ID) {
			psylliumLightImage.color = psylliumColors [nowPsylliumColorID];
		} else {
			// Rainbow starts at hue 0, which is red, and the counter is reset so the cycle
			// restarts from the beginning.
			psylliumLightImage.color = Color.HSVToRGB(0, 1, 1);
			rainbowTimeCounter = 0;
		}
	}//ApplyPsylliumColor() …

	void Update(){
		if (!isColorSelected) {
			return;
		}
		myTime += Time.deltaTime;
		// Once 2 seconds pass with no press, the buttons are hidden. If the mouse button is held
		// in the same frame, the block below shows them again and resets the timer.
		if (myTime > BUTTON_DISABLE_TIME) {
			SetButtonsActive (false);
		}
		if (Input.GetMouseButton (0)) {
			myTime = 0;
			// The first button object stands in for the whole set, so buttonObjects must not be
			// empty.
			if (!buttonObjects [0].activeSelf) {
				SetButtonsActive (true);
			}
		}

		// The hue is counter divided by rainbowChangeTime, and Lerp clamps it to the range 0 to 1.
		// For example, with a change time of 3 and a counter of 1.5, the hue is 0.5, which is
		// cyan. The colour comes from the counter before this frame's increment, and
		// rainbowChangeTime is expected to be positive.
		rainbowColor = Color.HSVToRGB(Mathf.Lerp(0f, 1f, rainbowTimeCounter / rainbowChangeTime), 1, 1);
		if (nowPsylliumColorID == RAINBOW_ID) {
			rainbowTimeCounter += Time.deltaTime;
			if (rainbowTimeCounter > rainbowChangeTime) {
				// Subtracting the period, instead of setting the counter to zero, keeps the
				// overshoot, so the hue cycle has no jump.
				rainbowTimeCounter -= rainbowChangeTime;
			}
			psylliumLightImage.color = rainbowColor;
		}
	}

}//PsylliumContentsView class …
