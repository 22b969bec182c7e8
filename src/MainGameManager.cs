/*
 * Sets up a main game session at scene start from the song and difficulty stored in CommonData. It
 * logs a screen view unless the staff roll is being shown, loads the song's note data, then
 * initialises the contents view, debug view and disk in that order. Last, it either shows a help
 * popup the first time a difficulty group is played or starts playback after a delay.
 */
using UnityEngine;
using Dortefen.Debug;
using Dortefen.Sound;
using Dortefen.PageFlow;

public class MainGameManager : MonoBehaviour
{
    void Start ()
    {
        Init();
	}

    // 初期化.
    private void Init()
    {
        if(!SingletonData<CommonData>.Instance.isViewStaffroll)
        {
            // Joins song id, sub number and fes flag; 12, 2 and false give "Stage_12_2_False",
            // since a bool prints as True or False.
            string id =
             "Stage_" + "" +
             SingletonData<CommonData>.Instance.selectMusicId
             + "_" + SingletonData<CommonData>.Instance.selectMusicSubNo +
             "_" + SingletonData<CommonData>.Instance.isFesEvent;

            Dortefen.Analytics.SimpleGoogleAnalytics.Instance.TrackScreenview(id);
        }

        // 選択された曲の再生データを読み込む.
        PlayMusicDataManager.Init();
        SingletonBehaviour<PlayMusicDataManager>.Instance.LoadMusicData(
             SingletonData<CommonData>.Instance.selectMusicId,
             SingletonData<CommonData>.Instance.selectMusicSubNo);

        // 各コンテンツの初期化.
        SingletonBehaviour<MainGameContentsView>.Instance.Init(SingletonData<CommonData>.Instance.selectMusicId);

        // 開発用コンテンツ.
        SingletonBehaviour<GameDebugView>.Instance.Init();

        // ディスク.
        SingletonBehaviour<DiskController>.Instance.Init();

        bool isShowTutorial = false;

        // Sub numbers 1 and 2 share one tutorial flag and page 1, sub number 3 has its own flag
        // and page 2; any other sub number never shows a tutorial.
        if (SingletonData<CommonData>.Instance.selectMusicSubNo == 1 || SingletonData<CommonData>.Instance.selectMusicSubNo == 2)
        {
            if (UserData.TutorialGameStartEasyNormal == false)
            {
                if (SingletonBehaviour<DebugManager>.Instance.isSkipTutorial == false)
                {
                    GameObject buf = PopupManager.CreatePopup("UI_Popup_Help", false);
                    buf.GetComponent<HelpContentsView>().InitViewPage1Only();
                    // The flag is saved as soon as the popup is created, so each group's help is
                    // shown once.
                    UserData.TutorialGameStartEasyNormal = true;
                    isShowTutorial = true;
                }
            }
        }
        else if (SingletonData<CommonData>.Instance.selectMusicSubNo == 3)
        {
            if (UserData.TutorialGameStartHard == false)
            {
                if (SingletonBehaviour<DebugManager>.Instance.isSkipTutorial == false)
                {
                    GameObject buf = PopupManager.CreatePopup("UI_Popup_Help", false);
                    buf.GetComponent<HelpContentsView>().InitViewPage2Only();
                    UserData.TutorialGameStartHard = true;
                    isShowTutorial = true;
                }
            }
        }

        // When the help popup has been shown, playback is not started here.
        if (!isShowTutorial)
        {
            // 曲再生.
            SingletonBehaviour<DiskController>.Instance.DelayPlayStart();
        }
    }
}
