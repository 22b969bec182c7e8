/*
 * Creates the prefabs that the memory-select and interview-unlock popups load by resource path,
 * and sets the popup view's node-prefab fields by name. Open then shows the popup the way a player
 * does, through the UFO button. Register has to come first because the click loads the popup from
 * these paths; Open calls it itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	/// <summary>The memory-select popup (stories and interviews) and the interview-unlock popup, where the game loads them.</summary>
	public static class MemoryPopup
	{
		public static void Register()
		{
			GameObject popup = Resources.NewPrefab("Screen/Popup/UI_Popup_MemorySelect");
			MemorySelectContentsView memory = popup.AddComponent<MemorySelectContentsView>();
			GameObject node = Resources.NewPrefab("Prefabs/StoryNode");
			new GameObject("Title", typeof(Text)).transform.SetParent(node.transform, false);
			// The story node carries a Title child with a Text and a flow button that leads to the
			// Story screen through the common flow logic.
			node.AddComponent<MemorySelectConfirmToStoryButton>().storyFlowButton = TestScene.FlowButton(node.transform, "Story", "FlowLogic_Common");
			GameObject interviewNode = Resources.NewPrefab("Prefabs/InterviewNode");
			TestScene.Fill(interviewNode.AddComponent<InterviewStoryNodeContentsView>());
			GameObject header = Resources.NewPrefab("Prefabs/InterviewHeader");
			TestScene.Fill(header.AddComponent<InterviewHeaderNodeContentsView>(), 3);
			TestScene.Set(memory, "storyScenarioNodePrefab", node);
			// One node prefab serves both scenario entries and staff-roll entries.
			TestScene.Set(memory, "storyStaffrollNodePrefab", node);
			TestScene.Set(memory, "interviewScenarioNodePrefab", interviewNode);
			TestScene.Set(memory, "interviewHeaderNodePrefab", header);
			TestScene.Set(memory, "interviewComingSoonNodePrefab", Resources.NewPrefab("Prefabs/ComingSoon"));
			TestScene.Set(memory, "interviewHeaderSpacingNodePrefab", Resources.NewPrefab("Prefabs/Spacing"));
			TestScene.Fill(memory);

			GameObject unlock = Resources.NewPrefab("Screen/Popup/UI_Popup_InterviewStoryUnlockConfirm");
			InterviewStoryUnlockConfirmContentsView view = TestScene.Fill(unlock.AddComponent<InterviewStoryUnlockConfirmContentsView>());
			// The unlock button is given its view directly instead of through Fill.
			unlock.AddComponent<InterviewStoryUnlockConfirmButton>().view = view;
		}

		/// <summary>Opens it from the stage-select screen's UFO, as the player does.</summary>
		public static MemorySelectContentsView Open()
		{
			Register();
			TestScene.Make<UfoButton>().OnClick();
			// One frame lets the popup open, so its Instance is set when it is read.
			EngineLoop.Step();
			return MemorySelectContentsView.Instance;
		}
	}
}
