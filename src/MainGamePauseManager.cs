/*
 * Pauses the main game when the app is sent to the background: it plays the button sound, freezes
 * game time, opens the pause popup and pauses the BGM. Nothing happens during a fade, while the
 * disk is stopped, or when the app resumes.
 */
using UnityEngine;
using Dortefen.Sound;
using Dortefen.PageFlow;
using Dortefen.Fade;

public class MainGamePauseManager : SingletonBehaviour<MainGamePauseManager>
{
    void OnApplicationPause(bool pauseStatus)
    {
        if (FadeManager.Instance.IsFade())
        {
            return;
        }

        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Stop)
        {
            return;
        }

        if (pauseStatus)
        {
            MainGamePause();
        }
    }

    public void MainGamePause()
    {
        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        Time.timeScale = 0;

        GameObject pauseObj = PopupManager.CreatePopup("UI_Popup_Pause", true);
        pauseObj.GetComponent<PauseContentsView>().PauseBGM();
    }
}
