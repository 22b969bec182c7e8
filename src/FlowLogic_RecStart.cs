using System;
using System.Collections;

/// <summary>
/// To the recording-start (loading) screen: decides whether this play is a fes play, and starts
/// the loading bar once the screen is shown.
/// </summary>
public class FlowLogic_RecStart : FlowBaseLogic {

	public override IEnumerator ExecuteIntermediateProcess () {
		SetIsFesEvent();
		yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess());
	}

	public override IEnumerator ExecutePostProcess () {
		if (RecStartContaintsView.Instance != null) {
			RecStartContaintsView.Instance.StartProgress();
		}
		yield return MonoBehaviourObject.StartCoroutine(base.ExecutePostProcess());
	}

	/// <summary>
	/// A fes play is a play on the planet that holds the open festival.
	/// </summary>
	protected virtual void SetIsFesEvent () {
		DateTime now = TimeUtil.GetDateTimeNow();
		TimeSpan fesTime;
		bool isFesOpen = FesTimeUtil.GetFesOpenRemainingTime(now, UserData.LastFesDisplayTime, out fesTime);
		int fesOpenTargetStageId = FesTimeUtil.GetFesOpenTargetStageId(now, UserData.NowStageID, StageMasterDataManager.stageMasterData.Length);
		SingletonData<CommonData>.Instance.isFesEvent = isFesOpen && UserData.selectStageId == fesOpenTargetStageId;
	}
}
