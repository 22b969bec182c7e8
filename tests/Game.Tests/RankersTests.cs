/*
 * Checks the ranked-mode flow to the recording start screen. It picks a song from the rankers pool
 * at sub number 3 and clears the festival flag. The loading slider then fills to 1 within 3.5
 * seconds, which enables the start button and shows the ready text.
 */
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class RankersTests
	{
		[Fact]
		public void J14_TheRankedModePicksAHardSongFromItsPoolAndTheLoadingBarFillsToTheStart()
		{
			TestScene.Start();
			GameObject screen = Resources.NewPrefab("Screen/UI/UI_RecStart");
			RecStartContaintsView view = TestScene.Fill(screen.AddComponent<RecStartContaintsView>(), 2);
			// The start button is disabled first, so when it turns interactable later that comes
			// from the loading finishing.
			TestScene.Get<Button>(view, "startButton").interactable = false;
			// The flag is set so the test can show that the flow clears it.
			SingletonData<CommonData>.Instance.isFesEvent = true;

			TestScene.Flow(new FlowLogic_RankersToRecStart(), "RecStart");

			Assert.Equal(3, SingletonData<CommonData>.Instance.selectMusicSubNo);
			Assert.Contains(RankersMusicDataManager.rankersMusicMasterData, m => m.musicId == SingletonData<CommonData>.Instance.selectMusicId);
			Assert.False(SingletonData<CommonData>.Instance.isFesEvent);
			RecStartContaintsView shown = RecStartContaintsView.Instance;
			Assert.False(TestScene.Get<Button>(shown, "startButton").interactable);
			TestScene.Run(3.5f);
			Assert.Equal(1f, TestScene.Get<Slider>(shown, "slider").value, 3);
			Assert.True(TestScene.Get<Button>(shown, "startButton").interactable);
			Assert.Equal("準備完了！", TestScene.Get<Text>(shown, "loadingMessageText").text);
		}
	}
}
