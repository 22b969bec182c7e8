/// <summary>
/// State of this run, not saved.
/// </summary>
public class CommonData {
	public int selectMusicId;
	//1:Easy 2:Normal 3:Hard
	public int selectMusicSubNo = 1;
	public bool isFesEvent;
	public bool isViewStaffroll;
	public bool isViewSalesReport;
	public bool isMemorySelectStory;
	public bool isInitGameCenter;
	public int viewTutoialNextStageId;
	public ScoreUtils.ScoreRank musicScoreRank = ScoreUtils.ScoreRank.C;

	private const float DiscCycleTime = 3f;

	/// <summary>
	/// The story just read is the ED of the planet the progress points at (an even minor id of the
	/// main story), so the next step is the arrival at the next planet.
	/// </summary>
	public bool IsStoryToStageArrival {
		get {
			return UserData.NowStoryMajorID == 1 && UserData.NowStoryMinorID == UserData.GameProgressCount
				&& UserData.NowStoryMinorID % 2 == 0;
		}
	}

	public float GetDiscCycleTime() {
		return DiscCycleTime;
	}
}
