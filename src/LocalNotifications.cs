/*
 * Grants a return-visit reward and schedules a reminder through Android local notifications as the
 * app pauses and resumes. On start and on every resume it cancels pending notifications and sets a
 * reward flag when SaveData reports enough seconds since the last visit. On pause it schedules a
 * localized reminder and saves the visit time. The flag only goes false through resetTimeReward,
 * so callers read it with hasTimeReward and clear it after granting the reward.
 */
using UnityEngine;
using SimpleAndroidNotifications;
using System;

public class LocalNotifications : MonoBehaviour {

	static private LocalNotifications	s_instance = null;

	private bool myTimeReward = false;

	/// <summary>
	/// Delay for the pause reminder, also passed to SaveTimeLastHere so the saved visit time
	/// matches the notification.
	/// </summary>
	private int myNotificationForFreeSPNumberOfSeconds = 3601; //default to this many seconds

	// Use this for initialization
	
	void Awake() 
	{
		if( s_instance != null )
		{
			return;
		}
		
		s_instance = this;

		myTimeReward = false;
	}

	static public LocalNotifications Instance() 
	{ 
		return s_instance; 
	}

	public void RegisterForNotifications()
	{
	}


	// Use this for initialization
	void Start () 
	{
		// destroy any existing notifcations
		CancelAllNotifications();

		CheckAndSetTimeReward();
	}

	void  CheckAndSetTimeReward()
	{
		int secondsGone = SaveData.Instance().getSecondsSinceLastHere();
		// Example: with a reward interval of 3600 and 4000 seconds away, the flag becomes true; a
		// shorter gap leaves any earlier true value in place.
		if( secondsGone >= SaveData.Instance().getRewardSeconds() )
		{
			myTimeReward = true;
		}
	}


	// paused notifications - for time rewards
	void  OnApplicationPause ( bool pauseState  )  
	{
		// we have paused
		if(pauseState)
		{
			CancelAllNotifications();	
			
			//time to notify for free...
			string timeToNotifyForTitle = LocalizedTextManager.Instance().GetString("TEXT_NOTIFY_FREE_TITLE");
			string timeToNotifyForTitleMessage = LocalizedTextManager.Instance().GetString("TEXT_NOTIFY_FREE_SP");

			ScheduleNotification( timeToNotifyForTitle, timeToNotifyForTitleMessage, myNotificationForFreeSPNumberOfSeconds);

			SaveData.Instance().SaveTimeLastHere(myNotificationForFreeSPNumberOfSeconds);			
		}
		else
			//we have resumed...
		{
			CancelAllNotifications();

			CheckAndSetTimeReward();
		}
	}

	public bool hasTimeReward()
	{
		return myTimeReward;
	}

	public void resetTimeReward()
	{
		myTimeReward = false;
	}


	// local notifications - for extra free amoutn of money
	void ScheduleNotification(string aTitleString, string aMessageString, int aNumberOfSecondsInTheFuture)
	{
		TimeSpan span = TimeSpan.FromSeconds(aNumberOfSecondsInTheFuture);

		NotificationManager.SendWithAppIcon(span, aTitleString, aMessageString,  new Color(0, 0.6f, 1), NotificationIcon.Star);

	}

	void CancelAllNotifications()
	{
		NotificationManager.CancelAll ();
	}

}
