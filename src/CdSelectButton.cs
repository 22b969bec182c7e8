/*
 * After the shared transition check and click sound, opens the stage-select confirmation popup and
 * passes it the stage and music IDs set through Init or the Inspector.
 */
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>CD選択ボタン</summary>
public class CdSelectButton : SimpleBaseButton
{
	public int stageId;
	public int musicId;

	public void Init(int stageId, int musicId)
	{
		this.stageId = stageId;
		this.musicId = musicId;
	}

	// CDを選択したときの処理
    public void OnCdSelect()
    {
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		//練習をするかを選択させるポップアップを表示させる
		var ob = PopupManager.CreatePopup("UI_Popup_StageSelectConfirm");
		ob.GetComponent<StageSelectConfirmContentsView>().Init(stageId, musicId);
	}
}
