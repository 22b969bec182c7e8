/*
 * The pre step unlocks the planet through the confirm view singleton and fades out the BGM before
 * chaining to the base pre step. The intermediate step stores the story IDs for key 1 and the
 * current progress count, the same way FlowLogic_PlanetArrivalToStory does.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_PlanetUnlockToStory : FlowBaseLogic {

	public override IEnumerator ExecutePreProcess () {
		// Planet開放
		PlanetUnlockConfirmContentsView planetUnlockConfirmContentsView = SingletonBehaviour<PlanetUnlockConfirmContentsView>.Instance;
		// Runs before the base pre step, so the planet is unlocked before any base handling.
		planetUnlockConfirmContentsView.UnlockPlanet();
		Dortefen.Sound.SoundManager.Instance.PlayBGMFadeOut();
		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePreProcess());
	}

	public override IEnumerator ExecuteIntermediateProcess () {
		// プレイ開始
		StoryMemoryDataManager.StoryMemoryData storyMemoryData = StoryMemoryDataManager.GetStoryMemoryData (1, UserData.GameProgressCount);
		UserData.NowStoryMajorID = storyMemoryData.majorId;
		UserData.NowStoryMinorID = storyMemoryData.minorId;
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}
}
