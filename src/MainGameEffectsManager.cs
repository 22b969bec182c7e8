/*
 * Plays the main game's start, clear and full-combo effects by activating their objects and
 * scheduling when they are hidden again through CoroutineCommon.CallWaitForSeconds. Clear and full
 * combo use two nested waits: the first delays the effect and its sound, the second hides it after
 * its view time. Start and clear effects run the caller's callback once the effect is hidden.
 */
using UnityEngine;
using Dortefen.Sound;
using UnityEngine.Events;

public class MainGameEffectsManager : SingletonBehaviour<MainGameEffectsManager> {

	const float ClearDelayTime = 2f;
	const float FullComnboDelayTime = 0f;

	[Header ("StartEffect")]
	public GameObject startEffect;
	[Header ("ClearEffect")]
	public GameObject clearEffect;
	public GameObject fullComboEffect;

	public float startEffectViewTime = 3f;
	public float clearEffectViewTime = 3f;
	public float fullComboEffectViewTime = 3.5f;

	public void PlayStartEffect (UnityAction action) {
		// Deactivating before activating makes the object run its enable again even if it is still
		// active from a previous play.
		startEffect.SetActive (false);
		startEffect.SetActive (true);
		CoroutineCommon.CallWaitForSeconds (startEffectViewTime, () => {
			startEffect.SetActive (false);
			if (action != null) {
				action ();
			}
		});
	}
	
	/// <summary>
	/// With the defaults, the clear effect and jingle appear after 2 s, stay for
	/// clearEffectViewTime (3 s), and the callback runs about 5 s after the call.
	/// </summary>
	public void PlayClearEffect (UnityAction action, float delayTime = ClearDelayTime, bool isPlayClearJingle = true) {
		CoroutineCommon.CallWaitForSeconds (delayTime, () => {
			clearEffect.SetActive (true);
			if (isPlayClearJingle) {
				SoundManager.Instance.PlaySE ("jgl_clear", false);
			}
			CoroutineCommon.CallWaitForSeconds (clearEffectViewTime, () => {
				clearEffect.SetActive (false);
				if (action != null) {
					action ();
				}
			});
		});
	}
	
	/// <summary>
	/// Has no completion callback. With the defaults it appears at once with its sound and hides
	/// after fullComboEffectViewTime (3.5 s).
	/// </summary>
	public void PlayFullComboEffect (float delayTime = FullComnboDelayTime) {
		CoroutineCommon.CallWaitForSeconds (delayTime, () => {
			fullComboEffect.SetActive (true);
			SoundManager.Instance.PlaySE ("se_perfect", false);
			CoroutineCommon.CallWaitForSeconds (fullComboEffectViewTime, () => {
				fullComboEffect.SetActive (false);
			});
		});
	}
}
