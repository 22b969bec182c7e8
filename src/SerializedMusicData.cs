using System.Collections.Generic;

/// <summary>
/// A chart. Times are seconds of the BGM. The field names are the stored form.
/// </summary>
[System.Serializable]
public class SerializedMusicData
{
	public float musicLength;
	public List<float> musicNoteDataList = new List<float>();
	public List<float> musicStarDataList = new List<float>();
	public List<ChargedNoteData> musicChargeDataList = new List<ChargedNoteData>();

	[System.Serializable]
	public class ChargedNoteData
	{
		public float startTime;
		public float endTime;

		public ChargedNoteData() { }

		public ChargedNoteData(float startTime, float endTime)
		{
			this.startTime = startTime;
			this.endTime = endTime;
		}
	}
}
