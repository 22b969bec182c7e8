/*
 * Fills an interview header node from its memory data and decides which set of shop link objects
 * may stay visible. OpenShop then logs the click and opens the shop URL stored by Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterviewHeaderNodeContentsView : MonoBehaviour {
    public Text titleText;
    public Text descriptionText;
    public Image headerImage;
    public Image[] cdJacketImages;

    public GameObject[] shopObjs;
    public GameObject[] officialModeShopObjs;

    private string shopUrl;
    private string shopAnalyticsLabel;

    public void Init(InterviewStoryMemoryDataManager.InterviewMemoryData interviewMemoryData) {
        titleText.text = interviewMemoryData.title;
        descriptionText.text = interviewMemoryData.description;
        headerImage.sprite = SingletonBehaviour<ResourceDataManager>.Instance.GetInterviewHeaderSprit( interviewMemoryData.headerImageIndex );
        foreach (var cdJacketImage in cdJacketImages)
        {
            // Every CD jacket image gets the same sprite, looked up by headerImageIndex.
            cdJacketImage.sprite = SingletonBehaviour<ResourceDataManager>.Instance.GetInterviewCdJacketSprit( interviewMemoryData.headerImageIndex );
        }
        // The URL and the label are kept for OpenShop, so Init must run before the shop button is
        // pressed.
        shopUrl = interviewMemoryData.shopUrl;
        shopAnalyticsLabel = interviewMemoryData.shopAnalyticsLabel;

        //isVisibleShopLink
        if (interviewMemoryData.isVisibleShopLink) {
            //officialModeの場合と、通常モードのオブジェクトを切り替え.
            if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode()){
                // Both branches only deactivate. In official mode shopObjs are hidden, otherwise
                // officialModeShopObjs are, and the other set keeps whatever active state it
                // already had.
                foreach (var shop in shopObjs)
                {
                    shop.SetActive(false);
                }
            }else{
                foreach (var shop in officialModeShopObjs)
                {
                    shop.SetActive(false);
                }
            }
		} else {
			// Without a shop link, both sets are hidden.
			foreach( var shop in shopObjs ) {
				shop.SetActive( false );
			}
            foreach (var shop in officialModeShopObjs)
            {
                shop.SetActive( false );
            }
        }
    }

    /// <summary>
    /// ボタンを押した時.
    /// </summary>
    public void OpenShop()
    {
        // Sends an analytics event with category PR, the stored label and action Interview, then
        // opens the stored URL.
        Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackEvent("PR", shopAnalyticsLabel, "Interview", 0);
        Application.OpenURL(shopUrl);
    }
}
