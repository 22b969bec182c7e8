/*
 * Checks the login-bonus slot. Spinning it from stage select pays one of the listed yell amounts
 * plus one star piece and stamps today's date. A second check on the same day then opens no popup.
 */
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class LoginBonusTests
	{
		[Fact]
		public void J10_TheLoginBonusSlotPaysYellAndAStarPieceOnceADay()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.TutorialNotificationGuide = true;
			GameObject popup = Resources.NewPrefab("Screen/Popup/UI_Popup_LoginBonus");
			TestScene.Fill(popup.AddComponent<LoginBonusContentsView>());
			TestScene.Fill(popup.AddComponent<LoginBonusSlotManager>(), 5);
			popup.AddComponent<LoginBonusButton>();
			int yell = UserData.YellCount;

			StageSelectScreen.Open();
			Object.FindObjectOfType<LoginBonusButton>().OnStartSlot();
			// Five seconds lets the slot spin finish before the payout and the OK button are
			// checked.
			TestScene.Run(5f);

			Assert.Contains(UserData.YellCount - yell, new[] { 1, 10000, 15000, 25000, 50000 });
			Assert.Equal(4, UserData.StarPieceCount);
			Assert.Equal(TimeUtil.GetDateTimeNow().Date, UserData.LastLoginBonusGetTime.Date);
			Assert.True(LoginBonusContentsView.Instance.okButton.interactable);
			Object.FindObjectOfType<LoginBonusButton>().Close();
			EngineLoop.Step();

			// LastLoginBonusGetTime is already today, so CheckLoginBonus should open no
			// login-bonus popup.
			StageSelectContentsView.Instance.CheckLoginBonus();
			EngineLoop.Step();
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_LoginBonus"));
		}
	}
}
