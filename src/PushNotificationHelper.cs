/*
 * Calls CancelAllScheduledNotifications on every pause or resume, then on pause schedules new
 * local notifications. Three free-gift reminders are scheduled when the gift counter is positive
 * and the loaded level is at least 3. Daily-challenge reminders at 17:00 local time over a 30-day
 * span are scheduled once the challenge unlock level is reached. Neither set is scheduled during
 * the tutorial. IdsAvailable stores and logs the ids it receives, and OnNotificationSuccessful
 * only logs the keys.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using OneSignalPush;

public class PushNotificationHelper : MonoBehaviour 
{
	private static string UserID ;
	private static string PushToken ;

	private void Start()
	{
	}

	private static void IdsAvailable( string userID, string pushToken  )
	{
		UserID = userID ;
		PushToken = pushToken ;
		
		Debug.Log( "UserID:" + userID );
		Debug.Log( "pushToken:" + pushToken );
	}

	private static void OnNotificationSuccessful( Dictionary< string, object > info )
	{
		var keys = new List< string >( info.Keys );
		Debug.Log( keys.Count ) ;
		
		for( int i = 0; i < keys.Count; ++i )
		{
			Debug.Log( keys[ i ] );
		}
	}

	void OnApplicationPause( bool pause )
	{
		NativeNotification.CancelAllScheduledNotifications();
				
		if( pause )
		{
			if( !MatchCitySettings.IsTutorial && PlayerPrefs.GetInt( "GIFT_COUNTER", 0 ) > 0 && GameStat.LoadLevel() >= 3 )
			{
				DateTime now = UnbiasedTime.Instance.Now();

				// Reads the stored gift time, defaulting to 5 seconds ago. Each delay is clamped
				// to at least 5 seconds, so a gift already due fires 5 seconds after pausing. The
				// later reminders come 3 and then 4 more days on: a gift due in 2 hours gives
				// delays of 2 hours, 3 days 2 hours and 7 days 2 hours.
				DateTime time = UnbiasedTime.ReadTimestamp( "_free_gift_time_new_"  ,  UnbiasedTime.Instance.Now().AddSeconds( -5 ) );
				TimeSpan diff = time - now;
				float value = Mathf.Max( (float) diff.TotalSeconds, 5 ) ;

				time = now.AddSeconds( value );

				NativeNotification.CreateNotification( 1, null, null, "Matchy City", 
                      "Hey! Your free gift is ready.  Click to redeem now.", null, true,
                      new Color( 1.0f, 1.0f, 1.0f, 1.0f ), false, null, true, value );

				time = time.AddDays( 3 );
				diff = time - now;
				value = Mathf.Max( (float) diff.TotalSeconds, 5 ) ;
				
				NativeNotification.CreateNotification( 2, null, null, "Matchy City", 
                      "You don't want your free gift?  =*(", null, true,
                      new Color( 1.0f, 1.0f, 1.0f, 1.0f ), false, null, true, value );

				time = time.AddDays( 4 );
				diff = time - now;
				value = Mathf.Max( (float) diff.TotalSeconds, 5 ) ;
				
				NativeNotification.CreateNotification( 3, null, null, "Matchy City", 
                      "You don't want your free gift?  =*(", null, true,
                      new Color( 1.0f, 1.0f, 1.0f, 1.0f ), false, null, true, value );
			}
			

			if( !MatchCitySettings.IsTutorial && GameStat.LoadLevel() >= MainMenu.CHALLENGE_UNLOCK_LEVEL ) 
			{
				DateTime time = DateTime.Now ;
				// Starts at today's 17:00. The loop walks 30 consecutive days and skips today's
				// slot if it has already passed. Each day gets id i + 6, from 6 to 35, apart from
				// the gift ids 1 to 3.
				DateTime push = new DateTime( time.Year, time.Month, time.Day, 17, 0, 0 ) ; // 5:00 pm local

				for( int i = 0; i < 30; i++ )
				{
					if( push.Ticks > time.Ticks )
					{	
						TimeSpan diff = push - time;
						float value = Mathf.Max( (float) diff.TotalSeconds, 5 ) ;
						
						NativeNotification.CreateNotification( i + 6 , null, null, "Matchy City", 
					                                      "Today's daily challenge is available.  Can you beat it?", null, true,
					                                      new Color( 1.0f, 1.0f, 1.0f, 1.0f ), false, null, true, value );

					}
					push = push.AddDays( 1 ) ;
					
				}
				
			}
		}    
	}




	public static void TryRequestPremission()
	{
	}

	private static void HandleNotification( string message, Dictionary<string, object> additionalData, bool isActive ) 
	{
	}

}
