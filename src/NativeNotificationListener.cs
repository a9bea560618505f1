/*
 *	This script will handle messaging between your native Android / iOS code and
 *	the calling Unity code.
*/

using UnityEngine;
using System.Collections.Generic;


public class NativeNotificationListener : MonoBehaviour
{
	public bool debug = true;

	// Used only for Concrete Singletons
	static bool _instanceFound = false;
	

	// Resident Unity Methods
	void Awake()
	{   
		// TryPickup extant instance / Pickup next step if a clone is found
		NativeNotificationAgent.RetainGameObject( ref _instanceFound, this.gameObject );
	}
	/// <summary>
	/// Subscribes to events bubbling from the Core native class
	/// 
	/// Necessary to keep scripts listening after a scene change.
	/// </summary>
	void OnEnable ()
	{
		NativeNotificationAgent.OnNotificationClicked += OnNotificationClicked;
	}
	/// <summary>
	/// Unsubscribes to events bubbling from the Core native class
	/// </summary>
	void OnDisable ()
	{
		NativeNotificationAgent.OnNotificationClicked -= OnNotificationClicked;
	}
	


	// Main methods
	
	void OnNotificationClicked( Dictionary<string, string> notification )
	{
		// Output Debug Info
		Debug.Log( GetType().ToString() + "::OnNotificationClicked fired" +
					". notification.fields -> " + notification.Count );

		List<string> tmpList = new List<string>( notification.Keys );
		
		for( int i = 0; i < tmpList.Count; ++i )
		{
			if( notification[ tmpList[i] ] != null )
			{
				Debug.Log( "notification[\"" + tmpList[i] + "\"] -> " 
						 + notification[ tmpList[i] ] );
			}
		}




		// Stays 0 if the id is not a number, since TryParse writes 0 on failure, so the free gift
		// path is taken.
		int result = -1 ;

		// Throws if the notification has no "id" key.
		int.TryParse( notification["id"], out result );

		Debug.Log( "result: " + result ) ;


		// Ids below 4 are the free gift reminders (1 to 3); higher ids are the daily challenge
		// reminders, which start at 6.
		if( result < 4 ) 
		{
			PanelFreeGift.RequestShow = true;
		}
		else 
		{
			// User pushed the challenge notification.
			SplashScene.IsPushedChallenge = true ;

		}


			
	}
	
}
