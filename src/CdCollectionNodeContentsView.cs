/*
 * Holds the display parts and id of one CD entry. CreateCdDetail writes musicId into the shared
 * CommonData as the selected music, then creates the CD detail popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

public class CdCollectionNodeContentsView : MonoBehaviour 
{
	[SerializeField]
	public Image cdJacketImage;
	[SerializeField]
	public Text songTitle;
	[SerializeField]
	public GameObject newObj;

	[HideInInspector]
	public int musicId;

	public void CreateCdDetail()
	{
		SingletonData<CommonData>.Instance.selectMusicId = musicId;
		PopupManager.CreatePopup("UI_Popup_CdDetail", true);
	}
}
