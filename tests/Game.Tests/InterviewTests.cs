/*
 * Checks that unlocking an interview from the memory popup costs one star piece, marks the
 * interview as released, hides the node's lock, and closes only the confirm popup while the memory
 * popup stays open.
 */
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class InterviewTests
	{
		[Fact]
		public void J9_AnInterviewIsUnlockedWithAStarPiece()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			StageSelectScreen.Open();
			MemorySelectContentsView memory = MemoryPopup.Open();
			InterviewStoryNodeContentsView node = TestScene.Get<GameObject>(memory, "interviewScrollViewContentObject").GetComponentInChildren<InterviewStoryNodeContentsView>();
			Assert.True(node.lockActiveObject.activeSelf);
			Assert.Equal(3, UserData.StarPieceCount);

			node.unlockStoryButton.OnOpenUnlockConfirm();
			// Opening the confirm and unlocking each need a frame to take effect. The player
			// starts with 3 star pieces, so 2 remain afterwards.
			EngineLoop.Step();
			Object.FindObjectOfType<InterviewStoryUnlockConfirmButton>().OnUnlock();
			EngineLoop.Step();

			Assert.Equal(2, UserData.StarPieceCount);
			Assert.True(InterviewStoryMemoryUserDataManager.ContainsRelasedInterviewMemoryIdList("14_1"));
			Assert.False(node.lockActiveObject.activeSelf);
			Assert.Null(PopupManager.GetPopupObject("UI_Popup_InterviewStoryUnlockConfirm"));
			Assert.NotNull(PopupManager.GetPopupObject("UI_Popup_MemorySelect"));
		}
	}
}
