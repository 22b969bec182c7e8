/*
 * Drives the festival balloon on the stage-select planets and the arrows that point toward it.
 * After Init, Update re-runs UpdateFesBaloon every 0.1 s. Each run asks FesTimeUtil for the target
 * stage and the remaining time, turns the balloon on only for the planet with that stageId, then
 * updates the arrows from the current scroll page. FesTargeScrollFocus scrolls the selector to the
 * same target page.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FesEventController : SingletonBehaviour<FesEventController> {
    
    /// <summary>
    /// Seconds between balloon refreshes once Init has run.
    /// </summary>
    private const float updateInterval = 0.1f;
    public GameObject fesArrowUpperObj;
    public Image fesArrowUpperImage;
    public GameObject fesArrowLowerObj;
    public Image fesArrowLowerImage;
    public ScrollSnapSelector stageSelectScrollSnapSelector;

    private float updateProcessTime;
    private bool isInit;

    //初期化
	public void Init(){
        // isInit is set before the first refresh, so Update only starts polling after Init has
        // been called.
        isInit = true;
        UpdateFesBaloon();

        // LastFesDisplayTime only moves forward: a stored value later than now is left unchanged,
        // and GetFesOpenRemainingTime reads it on every refresh.
        if (UserData.LastFesDisplayTime < TimeUtil.GetDateTimeNow())
        {
            UserData.LastFesDisplayTime = TimeUtil.GetDateTimeNow();
        }
    }

    void Update()
    {
        if (isInit)
        {
            updateProcessTime += Time.deltaTime;
            if (updateProcessTime >= updateInterval)
            {
                // Subtracting the interval instead of zeroing it keeps the leftover time, so 0.13
                // s accumulated leaves 0.03 s toward the next refresh and long frames do not drift
                // the schedule.
                updateProcessTime -= updateInterval;
                UpdateFesBaloon();
            }
        }
    }

    /// <summary>
    ///　全てのPlanetにfes情報を更新する.
    /// </summary>
    public void UpdateFesBaloon(){
        // Fes開始ステージIdを取得する.
        int fesOpenTargetStageId = FesTimeUtil.GetFesOpenTargetStageId(TimeUtil.GetDateTimeNow(), UserData.NowStageID, StageMasterDataManager.stageMasterData.Length);

        // Fesの開始残り時間を取得する.
        TimeSpan fesOpenRemainingTime;
        // The returned flag decides whether any balloon or arrow is shown at all, and the
        // remaining time is only used when it is true.
        bool isRemainingTimeOutFesEnd = FesTimeUtil.GetFesOpenRemainingTime(TimeUtil.GetDateTimeNow(), UserData.LastFesDisplayTime, out fesOpenRemainingTime);

        // 全てのPlanetを更新する.
        foreach (PlanetContentsView planetContentsView in SingletonBehaviour<PlanetContentsViewManager>.Instance.planetContentsViewList) {
            // At most the planet whose stageId matches the target gets the balloon and countdown.
            // Every other planet, and every planet when the flag is false, is hidden. The list is
            // filled by PlanetContentsViewManager.Init, which must run first.
            if (isRemainingTimeOutFesEnd) {
                // fesOpenTargetStageIdに一致する場合はバルーンを表示して、更新する.
                if (planetContentsView.stageId == fesOpenTargetStageId) {
                    planetContentsView.SetActiveFesBaloon(true);
                    planetContentsView.SetFesTime(fesOpenRemainingTime);
                } else {
                    planetContentsView.SetActiveFesBaloon(false);
                }
            } else {
                planetContentsView.SetActiveFesBaloon(false);
            }
        }

        // 上下に表示する矢印バルーンの更新処理.
        ViewFesArrowBaloon(isRemainingTimeOutFesEnd, fesOpenTargetStageId);
    }

    // 現在OpenしているPlanetからFesバルーン位置の矢印バルーンを表示する.
    private void ViewFesArrowBaloon(bool isFesEvent, int fesOpenTargetStageId) {
        // The scroll position is a page index starting at 0, so the festival planet sits at page
        // fesOpenTargetStageId - 1.
        if (isFesEvent) {
            // 現在のscroll位置を取得する.
            float scrollPosition = stageSelectScrollSnapSelector.GetPageToFloat().y;
            // 現在選択しているステージIdよりFEST開催中のステージより小さい場合は下、逆の場合は上に矢印が表示する.
            if (scrollPosition < (fesOpenTargetStageId - 1)) {
                // When the scroll is below the target page, the upper arrow is shown.
                fesArrowUpperObj.SetActive(true);
                fesArrowLowerObj.SetActive(false);

                var iconColor = fesArrowUpperImage.color;
                // Alpha is the page distance clamped to 0..1, so the arrow fades in over the first
                // page. Target stage 3 (page 2) gives alpha 0.5 at scroll 1.5 and alpha 1 at
                // scroll 0.
                iconColor.a = Mathf.Clamp01((fesOpenTargetStageId - 1) - scrollPosition);
                fesArrowUpperImage.color = iconColor;

            } else if(scrollPosition > (fesOpenTargetStageId - 1)) {
                // This is the mirror case: past the target page the lower arrow is shown, faded by
                // distance in the same way.
                fesArrowUpperObj.SetActive(false);
                fesArrowLowerObj.SetActive(true);

                var iconColor = fesArrowLowerImage.color;
                iconColor.a = Mathf.Clamp01(scrollPosition - (fesOpenTargetStageId - 1));
                fesArrowLowerImage.color = iconColor;
            } else {
                // Exactly on the target page, both arrows are hidden.
                fesArrowUpperObj.SetActive(false);
                fesArrowLowerObj.SetActive(false);
            }
        } else {
            fesArrowUpperObj.SetActive(false);
            fesArrowLowerObj.SetActive(false);
        }
    }
    /// <summary>
    /// Fes開催中のPlanetにスクロール位置をあわせる.
    /// </summary>
    public void FesTargeScrollFocus() {
        // Fes開催中のplanetIdを取得する.
        int fesOpenTargetStageId = FesTimeUtil.GetFesOpenTargetStageId(TimeUtil.GetDateTimeNow(), UserData.NowStageID, StageMasterDataManager.stageMasterData.Length);
        // scroll位置を調整する.
        stageSelectScrollSnapSelector.vIndex = fesOpenTargetStageId - 1;
        // vIndex is set first so that SmoothSetPosition animates toward the festival planet's
        // page.
        stageSelectScrollSnapSelector.SmoothSetPosition();
    }
}	
