/*
 * After the transition check and click sound, asks the linked skin select view to start buying the
 * skin.
 */
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>スキン解放購入開始ボタン</summary>
public class SkinUnlockButton : SimpleBaseButton
{
	public SkinSelectContentsView view;

	public void OnClick()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }
		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		view.BuySkin();
	}
}
