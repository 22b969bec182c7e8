/*
 * Debug-panel button handlers that keep no state of their own and act only on shared singletons:
 * the debug view, the debug manager, the save store and the music-timer display.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Sound;
using UnityEngine.UI;
using Casual.Advertisements;

public class GameDebugButton : SimpleBaseButton
{
    public void OnClickDebug()
    {
        // Only opening the panel is gated by the transition check; closing and every other handler
        // act at once.
        if (!CheckTransition())
        {
            return;
        }

        SingletonBehaviour<GameDebugView>.Instance.SetActiveDebugBaseObj(true);
    }

    public void OnClickClose()
    {
        SingletonBehaviour<GameDebugView>.Instance.SetActiveDebugBaseObj(false);
    }

    public void OnClickViewScore()
    {
        SingletonBehaviour<GameDebugView>.Instance.ChangeActiveViewScoreObject();
    }

    public void OnClickInitSaveData()
    {
        SaveDataManager.ClearSave();

        Application.Quit();
    }

    public void OnFullComboClear()
    {
        SingletonBehaviour<DebugManager>.Instance.isFullComboClear = true;
    }

    public void OnChangeVisibleMusicTimer()
    {
        // The flag is flipped on the disk controller first, then its new value is pushed to the
        // timer text so both agree.
        SingletonBehaviour<DiskController>.Instance.isVisibleMusicTimer = !SingletonBehaviour<DiskController>.Instance.isVisibleMusicTimer;
        SingletonBehaviour<MusicTimer>.Instance.SetActiveText(SingletonBehaviour<DiskController>.Instance.isVisibleMusicTimer);
    }
}
