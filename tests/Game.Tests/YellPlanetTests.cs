using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class YellPlanetTests
	{
		[Fact]
		public void J15_HoldingOnTheReachedYellPlanetMovesYellIntoItSavesItAndSubmitsTheTotal()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.GameProgressCount = 13;
			UserData.YellCount = 300000;
			StageSelectScreen.Open();
			PutYellTapController hold = PutYellTapController.Instance;

			hold.OnPutYellTapDown();
			TestScene.Run(2f);
			hold.OnPutYellTapUp();
			TestScene.Run(14f);

			Assert.InRange(UserData.PutYellCount, 99000, 101000);
			Assert.Equal(300000, UserData.YellCount + UserData.PutYellCount);
			Assert.Equal(1, TestScene.CallsTo("social.ReportScore leaderboard_put_yell " + UserData.PutYellCount));
			int put = UserData.PutYellCount;
			TestScene.Start(Application.persistentDataPath);
			Assert.Equal(put, UserData.PutYellCount);

			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			UserData.GameProgressCount = 3;
			UserData.YellCount = 300000;
			StageSelectScreen.Open();
			PutYellTapController.Instance.OnPutYellTapDown();
			TestScene.Run(2f);
			Assert.Equal(0, UserData.PutYellCount);
		}
	}
}
