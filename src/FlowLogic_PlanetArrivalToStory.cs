/*
 * Before the base intermediate step runs, looks up the story memory entry for key 1 and the
 * current GameProgressCount. It then stores that entry's major and minor IDs as the current story.
 */
using UnityEngine;
using System.Collections;

public class FlowLogic_PlanetArrivalToStory : FlowBaseLogic {

	public override IEnumerator ExecuteIntermediateProcess () {
		// プレイ開始
		StoryMemoryDataManager.StoryMemoryData storyMemoryData = StoryMemoryDataManager.GetStoryMemoryData (1, UserData.GameProgressCount);
		UserData.NowStoryMajorID = storyMemoryData.majorId;
		UserData.NowStoryMinorID = storyMemoryData.minorId;
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}
}
