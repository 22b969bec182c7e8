/// <summary>
/// The best record of one song and difficulty. A record never played has no rank yet (a value
/// below C), so the first clear is stored.
/// </summary>
[System.Serializable]
public class SerializedMusicUserData
{
	public const int NoRank = 4;

	public int score;
	public int maxCombo;
	public int clearCount;
	public int fullComboCount;
	public int rank = NoRank;

	public int ToRankValue()
	{
		return rank;
	}

	public void SetRank(int rankValue)
	{
		rank = rankValue;
	}
}
