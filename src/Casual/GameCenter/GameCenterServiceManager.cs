using UnityEngine;

namespace Casual.GameCenter
{
	/// <summary>
	/// Sign-in to the game service, through the engine's social API. Nothing is asked of the
	/// service unless CanRequest.
	/// </summary>
	public class GameCenterServiceManager
	{
		private static GameCenterServiceManager instance;

		public bool CanRequest { get; set; }

		public static GameCenterServiceManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameCenterServiceManager();
				}
				return instance;
			}
		}

		public void Init()
		{
			if (!CanRequest)
			{
				return;
			}
			Social.localUser.Authenticate(success => { });
		}

		public bool IsConnect()
		{
			return CanRequest && Social.localUser.authenticated;
		}
	}
}
