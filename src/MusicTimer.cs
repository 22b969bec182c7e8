/*
 * Shows an elapsed time in a text field with two decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Sound;

public class MusicTimer : SingletonBehaviour<MusicTimer> {

    public Text text;

	public void SetActiveText (bool enabled) {
		// Resets the text to "0.00" whether it is being shown or hidden.
		SetTime (0f);
        text.gameObject.SetActive(enabled);
    }

    public void SetTime (float time) {
        text.text = time.ToString("0.00");
    }
}
