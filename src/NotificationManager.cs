/*
 * Queues Android local notifications when the app is paused or destroyed, and cancels them when it
 * resumes. ScheduleAllNotification always queues four retention reminders at fixed delays, then
 * adds sold-out, boost and fes reminders only when their user-data flags allow. Each reminder
 * takes a localized message, often one of four picked at random, and goes through
 * ScheduleLocalNotification with a delay in seconds. Start can shorten the retention delays for
 * debug runs.
 */
using System;
using UnityEngine;
public class NotificationManager : SingletonBehaviour<NotificationManager>
{

	private const string AndroidNotificationIcon = "app_icon";
	private const string AndroidNotificationSmallIcon = "android_small_icon";

	/// <summary>
	/// Retention delays in seconds: 86400 = 24 * 60 * 60 is one day, 259200 three days, 604800
	/// seven days and 2678400 thirty-one days. They are not readonly because Start may overwrite
	/// them.
	/// </summary>
	private int RetentionNortificationIntervalSecOneDay = 86400;//1日後
	private int RetentionNortificationIntervalSecThreeDays = 259200;//3日後
	private int RetentionNortificationIntervalSecOneWeek = 604800;//1周間後
	private int RetentionNortificationIntervalSecOneMonth = 2678400;//1ヶ月後

	/// <summary>
	/// In notification fast mode the four retention reminders arrive 10, 20, 30 and 40 seconds
	/// after scheduling, so the whole sequence can be watched in under a minute.
	/// </summary>
	void Start()
	{
		// デバッグモードの場合は変数を下記に置換える
		if (SingletonBehaviour<DebugManager>.Instance.isNotificationFastMode)
		{
			RetentionNortificationIntervalSecOneDay = 10;
			RetentionNortificationIntervalSecThreeDays = 20;
			RetentionNortificationIntervalSecOneWeek = 30;
			RetentionNortificationIntervalSecOneMonth = 40;
		}
	}

	/// <summary>
	/// pauseStatus is true when the app goes to the background, so reminders are queued there and
	/// cancelled on return.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			ScheduleAllNotification();
		}
		else
		{
			ClearLocalNotification();
		}
	}

	/// <summary>
	/// Destroy also queues reminders, so they are in place if the app is closed without a
	/// pause-resume cycle.
	/// </summary>
	void OnDestroy()
	{
		ScheduleAllNotification();
	}

	public void RequestNotificationPermition()
	{
	}

	/// <summary>
	/// Cancels every local notification known to the Android manager, not only those queued by this
	/// class.
	/// </summary>
	public void ClearLocalNotification()
	{
		// ローカルプッシュ通知をクリア
		ClearBadge();
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
	}

	private void ScheduleRetentionNortification()
	{
		string message = string.Empty;

		//1日後の通知
		int ret = UnityEngine.Random.Range(0, 4);
		// Random.Range with int bounds excludes the upper bound, so ret is 0 to 3 and each case
		// gets a one-in-four chance; default is never reached.
		switch (ret)
		{
			case 0:
				message = Dortefen.Localize.Localization.Get("notification_retention1_1");
				break;
			case 1:
				message = Dortefen.Localize.Localization.Get("notification_retention1_2");
				break;
			case 2:
				message = Dortefen.Localize.Localization.Get("notification_retention1_3");
				break;
			case 3:
				message = Dortefen.Localize.Localization.Get("notification_retention1_4");
				break;
			default:
				break;
		}
		// Retention reminders are queued on every scheduling pass, with no flag check.
		ScheduleLocalNotification(message, this.RetentionNortificationIntervalSecOneDay);

		//3日後の通知
		ret = UnityEngine.Random.Range(0, 4);
		switch (ret)
		{
			case 0:
				message = Dortefen.Localize.Localization.Get("notification_retention3_1");
				break;
			case 1:
				message = Dortefen.Localize.Localization.Get("notification_retention3_2");
				break;
			case 2:
				message = Dortefen.Localize.Localization.Get("notification_retention3_3");
				break;
			case 3:
				message = Dortefen.Localize.Localization.Get("notification_retention3_4");
				break;
			default:
				break;
		}
		ScheduleLocalNotification(message, this.RetentionNortificationIntervalSecThreeDays);

		//1週間後の通知
		message = Dortefen.Localize.Localization.Get("notification_retention7");
		// The one-week and one-month reminders use a single fixed message each.
		ScheduleLocalNotification(message, this.RetentionNortificationIntervalSecOneWeek);

		//1ヶ月後の通知
		message = Dortefen.Localize.Localization.Get("notification_retention31");
		ScheduleLocalNotification(message, this.RetentionNortificationIntervalSecOneMonth);
	}

	/// <summary>
	/// soldOutTime is a delay in seconds from now and is passed on unchanged.
	/// </summary>
	private void ScheduleCdSalesCompleteNortification(int soldOutTime)
	{
		string message = string.Empty;

		//CD販売終了の通知
		int ret = UnityEngine.Random.Range(0, 4);
		switch (ret)
		{
			case 0:
				message = Dortefen.Localize.Localization.Get("notification_soldout1");
				break;
			case 1:
				message = Dortefen.Localize.Localization.Get("notification_soldout2");
				break;
			case 2:
				message = Dortefen.Localize.Localization.Get("notification_soldout3");
				break;
			case 3:
				message = Dortefen.Localize.Localization.Get("notification_soldout4");
				break;
			default:
				break;
		}
		ScheduleLocalNotification(message, soldOutTime);
	}

	/// <summary>
	/// boostOnSaleTime is a delay in seconds from now and is passed on unchanged.
	/// </summary>
	private void ScheduleSpeedySalesModeNortification(int boostOnSaleTime)
	{
		string message = string.Empty;

		//ブーストモード終了の通知
		int ret = UnityEngine.Random.Range(0, 4);
		switch (ret)
		{
			case 0:
				message = Dortefen.Localize.Localization.Get("notification_boost_on_sale1");
				break;
			case 1:
				message = Dortefen.Localize.Localization.Get("notification_boost_on_sale2");
				break;
			case 2:
				message = Dortefen.Localize.Localization.Get("notification_boost_on_sale3");
				break;
			case 3:
				message = Dortefen.Localize.Localization.Get("notification_boost_on_sale4");
				break;
			default:
				break;
		}
		ScheduleLocalNotification(message, boostOnSaleTime);
	}

	/// <summary>
	/// fesTime is a delay in seconds from now and is passed on unchanged.
	/// </summary>
	private void ScheduleFesEventStartNortification(int fesTime)
	{
		string message = string.Empty;

		//フェス開催の通知
		int ret = UnityEngine.Random.Range(0, 4);
		switch (ret)
		{
			case 0:
				message = Dortefen.Localize.Localization.Get("notification_fes1");
				break;
			case 1:
				message = Dortefen.Localize.Localization.Get("notification_fes2");
				break;
			case 2:
				message = Dortefen.Localize.Localization.Get("notification_fes3");
				break;
			case 3:
				message = Dortefen.Localize.Localization.Get("notification_fes4");
				break;
			default:
				break;
		}
		ScheduleLocalNotification(message, fesTime);
	}

	/// <summary>
	/// Retention reminders come first, then the sold-out, boost and fes reminders, each behind its
	/// own condition.
	/// </summary>
	private void ScheduleAllNotification()
	{
		// ローカルプッシュ通知を予約
		ScheduleRetentionNortification();

		DateTime cdSoldOutTime;
		int soldOutRemaingTime;
		int boostOnSaleRemainingTime;
		//スイート販売が販売可能な状態か
		if (UserData.isAlertMuteCdSalesComplete)
		{
			// This branch runs only when isAlertMuteCdSalesComplete is true. DateTime.MinValue
			// from the lookup means there is no sold-out time, and then nothing is queued.
			cdSoldOutTime = CdSalesDataManager.GetCdSalesCompletedTime();
			//スイート販売可能な状態で起動している場合、スイート販売終了の通知を予約する
			if (cdSoldOutTime != DateTime.MinValue)
			{
				// Example: sold-out at 12:00:00 UTC and now 11:30:00 UTC gives 1800 seconds. The
				// cast drops fractional seconds, and a result of zero or less is not queued.
				soldOutRemaingTime = (int)(cdSoldOutTime - TimeUtil.GetDateTimeNowUtc()).TotalSeconds;
				if (soldOutRemaingTime > 0)
				{
					ScheduleCdSalesCompleteNortification(soldOutRemaingTime);
				}
			}
		}
		//ブーストモードが終了可能な状態か
		if (UserData.isAlertMuteSpeedySalesMode && UserData.IsSpeedySalesMode)
		{
			// Example: boost end at 15:10:00 UTC and now 15:00:00 UTC gives 600 seconds.
			boostOnSaleRemainingTime = (int)(UserData.SpeedySalesEndTime - TimeUtil.GetDateTimeNowUtc()).TotalSeconds;
			ScheduleSpeedySalesModeNortification(boostOnSaleRemainingTime);
		}
		//他のフェス開催通知
		if (UserData.isAlertMuteFesEventStart)
		{
			// Asks for the remaining seconds to upcoming fes starts, from the current time and the
			// last fes display time, with 3 passed as the count; each value returned becomes its
			// own notification.
			int[] scheduledFesRemainingTimes = FesTimeUtil.GetNextFesOpenStartRemainingTimes(TimeUtil.GetDateTimeNow(), UserData.LastFesDisplayTime, 3);
			foreach (int scheduledFesRemainingTime in scheduledFesRemainingTimes)
			{
				ScheduleFesEventStartNortification(scheduledFesRemainingTime);
			}
		}
	}

	/// <summary>
	/// ローカルプッシュ通知の予約
	/// </summary>
	/// <param name="message">メッセージ</param>
	/// <param name="seconds">秒</param>
	private void ScheduleLocalNotification(string message, int seconds)
	{
		// Each notification takes a fresh id from the manager, the localized title_name text as
		// its title and the given delay; the two icons are set by resource name.
		AndroidNotificationBuilder nb = new AndroidNotificationBuilder(SA_Singleton<AndroidNotificationManager>.Instance.GetNextId, Dortefen.Localize.Localization.Get("title_name"), message, seconds);
		nb.SetIconName(AndroidNotificationSmallIcon);
		nb.SetLargeIcon(AndroidNotificationIcon);
		SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(nb);
	}

	private void ClearBadge()
	{
	}
}
