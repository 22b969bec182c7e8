/*
 * Help popup that has a normal layout and a tutorial layout. Awake sets the normal layout.
 * InitTutorialView switches to the tutorial layout. Its OK handler tells DiskController to start
 * play after a delay.
 */
using UnityEngine;
using Dortefen.PageFlow;

public class RankersGameHelpContentsView : SingletonBehaviour<RankersGameHelpContentsView>
{
    public GameObject okButtonObj;
    public GameObject tutorialOKButtonObj;
    public GameObject closeButtonObj;
    public GameObject goalObj;

    void Awake()
    {
        okButtonObj.SetActive(true);
        tutorialOKButtonObj.SetActive(false);
        closeButtonObj.SetActive(true);
        goalObj.SetActive(false);
    }

    /// <summary>
    /// Must be called after Awake, which resets every object to the normal layout.
    /// </summary>
    public void InitTutorialView()
    {
        okButtonObj.SetActive(false);
        tutorialOKButtonObj.SetActive(true);
        closeButtonObj.SetActive(false);
        goalObj.SetActive(true);
    }

    public void OnTutorialOkClose()
    {
        SingletonBehaviour<DiskController>.Instance.DelayPlayStart();
    }
}
