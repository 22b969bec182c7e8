/// <summary>
/// One page of the story script (a row of Csv/StoryData).
/// </summary>
public class StoryData
{
	public const int MEMBER_QUANTITY = 5;

	public int majorID;
	public int minorID;
	public int pageID;
	public string text;
	public int talkerPositionID;
	public string[] charaImages = new string[MEMBER_QUANTITY];
	public string backgroundImage;
	public int stageID;
	public string special;
	public bool isShout;
	public string balloonColor;
	public string bgmName;
	public string seName;
	public string twitterText;
}
