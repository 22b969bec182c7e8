/*
 * Advances the stage select tutorial by one step, with the common button sound, unless a page
 * transition is running.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class TutorialStageSelectButton : SimpleBaseButton
{
	public void OnTutorialNext()
	{
		//トランジション中なら終了
		if (CheckTransition(true) == false) return;

		//SEを鳴らす
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		//チュートリアル進行
		SingletonBehaviour<TutorialStageSelectContentsView>.Instance.TutorialNext();
	}
}
