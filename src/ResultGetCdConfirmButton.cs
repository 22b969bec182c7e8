/*
 * Handles three choices on a result confirmation popup, each gated by CheckTransition and preceded
 * by the button sound. Unlocking through the yell option and giving up the reward both close this
 * popup, giving up after saving the sales and music user data through the result view. The
 * unlock-confirm choice opens a further popup and leaves this one open.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Sound;
using UnityEngine.UI;
using Dortefen.Analytics;

// リザルト 入手確認 仕様変更.
public class ResultGetCdConfirmButton : ButtonPopupCloseAnimation
{
    public void OnYellUnlock()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        SingletonBehaviour<ResultGetCdConfirmContentsView>.Instance.YellUnlock();

        Close();
    }

    public void OnUnlockConfirm()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        SingletonBehaviour<ResultGetCdConfirmContentsView>.Instance.CreateRackUnlockConfirmPopup();
    }

    public void OnGiveupObtain()
    {
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

        SingletonBehaviour<MainGameResultContensView>.Instance.SaveGetCdSalesDataListAndMusicUserData();

        Close();
    }

    public void Close()
    {
        OnClose(false, true, false);
    }
}
