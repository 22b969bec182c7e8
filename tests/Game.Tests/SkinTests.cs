using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SkinTests
	{
		/// <summary>The stage-confirm popup with its twelve skin tiles, and the skin-buy popup.</summary>
		static void Popups()
		{
			GameObject confirm = Resources.NewPrefab("Screen/Popup/UI_Popup_StageSelectConfirm");
			StageSelectConfirmContentsView view = TestScene.Fill(confirm.AddComponent<StageSelectConfirmContentsView>(), 3);
			for (int i = 0; i < 12; i++)
			{
				GameObject tile = new GameObject("Skin" + (i + 1));
				tile.transform.SetParent(view.skinSelectContentsParent.transform, false);
				SkinSelectContentsView skin = TestScene.Fill(tile.AddComponent<SkinSelectContentsView>());
				tile.AddComponent<SkinUnlockButton>().view = skin;
			}
			GameObject buy = Resources.NewPrefab("Screen/Popup/UI_Popup_SkinBuyConfirm");
			TestScene.Fill(buy.AddComponent<SkinBuyConfirmContentsView>(), 3);
			buy.AddComponent<SkinUnlockConfirmButton>();
			GameScreen.Prefabs("02");
		}

		[Fact]
		public void J5_ALockedSkinIsBoughtWithYellAndThenSelectable()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.YellCount = 1000;
			Popups();
			GameObject stageSelect = StageSelectScreen.Open();
			CdSelectButton cd = stageSelect.GetComponentInChildren<PlanetContentsView>().planetCdContentsViews[0].cdSelectButton;
			cd.OnCdSelect();
			EngineLoop.Step();
			SkinUnlockButton tile = StageSelectConfirmContentsView.Instance.skinSelectContentsParent.GetComponentsInChildren<SkinUnlockButton>()[1];
			Assert.True(tile.view.lockObj.activeSelf);

			tile.OnClick();
			EngineLoop.Step();
			SkinUnlockConfirmButton button = Object.FindObjectOfType<SkinUnlockConfirmButton>();
			button.OnBuyYellConfirm();
			TestScene.Run(1.5f);
			Assert.True(SkinBuyConfirmContentsView.Instance.buyYellObjs.activeSelf);
			button.OnYellUnlock();
			TestScene.Run(0.1f);

			Assert.True(SkinUserDataManager.IsUnlock(2));
			Assert.Equal(500, UserData.YellCount);
			Assert.False(tile.view.lockObj.activeSelf);
			Assert.False(SkinUserDataManager.IsPurchasedBuySkin());
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_SkinBuyConfirm"));
			Assert.NotNull(PopupManager.GetPopupObject("UI_Popup_StageSelectConfirm"));
		}
	}
}
