/*
 * Loading screen shown before the main game starts recording. It shows a random localized loading
 * tip and fills a progress slider in a random number of eased steps over progressTime. When the
 * last step ends, the start objects appear, the start button becomes usable, the message switches
 * to the completion text, and an animation and sound play.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Sound;
using Dortefen.Localize;

public class RecStartContaintsView : SingletonBehaviour<RecStartContaintsView>
{
	private float timer, stopTimer;
	[SerializeField]
	private Slider slider;
	[SerializeField]
	private Text loadingMessageText;
	[SerializeField]
	private GameObject[] recStartObjects;
	[SerializeField]
	private Button startButton;
	[SerializeField]
	private uTools.uTweener completeTextAnimation;

	private int splitNum;
	
	[SerializeField]
	public float progressTime = 3.0f;
	[SerializeField]
	private Vector2 splitRange = new Vector2(2, 5);
		
	private string[] loadingMessageConst = new string[] {
		"maingame_loading_message1",
		"maingame_loading_message2",
		"maingame_loading_message3",
		"maingame_loading_message4",
		"maingame_loading_message5",
		"maingame_loading_message6",
		"maingame_loading_message7",
		"maingame_loading_message8",
		"maingame_loading_message9",
		"maingame_loading_message10",
		"maingame_loading_message11",
		"maingame_loading_message12",
	};

	private void Start ()
	{
		Init ();
	}

	private void Init ()
	{
		// Picks one of the twelve message keys with equal chance, since the integer Random.Range
		// excludes its upper bound.
		int loadingMessageId = Random.Range (0, loadingMessageConst.Length);
		loadingMessageText.text = Localization.Get (loadingMessageConst [loadingMessageId]);
		slider.value = 0;

	}
	public void StartProgress ()
	{
		// The integer Random.Range excludes its upper bound, so the default range (2, 5) gives 2,
		// 3 or 4 steps.
		splitNum = Random.Range ((int)splitRange.x, (int)splitRange.y);
		float time = progressTime / splitNum;
		// Each step covers an equal share of the slider and starts when the step before it ends.
		// With 4 steps and 3 s, step 2 runs from 0.5 to 0.75, starts at 1.5 s and lasts 0.75 s.
		// Each step eases out on its own, so the bar moves in spurts.
		for (int i = 0; i < splitNum; i++) {
			// Only the last step has an oncomplete, so OnComplete runs once, after the bar reaches
			// 1.
			if (i == splitNum - 1) {
				iTween.ValueTo (gameObject, iTween.Hash (
					"from", (1f / splitNum * i),
					"to", 1f / splitNum * (i + 1),
					"time", time,
					"delay", time * i,
					"easetype",iTween.EaseType.easeOutCubic,
					"onupdate", "SetValue",
					"oncomplete", "OnComplete",
					"oncompletetarget", gameObject
				));
			} else {
				iTween.ValueTo (gameObject, iTween.Hash (
					"from", (1f / splitNum * i),
					"to", 1f / splitNum * (i + 1),
					"time", time,
					"delay", time * i,
					"easetype",iTween.EaseType.easeOutCubic,
					"onupdate", "SetValue"
				));
			}
		}
	}

	/// <summary>
	/// iTween's onupdate calls this by name with each tweened value.
	/// </summary>
	private void SetValue (float value)
	{
		slider.value = value;
	}

	private void OnComplete ()
	{
		Debug.Log ("OnComplete");
		foreach (GameObject o in recStartObjects) {
			o.SetActive (true);
		}
		startButton.interactable = true;
		loadingMessageText.text = Localization.Get ("maingame_loading_message_complete");
		completeTextAnimation.enabled = true;
		SoundManager.Instance.PlaySE ("se_cure", false);
	}
}
