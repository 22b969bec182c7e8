/*
 * Main shop screen. Init shows the yell count, sets up the racks, the background music, the text
 * flow and a one-time tutorial popup, and logs a screen view for the current stage. Each frame,
 * Update first watches for speedy-mode changes, then lets RackContentsView settle sales. It
 * refreshes the completion countdown every 0.1 seconds, advances the speedy-mode achievement
 * timer, and puts the dragged rack back in place when no drag is active. DragRack and EndDragRack
 * are called from outside to move the rack and a hidden object in opposite directions.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Analytics;
using Dortefen.PageFlow;

public class SalesContentsView : SingletonBehaviour<SalesContentsView> {
    private const float updateProcessInterval = 0.1f;

    public Text yellCountText;
    public TextCounterVisualEffect yellCountEffect;

    public Text speedySalesTimeText;
    public GameObject[] salesMovieEnableObjs;
    public GameObject[] speedySalesEnableObjs;
    public Text salesCompletedTimeText;
    public GameObject salesCompletedTimeObj;

    public GameObject dragRackMoveTargetObj;
    public GameObject secretObj;

    private Vector3 dragRackdefaultPosition;
    private Vector3 secretObjdefaultPosition;
    private bool isDragRack;

    /// <summary>
    /// The mode seen on the previous frame. A difference from UserData.IsSpeedySalesMode marks a
    /// switch of mode.
    /// </summary>
    private bool isSpeedySalesModeOld;

    private float updateProcessTime;

    private float speedySalesViewTime;
    private bool isAchievementCheck;

    void Start()
    {
        Init();
    }

	void Update () {
        // The mode check runs before sales settle, so the gauge colour and the music switch before
        // this frame's settlement pass.
        CheckSpeedySales();

        SingletonBehaviour<RackContentsView>.Instance.UpdateProcess();

        updateProcessTime += Time.deltaTime;
        if(updateProcessTime >= updateProcessInterval)
        {
            updateProcessTime -= updateProcessInterval;

            UpdateSalesCompletedTime();
        }

        CheckSalesAchievement();


        // While no drag is active, both objects are put back every frame, and their whole
        // positions are restored, not just x.
        if (!isDragRack)
        {
            dragRackMoveTargetObj.transform.localPosition = dragRackdefaultPosition;
            secretObj.transform.localPosition = secretObjdefaultPosition;
        }	
	}

    public void Init()
    {
        // The current mode is cached first, so the first Update does not treat it as a change.
        isSpeedySalesModeOld = UserData.IsSpeedySalesMode;

        SetYellCount();

        ChangeVisibleMovieEnableObjs(!UserData.IsSpeedySalesMode);

        SingletonBehaviour<RackContentsView>.Instance.Init();

        UpdateSalesCompletedTime();

        PlaySalesBgm();

        SingletonBehaviour<SalesTextFlowController>.Instance.Init();
        PlaySalesTextFlow();

        isDragRack = false;
        // Default positions are recorded in Init, which runs from Start before the first Update
        // uses them.
        dragRackdefaultPosition = dragRackMoveTargetObj.transform.localPosition;
        secretObjdefaultPosition = secretObj.transform.localPosition;

        // The tutorial is shown only after the first result tutorial, and only once, because the
        // flag is set straight after.
        if (UserData.TutorialFirstResult && !UserData.TutorialResultToSales && !DebugManager.Instance.isSkipTutorial)
        {
            PopupManager.CreatePopup("UI_Popup_Tutorial_Sales");
            UserData.TutorialResultToSales = true;
        }

        var trackScreenviewName = string.Format("Stage_Shop_{0}", UserData.NowStageID);
        SimpleGoogleAnalytics.Instance.TrackScreenview(trackScreenviewName);
    }

    public void SetYellCount()
    {
        yellCountText.text = UserData.YellCount.ToString();
    }

    public void YellCountEffect()
    {
        // The animation starts from whatever number is on screen and runs to the current count.
        // The text must therefore hold a plain integer.
        var beforeCount = int.Parse(yellCountText.text);
        yellCountEffect.Play(0.9f, beforeCount, UserData.YellCount, false, "se_numup");
    }

    public void CheckSpeedySales()
    {
        if (UserData.IsSpeedySalesMode)
        {
            UpdateSpeedySalesTime();
        }

        // Runs only on a frame where the mode differs from the cached value. It swaps the visible
        // objects, the gauge colour, the music and the text flow together.
        if (isSpeedySalesModeOld != UserData.IsSpeedySalesMode)
        {
            isSpeedySalesModeOld = UserData.IsSpeedySalesMode;
            ChangeVisibleMovieEnableObjs(!UserData.IsSpeedySalesMode);
            SingletonBehaviour<RackContentsView>.Instance.UpdateSpeedySalesGauge();

            PlaySalesBgm();

            PlaySalesTextFlow();
        }
    }

    private void ChangeVisibleMovieEnableObjs(bool isSalesMovieEnable)
    {
        foreach (var salesMovieEnableObj in salesMovieEnableObjs)
        {
            salesMovieEnableObj.SetActive(isSalesMovieEnable);
        }

        foreach (var speedySalesEnableObj in speedySalesEnableObjs)
        {
            speedySalesEnableObj.SetActive(!isSalesMovieEnable);
        }
    }

    private void UpdateSpeedySalesTime()
    {
        speedySalesTimeText.text = TimeUtil.ToHHmmssFormatString(UserData.SpeedySalesEndTime - TimeUtil.GetDateTimeNowUtc());
    }

    private void UpdateSalesCompletedTime()
    {
        var salesCompletedTime = CdSalesDataManager.GetCdSalesCompletedTime();
        // DateTime.MinValue means there is no completion time, so the countdown is hidden.
        if(salesCompletedTime == System.DateTime.MinValue)
        {
            salesCompletedTimeObj.SetActive(false);
        }
        else
        {
            salesCompletedTimeObj.SetActive(true);
            // Shows the time remaining from now in UTC until every sale completes.
            salesCompletedTimeText.text = TimeUtil.ToHHmmssFormatString(salesCompletedTime - TimeUtil.GetDateTimeNowUtc());
        }
    }

    public void PlaySalesBgm()
    {
        string bgmName = string.Empty;
        // Entering speedy mode arms the achievement timer and resets it to zero, so each entry
        // starts a new 300-second count.
        if (UserData.IsSpeedySalesMode)
        {
            bgmName = "bgm_shop2";
            isAchievementCheck = true;
            speedySalesViewTime = 0;
        }
        else{
            bgmName = "bgm_shop";
        }
        // Calling this when the mode changes switches between the two shop tracks.
        Dortefen.Sound.SoundManager.Instance.PlayBGMFadeOutIn(bgmName, 0, true, 0, true);
    }

    private void PlaySalesTextFlow()
    {
        if (UserData.IsSpeedySalesMode)
        {
            SingletonBehaviour<SalesTextFlowController>.Instance.Play();
        }
        else
        {
            SingletonBehaviour<SalesTextFlowController>.Instance.Stop();
        }
    }

    // スピード販売中の画面を5分間(300秒)開いたら実績解除
    public void CheckSalesAchievement()
    {
        // Time counts only while this view's Update runs. The check stays armed until it reaches
        // 300, then it unlocks once and disarms until the next speedy-mode start.
        if (isAchievementCheck)
        {
            speedySalesViewTime += Time.deltaTime;
            if (speedySalesViewTime >= 300f)
            {
                SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockHeyAchievement();
                isAchievementCheck = false;
            }
        }
    }

    /// <summary>
    /// The rack moves opposite to the drag, and the hidden object moves half as far in the drag
    /// direction. For example, a drag of 100 sets the rack's x to -100 and the hidden object's x to
    /// 50.
    /// </summary>
    public void DragRack(float dragDistance)
    {
        isDragRack = true;
        var dragRackMoveTargetObjPosi = dragRackMoveTargetObj.transform.localPosition;
        dragRackMoveTargetObjPosi.x = -dragDistance;
        dragRackMoveTargetObj.transform.localPosition = dragRackMoveTargetObjPosi;

        var secretObjPosi = secretObj.transform.localPosition;
        secretObjPosi.x = dragDistance * 0.5f;
        secretObj.transform.localPosition = secretObjPosi;

    }

    public void EndDragRack()
    {
        // The next Update snaps both objects back to their default positions.
        isDragRack = false;
    }
}
