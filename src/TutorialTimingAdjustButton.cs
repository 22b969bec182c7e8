/*
 * After the timing-adjust tutorial closes, it opens the timing setting popup.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class TutorialTimingAdjustButton : SimpleBaseButton
{
	public void OnTutorialTimingAdjustCloseAfter()
	{
		PopupManager.CreatePopup("UI_Popup_TimingSetting", true);
	}
}
