/*
 * On Start, shows the music whose id is in CommonData.selectMusicId: jacket, titles, release date,
 * formatted episode text and store link. The shop button is hidden when the record has an empty
 * store URL. Clicking it logs an analytics event with the music id and then opens that URL.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Analytics;

public class CdDetailContentsView : MonoBehaviour 
{
	[SerializeField]
	Image cdJacketImage;

	[SerializeField]
	Text songTitleText;

	[SerializeField]
	Text albamTitleText;

	[SerializeField]
	Text releaseDateText;

	[SerializeField]
	Text episodeText;

	[SerializeField]
	VerticalLayoutGroup episodeTextVLG;

	[SerializeField]
	GameObject shopButtonObj;

	string storeUrl;

	void Start()
	{
		Init();
	}

	void Init()
	{
		var data = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData(SingletonData<CommonData>.Instance.selectMusicId);
		cdJacketImage.sprite = data.GetJackectSprite();
		songTitleText.text = data.musicTitle;
		albamTitleText.text = data.albumName;
		releaseDateText.text = data.GetReleaseDateString();
		episodeText.text = CommonUtil.TextForming(data.GetEpisode(), episodeText, true);
		storeUrl = data.shopUrl;

		// Only an exactly empty string hides the button.
		if (storeUrl == string.Empty)
		{
			shopButtonObj.SetActive(false);
		}
		
		episodeTextVLG.enabled = true;
	}

	public void OnClickShopButton()
	{
		SimpleGoogleAnalytics.Instance.TrackEvent("PR", SingletonData<CommonData>.Instance.selectMusicId.ToString(), "Collection");
		Application.OpenURL(storeUrl);
	}
}
