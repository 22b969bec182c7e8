/*
 * After the transition check and click sound, passes the click to the linked header view's
 * OpenShop, so the view field must be assigned.
 */
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>
/// Interview用製品のボタン
/// </summary>
public class InterviewHeaderNodeButton : SimpleBaseButton
{
	public InterviewHeaderNodeContentsView view;

	public void OnOpenShop()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		view.OpenShop();
	}
}
