/*
 * Tests the result flow after a played song. ResultPopups creates the result, CD-create and
 * CD-icon prefabs, and the song is played through GameScreen. The tests then check the rank, the
 * CD made from the play, the saved best record, and how a sign CD is kept when the racks are full
 * by unlocking a rack with yell.
 */
using System.Collections.Generic;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class ResultTests
	{
		static void ResultPopups()
		{
			GameObject result = Resources.NewPrefab("Screen/Popup/UI_Popup_Result");
			MainGameResultContensView view = TestScene.Fill(result.AddComponent<MainGameResultContensView>(), 3);
			view.rankObjs = TestScene.Objects(4);
			// Each counter text on the result view gets a TextCounterVisualEffect.
			foreach (Text text in new[] { view.goodText, view.missText, view.starText, view.maxComboText, view.scoreText })
				text.gameObject.AddComponent<TextCounterVisualEffect>();
			GameObject create = Resources.NewPrefab("Screen/Popup/UI_Popup_CdCreate");
			TestScene.Fill(create.AddComponent<MainGameResultCdCreateContentsView>());
			create.AddComponent<MainGameResultCdCreateButton>();
			GameObject icon = Resources.NewPrefab("Prefabs/Common/CdIcon");
			CdIconView iconView = TestScene.Fill(icon.AddComponent<CdIconView>(), 2);
			// The icon's first frame effect is nulled and its second starts inactive. The first
			// test then checks that the second is active on the created CD's icon.
			iconView.frameEffects[0] = null;
			iconView.frameEffects[1].SetActive(false);
		}

		[Fact]
		public void J2_TheResultRanksThePlayAndTheCdMadeFromItIsPutOnARackWithTheBestRecord()
		{
			TestScene.Start();
			UserData.TutorialFirstResult = true;
			ResultPopups();
			// Skipping tap index 2 gives exactly one miss. That yields rank S, a score of 95750
			// and a clear, but no full combo.
			GameScreen.PlaySong(2, 1, 2);
			// Nine seconds lets the song end and the result popups open.
			TestScene.Run(9f);

			MainGameResultCdCreateButton ok = Object.FindObjectOfType<MainGameResultCdCreateButton>();
			Assert.Equal(ScoreUtils.ScoreRank.S, SingletonData<CommonData>.Instance.musicScoreRank);
			// No CD exists until OK is pressed on the CD-create popup.
			Assert.Empty(CdSalesDataManager.cdSalesDataMap);
			Assert.True(PopupManager.GetPopupObject("UI_Popup_CdCreate").GetComponentInChildren<CdIconView>().frameEffects[1].activeSelf);
			ok.OnOk();
			TestScene.Run(0.5f);

			SerializedCdSalesData cd = CdSalesDataManager.GetCdSalesData(0);
			Assert.Equal(2, cd.musicId);
			// The CD made from music 2 gets rank 1, price 120 and a count of 180.
			Assert.Equal(1, cd.cdRank);
			Assert.Equal(120, cd.price);
			Assert.Equal(180, cd.count);
			Assert.Single(CdSalesDataManager.cdSalesDataMap);
			SerializedMusicUserData record = MusicUserDataManager.GetMusicUserData(2, 1);
			Assert.Equal(95750, record.score);
			Assert.Equal(0, record.ToRankValue());
			Assert.Equal(1, record.clearCount);
			Assert.Equal(0, record.fullComboCount);
			Assert.Contains(2, UserData.NewCollectionList);
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_CdCreate"));
		}

		[Fact]
		public void AFullComboSignCdWithTheRacksFullIsKeptByUnlockingARackWithYellFromTheResult()
		{
			TestScene.Start();
			UserData.TutorialFirstResult = true;
			// Rack 3 costs 1000, so 1500 yell leaves 500 after it is unlocked.
			UserData.YellCount = 1500;
			ResultPopups();
			GameObject sign = Resources.NewPrefab("Screen/Popup/UI_Popup_SighCdCreate");
			TestScene.Fill(sign.AddComponent<MainGameResultSighCdCreateContentsView>());
			sign.AddComponent<MainGameResultSighCdCreateButton>();
			GameObject confirm = Resources.NewPrefab("Screen/Popup/UI_Popup_ResultGetCdConfirm");
			TestScene.Fill(confirm.AddComponent<ResultGetCdConfirmContentsView>()).destroyPopupBaseObj = confirm;
			confirm.AddComponent<ResultGetCdConfirmButton>();
			System.DateTime now = TimeUtil.GetDateTimeNowUtc();
			// Two CDs already exist, for music 4 and 5. After the play adds a normal CD and a sign
			// CD there are four, with the sign CD at index 3.
			CdSalesDataManager.AddCdSalesData(new List<SerializedCdSalesData> { new SerializedCdSalesData(4, 2, 100, 20, 180, now, SerializedCdSalesData.Sign.Teranaka), new SerializedCdSalesData(5, 2, 100, 20, 180, now, SerializedCdSalesData.Sign.Teranaka) });
			GameScreen.PlaySong(2, 1);
			TestScene.Run(9f);

			Object.FindObjectOfType<MainGameResultCdCreateButton>().OnOk();
			TestScene.Run(0.5f);
			Object.FindObjectOfType<MainGameResultSighCdCreateButton>().OnOk();
			TestScene.Run(0.5f);
			// Unlocking with yell from the confirm closes it and leaves the result popup showing.
			Object.FindObjectOfType<ResultGetCdConfirmButton>().OnYellUnlock();
			TestScene.Run(0.5f);

			Assert.True(CdSalesDataManager.rackUnlockDataMap[3]);
			Assert.Equal(500, UserData.YellCount);
			Assert.Equal(4, CdSalesDataManager.cdSalesDataMap.Count);
			Assert.True(CdSalesDataManager.GetCdSalesData(3).IsSignCdRank());
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_ResultGetCdConfirm"));
			Assert.NotNull(PopupManager.GetPopupObject("UI_Popup_Result"));
		}
	}
}
