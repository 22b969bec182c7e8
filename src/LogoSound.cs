/*
 * Plays a fixed sound-effect clip through SoundManager whenever OnPlayLogoSe is invoked.
 */
using UnityEngine;
using Dortefen.Sound;

public class LogoSound : MonoBehaviour {
    public void OnPlayLogoSe() {
        SoundManager.Instance.PlaySE("se_dalbezo_soundlogo");
    }
}
