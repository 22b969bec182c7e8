/*
 * Shop popup buttons. OnShowMovie logs an analytics event and asks SalesMovieContentsView to play
 * a movie. OnMovieReward settles pending sales, starts speedy mode by setting its end time, and
 * closes the popup. Both handlers return early unless the transition check passes.
 */
using UnityEngine;
using Dortefen.Sound;
using Dortefen.PageFlow;
using Dortefen.Analytics;

public class SalesMovieButton : ButtonPopupCloseAnimation {

    public void OnShowMovie(){
		if (!CheckTransition(true))
		{
			return;
		}

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        SimpleGoogleAnalytics.Instance.TrackEvent("Movie", string.Empty, "Shop", 0);
        SingletonBehaviour<SalesMovieContentsView>.Instance.ShowMovie();
    }

    public void OnMovieReward()
    {
        if (!CheckTransition(true))
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        // Sales accrued so far are settled with the old end time before the new one is written.
        SingletonBehaviour<RackContentsView>.Instance.UpdateCdSalesDatasAndView();

        // Speedy mode ends MainGameConst.SpeedySalesModeTimeSec seconds after the current UTC
        // time.
        UserData.SpeedySalesEndTime = TimeUtil.GetDateTimeNowUtc().AddSeconds(MainGameConst.SpeedySalesModeTimeSec);

        Close();
    }

    public void Close()
    {
        base.OnClose(false, true, false);
    }
}
