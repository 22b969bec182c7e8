/*
 * Pauses and resumes the main game from a button. Pausing plays the button sound, freezes game
 * time, opens the pause popup, pauses BGM and shows a rectangle ad; resuming hides the ad,
 * restores time scale 1 and restarts the BGM.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Sound;
using Dortefen.Fade;
using Casual.Advertisements;

public class PauseButton : SimpleBaseButton
{
    [HideInInspector]
    public bool disablePause = false;

    public void OnPause()
    {
        if(!CheckTransition())
        {
            return;
        }
        
        // disablePause blocks only pausing; the resume handler is not gated by it.
        if (disablePause == false)
        {
            SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

            Time.timeScale = 0;

            GameObject pauseObj = PopupManager.CreatePopup("UI_Popup_Pause", true);
            pauseObj.GetComponent<PauseContentsView>().PauseBGM();

            AdManager.Instance.EnableAd(AdManager.AdType.Rectangle);
        }
    }

    public void OnResumeAfterEvent()
    {
        AdManager.Instance.DisableAd(AdManager.AdType.Rectangle);

        Time.timeScale = 1;

        SingletonBehaviour<PauseContentsView>.Instance.RestartBGM();
    }
}
