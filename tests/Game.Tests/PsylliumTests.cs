/*
 * Checks the psyllium screen. It keeps the device awake while shown, lights the chosen entry from
 * its six-colour list, hides its buttons after idle time and brings them back on a mouse press,
 * and with index 6 it cycles a rainbow colour.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class PsylliumTests
	{
		[Fact]
		public void J21_ThePsylliumShowsTheChosenColourHidesItsButtonsWhenIdleAndKeepsTheScreenAwake()
		{
			TestScene.Start(inspector: debug => debug.isSkipTutorial = true);
			GameObject screen = Resources.NewPrefab("Screen/UI/UI_Psyllium");
			PsylliumContentsView view = TestScene.Fill(screen.AddComponent<PsylliumContentsView>(), 6);
			TestScene.Set(view, "psylliumColors", new[] { Color.white, Color.gray, Color.white, Color.black, Color.gray, Color.white });
			TestScene.Set(view, "rainbowChangeTime", 2f);
			TestScene.Flow(new FlowLogic_Psyllium(), "Psyllium");
			PsylliumContentsView shown = Object.FindObjectOfType<PsylliumContentsView>();
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

			// Index 3 is the only black entry, so the light image's colour shows which entry was
			// applied.
			shown.ApplyPsylliumColor(3);
			Assert.Equal(Color.black, TestScene.Get<Image>(shown, "psylliumLightImage").color);
			// After 2.5 s without input the buttons are hidden; one frame with mouse button 0 down
			// shows them again.
			TestScene.Run(2.5f);
			GameObject button = TestScene.Get<GameObject[]>(shown, "buttonObjects")[0];
			Assert.False(button.activeSelf);
			Input.SetMouseButton(0, true);
			EngineLoop.Step();
			Input.SetMouseButton(0, false);
			Assert.True(button.activeSelf);

			// Index 6 lies past the six listed colours. After one second with rainbowChangeTime 2,
			// the colour has moved off pure red, HSV(0, 1, 1).
			shown.ApplyPsylliumColor(6);
			TestScene.Run(1f);
			Color rainbow = TestScene.Get<Image>(shown, "psylliumLightImage").color;
			Assert.NotEqual(Color.HSVToRGB(0, 1, 1), rainbow);
		}
	}
}
