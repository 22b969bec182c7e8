/*
 * Buttons on a result popup: one shows a movie through the contents view and logs an analytics
 * event, the other runs the view's OK processing and closes the popup with its animation. Both do
 * nothing while CheckTransition fails.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Sound;
using UnityEngine.UI;
using Dortefen.Analytics;

public class MainGameResultCdCreateButton : ButtonPopupCloseAnimation
{
    public void OnShowMovie()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // Google アナリティクス
        SimpleGoogleAnalytics.Instance.TrackEvent("Movie", string.Empty, "Rankup");

        SingletonBehaviour<MainGameResultCdCreateContentsView>.Instance.ShowMovie();
    }

    public void OnOk()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<MainGameResultCdCreateContentsView>.Instance.OkButtonProccess();
        Close();
    }

    public void Close()
    {
        OnClose(false, true, true);
    }
}
