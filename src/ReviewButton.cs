/*
 * Opens the app's store page, then closes the enclosing popup with its close animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviewButton : MonoBehaviour
{
    [SerializeField] ButtonPopupCloseAnimation closeAnimation;

    public void OnClickReviewButton()
    {
        Application.OpenURL(string.Format("https://play.google.com/store/apps/details?id={0}", "com.example.keyapp"));

        closeAnimation.OnClose();
    }
}
