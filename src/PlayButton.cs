/*
 * Starts playback from the debug view's start time when the disk is stopped, and dims its own
 * image whenever the disk is not stopped.
 */
using UnityEngine;
using Dortefen.PageFlow;
using UnityEngine.UI;
using Dortefen.Sound;

public class PlayButton : SimpleBaseButton
{
    /// <summary>
    /// Tracks whether the dimmed colour is applied, so the Image colour is written only when the
    /// disk crosses between stopped and not stopped, not every frame.
    /// </summary>
    bool doOnes;

    public void OnClick()
    {
        if (!CheckTransition())
        {
            return;
        }

        // A click while the disk is running is ignored.
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Stop)
        {
            SingletonBehaviour<DiskController>.Instance.Play(
                SingletonBehaviour<GameDebugView>.Instance.GetMusicStartTime());
        }
    }

    protected void Update()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode != DiskController.Mode.Stop)
        {
            if(doOnes == false)
            {
                GetComponent<Image>().color = new Color(0.5882353f, 0.5882353f, 0.5882353f);
                doOnes = true;
            }
        }
        else
        {
            if (doOnes == true)
            {
                doOnes = false;
                GetComponent<Image>().color = Color.white;
            }
        }
    }
}
