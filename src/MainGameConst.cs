public static class MainGameConst {
	//倍速モードの秒数 (DebugButton shortens it)
	public static int SpeedySalesModeTimeSec = 1800;
	//ログインボーナスで貰える星のかけら
	public const int LoginBonusRewardStarPieceCnt = 1;
}
