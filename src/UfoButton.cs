/*
 * Opens the memory select popup once the transition check passes and the common button sound
 * plays.
 */
using UnityEngine;

public class UfoButton : Dortefen.PageFlow.SimpleBaseButton {

	public void OnClick(){
		// 遷移中であれば操作を受け付けない.
		if( !( CheckTransition( true ) ) ) {
			return;
		}
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		SingletonBehaviour<StageSelectContentsView>.Instance.ShowMemorySelectPopup();
	}
}
