/*
 * Displays a reward panel that adds 50 coins and plays a sound when shown, and on Escape closes it
 * after two frames and calls PopUps.Instance.EndGame. Other scripts reach it through the static
 * Instance set in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PanelRewardSuccess : MonoBehaviour
{
	public GameObject Root;
	static PanelRewardSuccess Instance ;

	bool isVisible = false ;
	
	// Use this for initialization
	void Awake () 
	{
		Instance = this ;
	
	}

	public static bool IsVisible()
	{
		if( Instance != null )
		{
			return Instance.Root.activeSelf ;
		}
		else
		{
			return false ;
		}
	}

	public static void Show()
	{
		if( Instance != null )
		{
			Instance.OnButtonPressed( "Show" ) ;
		}
	}

	IEnumerator DelayReturn()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		OnButtonPressed( "Exit" );
	}
	
	void Update()
	{
		// Both the internal flag and Root's active state must be true. The flag is cleared before
		// the coroutine starts, so further Escape presses during the two-frame wait do not start a
		// second one.
		if (IsVisible() && isVisible)
		{
			if( Input.GetKeyDown(KeyCode.Escape) )
			{
				isVisible = false ;
				StartCoroutine( DelayReturn() );
			}
		}
		
	}
	
	public void OnButtonPressed( string str )
	{
		if( str.Equals("Show"))
		{
			isVisible = true ;
			Root.SetActive( true ) ;
			GameStat.AddMoney( 50, false ) ;	 

			SoundManager.Play( SoundManager.Instance.ClipCombine );
		}
		
		if( str.Equals("Exit") )
		{
			PopUps.Instance.EndGame();
			isVisible = false ;
			Root.SetActive( false ) ;
		}

		
		
	}
}
