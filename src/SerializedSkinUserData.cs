/// <summary>
/// An unlocked skin: bought with yell, or with money.
/// </summary>
[System.Serializable]
public class SerializedSkinUserData
{
	public bool isBuyYell = true;
}
