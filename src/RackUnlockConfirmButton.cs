/*
 * Opens the unlock confirm popup for the rack view it is attached to, after the transition check
 * and the button sound.
 */
using UnityEngine;

using Dortefen.PageFlow;
using Dortefen.Sound;
using Dortefen.Analytics;

public class RackUnlockConfirmButton : SimpleBaseButton {
    public RackObjectContentsView parentRackObjectContentsView;
    
    public void OnUnlockConfirm()
    {
        if (!CheckTransition(true))
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

       // parentRackObjectContentsView must be assigned, because it supplies the rack index for the
       // popup.
       parentRackObjectContentsView.CreateRackUnlockConfirmPopup();
    }
}
