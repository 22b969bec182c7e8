using Stubs.GameService;

namespace Casual.GameCenter
{
	/// <summary>
	/// Sign-in to the game service. Nothing is asked of the service unless CanRequest.
	/// </summary>
	public class GameCenterServiceManager
	{
		private static GameCenterServiceManager instance;

		private bool isConnect;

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
			GameServiceClient.SignIn(success => isConnect = success);
		}

		public bool IsConnect()
		{
			return CanRequest && isConnect;
		}
	}
}
