/*
 * Tests the page-flow manager. A subclass of the stage-select flow logs the screen, the fade state
 * and the next screen id at each of its three stages. A second test checks back navigation, and
 * that button presses are refused while a flow is running.
 */
using System.Collections;
using System.Collections.Generic;
using Dortefen.Fade;
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class PageFlowTests
	{
		class RecordingStageSelectFlow : FlowLogic_StageSelect
		{
			public readonly List<string> log = new List<string>();

			/// <summary>
			/// Joins the current screen id, "/fading" while a fade runs, and NextScreenId, for
			/// example "Title/StageSelect".
			/// </summary>
			string State() { return PageFlowManager.Instance.NowScreenId + (FadeManager.Instance.IsFade() ? "/fading" : "") + "/" + NextScreenId; }

			/// <summary>
			/// Each override logs first, then starts the base stage as a coroutine on
			/// MonoBehaviourObject and waits for it to finish.
			/// </summary>
			public override IEnumerator ExecutePreProcess() { log.Add("pre " + State()); yield return MonoBehaviourObject.StartCoroutine(base.ExecutePreProcess()); }
			public override IEnumerator ExecuteIntermediateProcess() { log.Add("mid " + State()); yield return MonoBehaviourObject.StartCoroutine(base.ExecuteIntermediateProcess()); }
			public override IEnumerator ExecutePostProcess() { log.Add("post " + State()); yield return MonoBehaviourObject.StartCoroutine(base.ExecutePostProcess()); }
		}

		[Fact]
		public void FlowRunsTheStagesInOrderAroundTheFadeAndShowsTheScreenNamedInTheMiddleStage()
		{
			TestScene.Start();
			TestScene.Run(1f);
			Resources.NewPrefab("Screen/UI/UI_Story");
			// NextScreenId starts as StageSelect; the logged states show that the base stages
			// change it to Story before the post stage. UI_Story is created so that screen can
			// load.
			RecordingStageSelectFlow logic = new RecordingStageSelectFlow { NextScreenId = "StageSelect" };

			PageFlowManager.Instance.Flow(logic, PageFlowConst.PageFlowFadePattern.AllFade, PageFlowConst.PageFlowPattern.Normal, true);
			TestScene.Run(1f);

			// Pre and mid both run on Title before the switch. Post runs on Story while the fade
			// is still going.
			Assert.Equal(new[] { "pre Title/StageSelect", "mid Title/StageSelect", "post Story/fading/Story" }, logic.log);
			Assert.Equal("Story", PageFlowManager.Instance.NowScreenId);
			Assert.NotNull(GameObject.Find("UI_Story"));
			Assert.Equal(1, UserData.NowStoryMajorID);
			Assert.Equal(1, UserData.NowStoryMinorID);
		}

		[Fact]
		public void BackButtonReturnsToTheRecordedScreen_AndButtonsRefuseAPressWhileAFlowRuns()
		{
			TestScene.Start();
			TestScene.FlowButton(null, "Collection", "FlowLogic_Common").CallOnClick();
			TestScene.Run(1f);
			Assert.Equal("Collection", PageFlowManager.Instance.NowScreenId);

			PageBackFlowButton back = new GameObject("Back").AddComponent<PageBackFlowButton>();
			CollectionContentsView collection = TestScene.Fill(TestScene.Make<CollectionContentsView>(), 1);
			EngineLoop.Step();
			// Back starts a flow. While it runs, the achievement tab click and the Setting button
			// are both ignored, so the achievement object stays hidden and the flow ends on Title,
			// the screen recorded before Collection.
			back.CallOnClick();
			Assert.True(PageFlowManager.Instance.IsFlowing());
			TestScene.Make<CollectionButton>().OnAchievementTabClick();
			Assert.False(collection.achievementObjs[0].activeSelf);
			TestScene.FlowButton(null, "Setting", "FlowLogic_Common").CallOnClick();
			TestScene.Run(1f);

			Assert.Equal("Title", PageFlowManager.Instance.NowScreenId);
			// Going back consumes the recorded entry, which leaves the back stack empty.
			Assert.False(BackFlowInfoManager.Instance.ExistBackStack());
		}
	}
}
