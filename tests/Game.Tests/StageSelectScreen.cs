using UnityEngine;

namespace Game.Tests
{
	/// <summary>The stage-select screen as its prefab holds it, put where the page flow loads it.</summary>
	public static class StageSelectScreen
	{
		/// <summary>Flows to stage select as the game does, with the story of the progress already read.</summary>
		public static GameObject Open()
		{
			Register();
			if (UserData.GameProgressCount == 0) UserData.GameProgressCount = 1;
			StoryMemoryUserDataManager.AddCompletedMemoryId(StoryMemoryDataManager.GetStoryMemoryData(1, UserData.GameProgressCount).GetMemoryId());
			TestScene.Flow(new FlowLogic_StageSelect(), "StageSelect");
			return GameObject.Find("UI_StageSelect");
		}

		public static GameObject Register()
		{
			GameObject screen = Resources.NewPrefab("Screen/UI/UI_StageSelect");
			TestScene.Fill(screen.AddComponent<StageSelectContentsView>());
			screen.AddComponent<SalesReportController>();
			TestScene.Fill(screen.AddComponent<YellPlanetContentsView>());
			screen.AddComponent<PutYellTapController>();
			TestScene.Fill(TestScene.Make<UfoController>("Ufo")).transform.SetParent(screen.transform, false);
			TestScene.Fill(screen.AddComponent<RankingController>());
			TestScene.Fill(screen.AddComponent<FesEventController>());
			PlanetContentsViewManager planets = TestScene.Fill(screen.AddComponent<PlanetContentsViewManager>());
			for (int stageId = 7; stageId >= 1; stageId--)
			{
				GameObject planet = new GameObject("Planet" + stageId);
				planet.transform.SetParent(planets.scrollViewContent, false);
				PlanetContentsView view = planet.AddComponent<PlanetContentsView>();
				view.stageId = stageId;
				TestScene.Fill(view, 6, "scrollSnapSelector");
				view.scrollSnapSelector = planets.scrollSnapSelector;
			}
			planets.GetComponent<FesEventController>().stageSelectScrollSnapSelector = planets.scrollSnapSelector;
			return screen;
		}
	}
}
