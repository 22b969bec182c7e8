/*
 * Coordinates the CD sales racks. It collects one RackObjectContentsView per child and addresses
 * each by the keys of CdSalesDataManager.rackUnlockDataMap. SalesContentsView calls UpdateProcess
 * every frame, and this throttles sales settlement to every 0.1 seconds. Each settlement updates
 * every rack's data and view, adds the summed sales to UserData.YellCount once, and triggers the
 * shared yell animation. UnlockRack and UpdateSpeedySalesGauge refresh every rack after an unlock
 * or a change of mode.
 */
using UnityEngine;

using Dortefen.PageFlow;
using Dortefen.Analytics;
public class RackContentsView : SingletonBehaviour<RackContentsView> {
    public GameObject rackObjectContentsParent;

    private RackObjectContentsView[] rackObjectContentsViews;

    private const float updateProcessInterval = 0.1f;
    private float updateProcessTime;

    void Awake()
    {
        // The child order defines the rack index, so every map key must be a valid index into this
        // array.
        rackObjectContentsViews = rackObjectContentsParent.GetComponentsInChildren<RackObjectContentsView>();
    }

    public void Init()
    {
        foreach (var rackUnlockData in CdSalesDataManager.rackUnlockDataMap)
        {
            var cdSalesData = CdSalesDataManager.GetCdSalesData(rackUnlockData.Key);
            // Each rack gets its index, its unlocked flag and its sales data, which may be null.
            // The rack view decides which of its parts to show from these values.
            rackObjectContentsViews[rackUnlockData.Key].Init(rackUnlockData.Key, rackUnlockData.Value, cdSalesData);
        }
    }

    public void UpdateProcess()
    {
        updateProcessTime += Time.deltaTime;
        if(updateProcessTime >= updateProcessInterval)
        {
            // The interval is subtracted so the remainder carries forward. For example, 0.07 plus
            // a 0.05 frame gives 0.12, which runs once and keeps 0.02. A long frame still settles
            // only once.
            updateProcessTime -= updateProcessInterval;

            UpdateCdSalesDatasAndView();
        }
    }

    public void UpdateCdSalesDatasAndView()
    {
        var addPriceSum = 0;
        foreach (var rackUnlockData in CdSalesDataManager.rackUnlockDataMap)
        {
            // The unlock button is refreshed before this tick's sales are added, so it compares
            // against the yell count from before this pass.
            rackObjectContentsViews[rackUnlockData.Key].UpdateUnlockButton();

            // Sales are computed against the current UTC time and the speedy-sales end time. The
            // results feed the per-rack effect and the total below.
            var cdSalesResultData = CdSalesDataManager.UpdateCdSalesDataAndGetCdSalesResultData
                (rackUnlockData.Key, TimeUtil.GetDateTimeNowUtc(), UserData.SpeedySalesEndTime);

            if (cdSalesResultData.salesCdCount > 0)
            {
                addPriceSum += cdSalesResultData.salesAmount;
                rackObjectContentsViews[rackUnlockData.Key].EnableSalesEffect(cdSalesResultData.salesAmount);

                // 累計 成功/失敗実績： CDの販売回数を増やす
                SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockSalesTotalCountAchievement();
            }
            // Only unlocked racks have their gauge, price and count text refreshed.
            if (rackUnlockData.Value)
            {
                var cdSalesData = CdSalesDataManager.GetCdSalesData(rackUnlockData.Key);
                rackObjectContentsViews[rackUnlockData.Key].UpdateCdSalesInfo(cdSalesData);
            }
        }

        // The total is added once after the loop, so a single count animation covers every rack
        // that sold in this tick.
        if(addPriceSum > 0)
        {
            UserData.YellCount += addPriceSum;
            SingletonBehaviour<SalesContentsView>.Instance.YellCountEffect();
        }
    }

    public void UnlockRack()
    {
        foreach (var rackUnlockData in CdSalesDataManager.rackUnlockDataMap)
        {
            // Every rack re-checks its lock state, because unlocking one rack can remove the key
            // icon on the rack that follows it.
            rackObjectContentsViews[rackUnlockData.Key].InitUnlockObjs();
        }
    }

    public void UpdateSpeedySalesGauge()
    {
        foreach (var rackUnlockData in CdSalesDataManager.rackUnlockDataMap)
        {
            if (rackUnlockData.Value)
            {
                // The red gauge is shown while speedy mode is on and the blue one otherwise. Only
                // unlocked racks are touched.
                rackObjectContentsViews[rackUnlockData.Key].SetGaugeSprite(UserData.IsSpeedySalesMode);
            }
        }
    }
}
