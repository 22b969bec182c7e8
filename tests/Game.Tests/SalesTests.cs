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
		public void J3_CdsSellOverTimeAndTheStartUpReportPaysTheYell()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			DateTime start = TimeUtil.GetDateTimeNowUtc().AddSeconds(-600);
			CdSalesDataManager.AddCdSalesData(new List<SerializedCdSalesData> { new SerializedCdSalesData(2, 1, 120, 20, 180, start, SerializedCdSalesData.Sign.Teranaka) });
			GameObject report = Resources.NewPrefab("Screen/Popup/UI_Popup_SalesReport");
			TestScene.Fill(report.AddComponent<SalesReportContentsView>());
			int yell = UserData.YellCount;

			StageSelectScreen.Open();

			SalesReportContentsView view = PopupManager.GetPopupObject("UI_Popup_SalesReport").GetComponent<SalesReportContentsView>();
			Assert.Equal("3600", view.salesPriceText.text);
			Assert.Equal(yell + 3600, UserData.YellCount);
			Assert.Equal(150, CdSalesDataManager.GetCdSalesData(0).count);
			Assert.Equal(3600, UserData.CdSalesTotalPrice);
		}
	}
}
