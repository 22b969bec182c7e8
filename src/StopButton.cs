/*
 * Stops the disk on click once CheckTransition passes. Its dimming is the reverse of the other
 * transport buttons: the image is dimmed while the disk is stopped and restored while it runs,
 * with doOnes limiting colour writes to mode changes.
 */
using UnityEngine;
using Dortefen.PageFlow;
using UnityEngine.UI;
using Dortefen.Sound;

public class StopButton : SimpleBaseButton
{
    bool doOnes;

    public void OnClick()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<DiskController>.Instance.Stop(false);
    }

    protected void Update()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Stop)
        {
            if (doOnes == false)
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
