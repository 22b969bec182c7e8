/*
 * Two tab handlers for the memory screen. Each runs the transition check and click sound, then
 * tells the memory view singleton to show either the interview parts or the story parts and hide
 * the other set.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Lobi;

/// <summary>メモリーボタン</summary>
public class MemorySelectButton : SimpleBaseButton
{
	public void OnInterviewTabClick()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		// Interviewが見れるパートを設置されている箇所を表示して、Storyが見れるパートを非表示にする
		SingletonBehaviour<MemorySelectContentsView>.Instance.SetActiveInterviewObjs();
	}

	public void OnStoryTabClick()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		// Storyが見れるパートを設置されている箇所を表示して、Interviewが見れるパートを非表示にする
		SingletonBehaviour<MemorySelectContentsView>.Instance.SetActiveStoryObjs();
	}
}
