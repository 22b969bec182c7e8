/*
 * Tests rack unlocking on the shop screen. Paying with yell unlocks the next rack in order at its
 * price, and the unlock survives a reload. A money purchase that the store does not complete
 * leaves the rack locked and shows the common dialog.
 */
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class RackTests
	{
		[Fact]
		public void J4_ARackIsUnlockedWithYellInItsTurn()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			// Rack 3 costs 1000, so 1500 yell leaves 500 after the unlock; rack 4 stays locked.
			UserData.YellCount = 1500;
			RackObjectContentsView[] racks = SalesScreen.Open();
			Assert.False(CdSalesDataManager.rackUnlockDataMap[3]);

			racks[3].GetComponentInChildren<RackUnlockConfirmButton>().OnUnlockConfirm();
			EngineLoop.Step();
			Assert.Equal("1000", RackUnlockConfirmContentsView.Instance.yellPriceText.text);
			Object.FindObjectOfType<RackUnlockButton>().OnYellUnlock();
			TestScene.Run(0.1f);

			Assert.True(CdSalesDataManager.rackUnlockDataMap[3]);
			Assert.False(CdSalesDataManager.rackUnlockDataMap[4]);
			Assert.Equal(500, UserData.YellCount);
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_RackUnlockConfirm"));
			// Restarting on the persisted data path confirms that the unlock was saved.
			TestScene.Start(Application.persistentDataPath);
			Assert.True(CdSalesDataManager.rackUnlockDataMap[3]);
		}

		[Fact]
		public void J19_ARackBoughtWithMoneyStaysLockedWhenTheStoreDoesNotPay()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			RackObjectContentsView[] racks = SalesScreen.Open();

			racks[6].GetComponentInChildren<RackUnlockConfirmButton>().OnUnlockConfirm();
			EngineLoop.Step();
			Object.FindObjectOfType<RackUnlockButton>().OnPurchaseUnlock();
			TestScene.Run(0.2f);

			// Exactly one billing purchase call is made, for rack1. With no payment, rack 6 stays
			// locked and the common dialog replaces the confirm popup.
			Assert.Equal(1, TestScene.CallsTo("billing.Purchase rack1"));
			Assert.False(CdSalesDataManager.rackUnlockDataMap[6]);
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_RackUnlockConfirm"));
			Assert.NotNull(PopupManager.GetPopupObject("UI_Popup_CommonDialog"));
			Assert.False(UserData.IsTermAgree);
		}
	}
}
