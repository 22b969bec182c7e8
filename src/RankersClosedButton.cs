/*
 * After the transition check and the common button sound, opens an external web page in the system
 * browser.
 */
using UnityEngine;
using Dortefen.Analytics;

using Dortefen.PageFlow;

public class RankersClosedButton : SimpleBaseButton {

    public void OnOpenDalbeZoTwitter()
    {
        if (!CheckTransition(true))
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        Application.OpenURL("https://twitter.com/sample_official");
    }
}
