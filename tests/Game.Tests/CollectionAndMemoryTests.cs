/*
 * Scene tests for the collection screen and for replaying a memory. The first fills the collection
 * views by hand, switches tabs and checks which objects are active, the new-entry mark and the
 * achievement popup. The second completes three chapter-1 memories, replays one from the memory
 * popup and follows the story's end back to stage select.
 */
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class CollectionAndMemoryTests
	{
		[Fact]
		public void CollectionTabsSwitchShowNewEntriesOnceAndAnAchievementOpensItsPopupWithItsId()
		{
			TestScene.Start();
			MusicUserDataManager.SetMusicUserData(2, 1, 60000, ScoreUtils.ScoreRank.B, 10, false);
			// Music 2 is both cleared and listed as new, so its tile should carry the new mark
			// while the list is emptied once the tile is shown.
			UserData.NewCollectionList = new System.Collections.Generic.List<int> { 2 };
			UserData.IsNewDictionary = true;
			CollectionContentsView collection = TestScene.Fill(TestScene.Make<CollectionContentsView>("UI_Collection"), 2);
			// The collection builds its tiles from this node prefab; the tile found below under
			// cdCollectionNodeParentObj must come from it.
			collection.cdCollectionNodePrefab = TestScene.Fill(TestScene.Make<CdCollectionNodeContentsView>()).gameObject;
			GameObject popup = Resources.NewPrefab("Screen/Popup/UI_Popup_Achievement");
			TestScene.Fill(popup.AddComponent<AchievementContentsView>());
			CollectionButton tabs = TestScene.Make<CollectionButton>();
			CollectionAchievementButton achievement = TestScene.Make<CollectionAchievementButton>();
			achievement.achievementId = 5;
			// One engine step runs before the checks below, so they see the state after the views
			// have had a frame.
			EngineLoop.Step();
			Assert.True(collection.cdCollectionObjs[0].activeSelf);
			Assert.False(collection.achievementObjs[1].activeSelf);
			CdCollectionNodeContentsView tile = collection.cdCollectionNodeParentObj.GetComponentInChildren<CdCollectionNodeContentsView>();
			Assert.Equal(2, tile.musicId);
			Assert.True(tile.newObj.activeSelf);
			Assert.Empty(UserData.NewCollectionList);
			// The dictionary flag stays set through the CD tab and is only cleared when the
			// dictionary tab is opened further down.
			Assert.True(UserData.IsNewDictionary);

			tabs.OnAchievementTabClick();
			achievement.OnClick();
			EngineLoop.Step();

			Assert.False(collection.cdCollectionObjs[1].activeSelf);
			Assert.True(collection.achievementObjs[0].activeSelf);
			Assert.Equal(5, CollectionContentsView.nowSelectingAchieveId);
			GameObject opened = PopupManager.GetPopupObject("UI_Popup_Achievement");
			// The popup's title text must match the data for achievement 5, the id set on the
			// button, not the first entry.
			Assert.Equal(AchievementManager.GetAchievementData(5).title, TestScene.Get<Text>(opened.GetComponent<AchievementContentsView>(), "achieveTitle").text);
			TestScene.Run(1f);
			tabs.OnDictionaryTabClick();
			Assert.True(collection.dictionaryObjs[0].activeSelf);
			Assert.False(UserData.IsNewDictionary);
		}

		[Fact]
		public void ReplayingAMemoryOpensTheStoryWithTheReplayFlagAndTheStoryEndReturnsToStageSelect()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.GameProgressCount = 3;
			// With three memories of chapter 1 done, replays[1] is the second one, so the asserts
			// below expect major 1 and minor 2.
			foreach (string id in new[] { "1_1", "1_2", "1_3" }) StoryMemoryUserDataManager.AddCompletedMemoryId(id);
			StoryTests.StoryScreen();

			StageSelectScreen.Open();
			MemorySelectContentsView memory = MemoryPopup.Open();

			MemorySelectConfirmToStoryButton[] replays = TestScene.Get<GameObject>(memory, "storyScrollViewContentObject").GetComponentsInChildren<MemorySelectConfirmToStoryButton>();
			Assert.Equal(3, replays.Length);
			replays[1].OnClick();
			TestScene.Run(1f);

			Assert.Equal("Story", PageFlowManager.Instance.NowScreenId);
			Assert.Equal(1, UserData.NowStoryMajorID);
			Assert.Equal(2, UserData.NowStoryMinorID);
			// The replay flag is set while the story is open and must be cleared again on the way
			// back.
			Assert.True(SingletonData<CommonData>.Instance.isMemorySelectStory);

			Object.FindObjectOfType<StoryNextSceneButton>().OnClick();
			TestScene.Run(1f);

			Assert.Equal("StageSelect", PageFlowManager.Instance.NowScreenId);
			Assert.False(SingletonData<CommonData>.Instance.isMemorySelectStory);
			// Progress is still 3 after the replay, so replaying a memory must not advance the
			// game.
			Assert.Equal(3, UserData.GameProgressCount);
		}
	}
}
