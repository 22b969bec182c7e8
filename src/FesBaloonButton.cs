/*
 * After the transition check and click sound, asks the festival event controller to scroll to its
 * target.
 */
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>フェスイベント達成時の風船</summary>
public class FesBaloonButton : SimpleBaseButton
{
	public void OnClick()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		SingletonBehaviour<FesEventController>.Instance.FesTargeScrollFocus();
	}

}
