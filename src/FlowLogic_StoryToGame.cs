/*
 * The intermediate step stops the BGM, fixes the selection to music 42 sub number 1 and sets
 * isViewStaffroll. It preloads that track from the MusicSound folder and clears isFesEvent before
 * FlowLogic_Game's intermediate step.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_StoryToGame : FlowLogic_Game {

	public override IEnumerator ExecuteIntermediateProcess () {
		Dortefen.Sound.SoundManager soundManager = Dortefen.Sound.SoundManager.Instance;
		soundManager.StopBGM();

		SingletonData<CommonData>.Instance.selectMusicId = 42;
		SingletonData<CommonData>.Instance.selectMusicSubNo = 1;
		SingletonData<CommonData>.Instance.isViewStaffroll = true;
		// Loading uses the music ID and sub number written just above, so those must be set first.
		soundManager.LoadBGM("MusicSound/" + MusicMasterDataManager.Instance.GetMusicSettingData (SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo).GetMusicSoundFileName());

		SingletonData<CommonData>.Instance.isFesEvent = false;
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}
}
