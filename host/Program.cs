using System;
using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The start: sets the save folder, builds the first scene and runs the player loop until
	/// Application.Quit or for the seconds asked.
	/// usage: dotnet run --project host [-- [seconds] [save folder]]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 10f;
			Application.persistentDataPath = args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-save");
			Debug.Log("Save folder: " + Application.persistentDataPath);
			FirstScene.Build();
			EngineLoop.RunSeconds(seconds);
			Debug.Log("Stopped after " + Time.realtimeSinceStartup.ToString("0.0") + " s, on screen " + Dortefen.PageFlow.PageFlowManager.Instance.NowScreenId);
			return 0;
		}
	}
}
