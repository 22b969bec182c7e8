/*
 * Controls a three-page help popup. Awake shows the paged view, with toggles that follow the
 * scroll snap position. Each InitViewPageNOnly call instead locks scrolling, shows a single page
 * and hides the toggles and close button. It also shows a page-specific button: pages 1 and 2 lead
 * to game start, and page 3 leads to the result popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;

public class HelpContentsView : SingletonBehaviour<HelpContentsView>
{
    public ScrollSnapSelector scrollSnapSelector;
    public Toggle[] helpPageToggles;
    public GameObject[] scrollViewContents;

    public GameObject goalObj;
    public GameObject pageToggleBaseObj;
    public GameObject page1ButtonObj;
    public GameObject page2ButtonObj;
    public GameObject page3ButtonObj;
    public GameObject page3ToResultButtonObj;
    public GameObject closeButtonObj;

    /// <summary>
    /// Last hIndex the toggles were synced to, so toggles are redrawn only when the snapped page
    /// changes.
    /// </summary>
    private int viewPage;

    void Awake()
    {
        viewPage = 0;
        // The default layout shows the page toggles and the page 3 button, and hides the goal
        // object and the other page buttons.
        goalObj.SetActive(false);
        pageToggleBaseObj.SetActive(true);
        page1ButtonObj.SetActive(false);
        page2ButtonObj.SetActive(false);
        page3ButtonObj.SetActive(true);
        page3ToResultButtonObj.SetActive(false);

        ChangePageToggle();
    }

    public void InitViewPage1Only()
    {
        // Snap scrolling is disabled, so the user cannot swipe away from the single page shown.
        scrollSnapSelector.enabled = false;
        goalObj.SetActive(true);
        pageToggleBaseObj.SetActive(false);
        page1ButtonObj.SetActive(true);
        closeButtonObj.SetActive(false);

        // Only the first content page stays active; every other entry in scrollViewContents is
        // hidden.
        for (var i = 0; i < scrollViewContents.Length; i++)
        {
            if(i == 0)
            {
                scrollViewContents[i].SetActive(true);
            }
            else
            {
                scrollViewContents[i].SetActive(false);
            }
        }
    }

    public void InitViewPage2Only()
    {
        scrollSnapSelector.enabled = false;
        goalObj.SetActive(true);
        pageToggleBaseObj.SetActive(false);
        page2ButtonObj.SetActive(true);
        closeButtonObj.SetActive(false);

        for (var i = 0; i < scrollViewContents.Length; i++)
        {
            if (i == 1)
            {
                scrollViewContents[i].SetActive(true);
            }
            else
            {
                scrollViewContents[i].SetActive(false);
            }
        }
    }

    public void InitViewPage3Only()
    {
        scrollSnapSelector.enabled = false;
        goalObj.SetActive(true);
        pageToggleBaseObj.SetActive(false);
        // Unlike pages 1 and 2, this page hides the button that Awake shows and shows the button
        // that leads to the result popup.
        page3ButtonObj.SetActive(false);
        page3ToResultButtonObj.SetActive(true);
        closeButtonObj.SetActive(false);

        for (var i = 0; i < scrollViewContents.Length; i++)
        {
            if (i == 2)
            {
                scrollViewContents[i].SetActive(true);
            }
            else
            {
                scrollViewContents[i].SetActive(false);
            }
        }
    }

    public void OnScrollValueChange()
    {        
        if(viewPage != scrollSnapSelector.hIndex)
        {
            ChangePageToggle();
        }
    }

    private void ChangePageToggle()
    {
        // Exactly one toggle is on: the one whose index equals the current snap page.
        viewPage = scrollSnapSelector.hIndex;
        for (var i = 0; i < helpPageToggles.Length; i++)
        {
            if (i == scrollSnapSelector.hIndex)
            {
                helpPageToggles[i].isOn = true;
            }
            else
            {
                helpPageToggles[i].isOn = false;
            }
        }
    }

    public void OnPage1And2CloseToGameStart()
    {
		// The timing-adjust tutorial popup appears first until the user has done it, unless the
		// debug skip flag is set. Otherwise play starts through DiskController.
		if (!UserData.TutorialTimingAdjust && !SingletonBehaviour<DebugManager>.Instance.isSkipTutorial) {
			PopupManager.CreatePopup("UI_Popup_Tutorial_TimingAdjust", true);
		} else {
        	SingletonBehaviour<DiskController>.Instance.DelayPlayStart();
		}
    }

    public void OnPage3CloseToResult()
    {
        PopupManager.CreatePopup("UI_Popup_Result", true);
    }
}
