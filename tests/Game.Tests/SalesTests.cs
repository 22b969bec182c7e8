/*
 * Checks CD sales over time and the festival. A CD that began selling 610 s ago, with speedy sales
 * over its first 300 s, is reported when stage select opens and pays out its yell. The festival
 * test checks the display time, three scheduled notifications, and festival CD pricing.
 */
using System;
using System.Collections.Generic;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class SalesTests
	{
		[Fact]
		public void J3_CdsSellOverTimeAtTheSpeedyRateUntilItsEndAndTheStartUpReportPaysTheYell()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			DateTime start = TimeUtil.GetDateTimeNowUtc().AddSeconds(-610);
			// Worked numbers: 180 copies at 120 each. The report shows 5400 yell, which is the 45
			// copies sold (180 − 135) at 120.
			CdSalesDataManager.AddCdSalesData(new List<SerializedCdSalesData> { new SerializedCdSalesData(2, 1, 120, 20, 180, start, SerializedCdSalesData.Sign.Teranaka) });
			UserData.SpeedySalesEndTime = start.AddSeconds(300);
			GameObject report = Resources.NewPrefab("Screen/Popup/UI_Popup_SalesReport");
			TestScene.Fill(report.AddComponent<SalesReportContentsView>());
			int yell = UserData.YellCount;

			StageSelectScreen.Open();

			SalesReportContentsView view = PopupManager.GetPopupObject("UI_Popup_SalesReport").GetComponent<SalesReportContentsView>();
			Assert.Equal("5400", view.salesPriceText.text);
			Assert.Equal(yell + 5400, UserData.YellCount);
			Assert.Equal(135, CdSalesDataManager.GetCdSalesData(0).count);
			Assert.Equal(5400, UserData.CdSalesTotalPrice);

			RackObjectContentsView[] racks = SalesScreen.Open();
			Assert.InRange(racks[0].gaugeSlider.value, 0.5f, 0.6f);
		}
	

		[Fact]
		public void J16_TheFestivalIsShownFromStageSelectAnnouncedForItsNextThreeStartsAndSellsCdsDearer()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			DateTime before = TimeUtil.GetDateTimeNow();
			StageSelectScreen.Open();
			Assert.InRange(UserData.LastFesDisplayTime, before, TimeUtil.GetDateTimeNow());

			// Pausing the app schedules the notifications. Three carry the festival message; the
			// first falls within a day and the second comes 86400 s (one day) after it.
			EngineLoop.ApplicationPause(true);
			var fes = AndroidNotificationManager.instance.scheduled.FindAll(n => n.Message == "フェスが始まりました！");
			Assert.Equal(3, fes.Count);
			Assert.InRange(fes[0].Time, 1, 86400);
			Assert.Equal(86400, fes[1].Time - fes[0].Time);

			// Passing true as the fifth argument yields a price of 144 for this CD.
			SerializedCdSalesData fesCd = CdSalesDataManager.CreateCdSalesDataList(2, false, ScoreUtils.ScoreRank.S, 1, true, 10, 2, 10, 2, 12)[0];
			Assert.Equal(144, fesCd.price);
		}
	}
}
