/*
 * Resets the disk on click once CheckTransition passes, and dims its image whenever the disk is
 * not stopped. The doOnes flag makes each colour change happen once per switch between stopped and
 * running rather than every frame.
 */
using UnityEngine;
using Dortefen.PageFlow;
using UnityEngine.UI;
using Dortefen.Sound;

public class ResetButton : SimpleBaseButton
{
    bool doOnes;

    public void OnClick()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<DiskController>.Instance.Reset();
    }

    protected void Update()
    {
        if (SingletonBehaviour<DiskController>.Instance.mode != DiskController.Mode.Stop)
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
