/*
 * Keeps a stage ID from Init and, on click after the transition check and click sound, opens the
 * planet-unlock confirmation popup for it.
 */
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>キャンペーンボタン</summary>
public class PlanetUnlockButton : SimpleBaseButton
{
	/// <summary>
	/// Private, so Init is the only way to set it; without Init it stays 0.
	/// </summary>
	private int stageId;

	public void Init(int stageId)
	{
		this.stageId = stageId;
	}

	public void OnClick()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		//解放するかを選択させるポップアップを表示させる
		var ob = PopupManager.CreatePopup("UI_Popup_PlanetUnlockConfirm");
		ob.GetComponent<PlanetUnlockConfirmContentsView>().Init(stageId);
	}
}
