/*
 * Opens the app's store page, then runs the linked page-flow button's click so the ending flow
 * carries on as a normal press would.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Analytics;
using Dortefen.Sound;
using Dortefen.PageFlow;
using Dortefen.Fade;

public class EndingReviewButton : MonoBehaviour
{
    [SerializeField] PageFlowButton button;

    public void OnClickReviewButton()
    {
        Application.OpenURL(string.Format("https://play.google.com/store/apps/details?id={0}", "com.example.keyapp"));

        button.CallOnClick();
    }
}
