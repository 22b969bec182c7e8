using System.IO;
using Dortefen.PageFlow;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartCreatesTheSaveAndRunsTheFirstFlow_SecondStartLoadsIt()
		{
			TestScene.Start();
			string folder = Application.persistentDataPath;
			TestScene.Run(1f);

			Assert.True(File.Exists(Path.Combine(folder, "PlayerPrefs.json")));
			Assert.True(SaveDataManager.HasSaveData());
			Assert.Equal("Title", PageFlowManager.Instance.NowScreenId);
			Assert.False(PageFlowManager.Instance.IsFlowing());
			Assert.Equal(3, UserData.StarPieceCount);

			UserData.YellCount = 1234;

			TestScene.Start(folder);
			Assert.Equal(1234, UserData.YellCount);
		}
	}
}
