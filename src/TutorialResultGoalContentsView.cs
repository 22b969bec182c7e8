/*
 * Closing this view opens the UI_Popup_Result popup through PopupManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

/// <summary>
/// リザルトゲーム部分
/// </summary>
public class TutorialResultGoalContentsView : SingletonBehaviour<TutorialResultGoalContentsView>
{
	/// <summary>
	/// 閉じる処理
	/// </summary>
	public void OnClosePopup()
	{
		var uiobj = PopupManager.CreatePopup("UI_Popup_Result", true);
	}
}
