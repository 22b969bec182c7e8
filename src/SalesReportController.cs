/*
 * Settles CD sales and shows the earnings in a popup. The time is recorded when the app pauses or
 * this object is destroyed. On resume, the report is shown only if more than 15 minutes have
 * passed since that recorded time. At startup, the report is shown once per session, guarded by a
 * flag in CommonData.
 */
using System.Collections.Generic;

public class SalesReportController : SingletonBehaviour<SalesReportController>
{
	private const int SalesReportElapsedTimeMin = 15;
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			UserData.LastOnApplicationPauseTime = TimeUtil.GetDateTimeNowUtc();
		}
		else
		{
			// Resume path: the elapsed-time check happens in ApplicationReturnViewSalesReport.
			this.ApplicationReturnViewSalesReport();
		}
	}
	private void OnDestroy()
	{
		UserData.LastOnApplicationPauseTime = TimeUtil.GetDateTimeNowUtc();
	}
	public bool StartUpViewSalesReport()
	{
		bool result = false;
		if (!SingletonData<CommonData>.Instance.isViewSalesReport)
		{
			// The flag is set before the report is built, so a later call in the same session
			// returns false even if no sales were found.
			SingletonData<CommonData>.Instance.isViewSalesReport = true;
			result = this.ViewSalesReport();
		}
		return result;
	}
	public void ApplicationReturnViewSalesReport()
	{
		// The comparison is strict: a pause of exactly 15 minutes does not trigger a report.
		if (UserData.LastOnApplicationPauseTime.AddMinutes(15.0) < TimeUtil.GetDateTimeNowUtc())
		{
			this.ViewSalesReport();
			// The TV is refreshed after the 15-minute check passes, even when ViewSalesReport
			// finds no sales.
			SingletonBehaviour<StageSelectContentsView>.Instance.UpdateTv();
		}
	}
	private bool ViewSalesReport()
	{
		bool result = false;
		int salesPrice;
		if (this.UpdateCdSalesDataAndGetCdSalesPrice(out salesPrice))
		{
			Dortefen.PageFlow.PopupManager.CreatePopup("UI_Popup_SalesReport", false).GetComponent<SalesReportContentsView>().Init(salesPrice);
			result = true;
		}
		return result;
	}
	/// <summary>
	/// Each rack's sales are updated to the current UTC time. Only racks that sold at least one CD
	/// add to the total; for example racks selling 3 CDs for 120 and 0 CDs give 120. When nothing
	/// sold, no yell is added and the method returns false.
	/// </summary>
	private bool UpdateCdSalesDataAndGetCdSalesPrice(out int addYellCount)
	{
		int salesAmount = 0;
		int salesCdCount = 0;
		foreach (KeyValuePair<int, bool> rackUnlockData in CdSalesDataManager.rackUnlockDataMap)
		{
			CdSalesDataManager.CdSalesResultData cdSalesResultData = CdSalesDataManager.UpdateCdSalesDataAndGetCdSalesResultData(rackUnlockData.Key, TimeUtil.GetDateTimeNowUtc(), UserData.SpeedySalesEndTime);
			if (cdSalesResultData.salesCdCount > 0)
			{
				salesAmount += cdSalesResultData.salesAmount;
				salesCdCount += cdSalesResultData.salesCdCount;
			}
		}
		if (salesCdCount > 0)
		{
			// The summed amount is credited to the player's yell, and the total-sales achievement
			// check runs.
			UserData.YellCount += (int)salesAmount;
			SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockSalesTotalCountAchievement();
		}
		addYellCount = salesAmount;
		return salesCdCount > 0;
	}
}
