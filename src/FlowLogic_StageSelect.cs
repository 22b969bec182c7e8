/*
 * Stage select flow that can send the player to Story instead. The intermediate step sets
 * NextScreenId to "Story" when the memory entry for key 1 and the current progress exists and is
 * not completed yet. The post step checks NextScreenId, and only the stage select path starts BGM,
 * initializes the view and enables ads.
 */
using System.Collections;
using Dortefen.Sound;
using Dortefen.Fade;
using Casual.Advertisements;
using Casual.GameCenter;

public class FlowLogic_StageSelect : FlowBaseLogic {

	public override IEnumerator ExecutePreProcess () {
		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePreProcess());
	}

	public override IEnumerator ExecuteIntermediateProcess () {
		// A progress count of 0 is raised to 1 and saved, so the lookup below never uses 0.
		if (UserData.GameProgressCount == 0) {
			UserData.GameProgressCount = 1;
		}
		StoryMemoryDataManager.StoryMemoryData storyMemoryData = StoryMemoryDataManager.GetStoryMemoryData(1, UserData.GameProgressCount);
		// If the entry is missing or already completed, NextScreenId is left as it was and the
		// story IDs are not touched.
		if (null != storyMemoryData && !StoryMemoryUserDataManager.ContainsCompletedMemoryIdList (storyMemoryData.GetMemoryId())) {
			UserData.NowStoryMajorID = storyMemoryData.majorId;
			UserData.NowStoryMinorID = storyMemoryData.minorId;
			NextScreenId = "Story";
		}
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}

	public override IEnumerator ExecutePostProcess () {
		// When the intermediate step chose Story, all of this is skipped and only the base post
		// step runs.
		if (NextScreenId != "Story") {
			SoundManager soundManager = SoundManager.Instance;
			soundManager.PlayBGMFadeOutIn("bgm_select", 0.0f);
			
			SingletonBehaviour<StageSelectContentsView>.Instance.Init();

			while (FadeManager.Instance.IsFade()) {
				yield return null;
			}

			AdManager adManager = AdManager.Instance;
			adManager.EnableAd (AdManager.AdType.Interstitial);

			// Half a second later, GameCenter is initialized once; the isInitGameCenter flag stops
			// any repeat on later visits.
			CoroutineCommon.CallWaitForSeconds(0.5f, delegate {
				// GameCenter初期化
				if (!SingletonData<CommonData>.Instance.isInitGameCenter) {
					GameCenterServiceManager.Instance.Init();
					SingletonData<CommonData>.Instance.isInitGameCenter = true;
				}
			});
		}
		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePostProcess());
	}
}
