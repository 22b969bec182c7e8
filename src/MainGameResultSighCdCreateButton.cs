/*
 * OK button of a result popup: once CheckTransition passes it runs the contents view's OK
 * processing, then closes the popup with its animation.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Sound;
using UnityEngine.UI;
using Dortefen.Analytics;

public class MainGameResultSighCdCreateButton : ButtonPopupCloseAnimation
{
    public void OnOk()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<MainGameResultSighCdCreateContentsView>.Instance.OkButtonProccess();
        Close();
    }

    public void Close()
    {
        OnClose(false, true, true);
    }
}
