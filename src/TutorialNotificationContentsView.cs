/*
 * Requests notification permission, then lets the stage select view check the login bonus.
 */
using UnityEngine;

public class TutorialNotificationContentsView : MonoBehaviour
{
	public void OnRequestNotification()
	{
		SingletonBehaviour<NotificationManager>.Instance.RequestNotificationPermition();
		SingletonBehaviour<StageSelectContentsView>.Instance.CheckLoginBonus();
	}
}
