/*
 * Manages the in-game popups: warning bubbles that hide after three seconds, one-time power-up
 * tips, an ad error dialog, and a watch-video offer with a five-second countdown that ends the
 * game when it runs out. Other scripts reach it through the static Instance set in Awake, so the
 * static Show methods assume a PopUps object already exists in the scene. Update ticks every timer
 * each frame and sends Escape to the same close path as the OK button. EndGame zeroes the
 * countdown, closes the dialogs, re-enables input and marks the game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SPC;
using DG.Tweening;
using GoogleMobileAds;

public class PopUps : MonoBehaviour 
{
	public GameObject ArcadeModePopup;
	public GameObject WatchVideoPopup;
	public GameObject AdErrorPopup;
	public GameObject MoveableWarningPopup;
	public GameObject PowerupWarningPopup;

	public RectTransform RetryTimeLimitBar;
	public Text RetryTimeLimitText;
	/// <summary>
	/// Length of the watch-video countdown in seconds. It is also the divisor that scales the
	/// countdown bar from full width down to zero.
	/// </summary>
	private float RetryTimeLimitStart = 5.0f;
	private float RetryTimeLimit;

	/// <summary>
	/// Seconds left before each warning popup hides. A value of zero means the timer is idle.
	/// </summary>
	private float MoveableWarningPopupTimer;
	private float PowerupWarningPopupTimer;
	private float PowerupLockedPopupTimer;

	public Text FreeGiftCoinCountText;

	public GameObject PanelCoins;
	public GameObject PanelShuffle;
	public GameObject PanelCrane;
	public GameObject PanelHammer;
	public GameObject PanelTipHammer;
	public GameObject PanelTipCrane;
	
	public GameObject PanelTipShuffle;
	
	public GameObject PanelPowerupLocked;
	public Text PanelPowerupLockedText;

	[HideInInspector]
	public static PopUps Instance;

	public static void HideWarnings() 
	{
		// Does nothing outside the GameSimple scene or when no instance exists.
		if( Application.loadedLevelName.Equals( "GameSimple" )  && Instance != null )
		{
			Instance.MoveableWarningPopup.SetActive( false );
			Instance.PowerupWarningPopup.SetActive( false );
			Instance.PanelPowerupLocked.SetActive( false );
		}
	}

	/// <summary>
	/// Input is blocked while any of the three power-up tip panels is showing, and never when no
	/// instance exists.
	/// </summary>
	public static bool ShouldBlockInput( )
	{
		if( Instance == null )
			return false ;

		bool output = false ;

		output |= Instance.PanelTipCrane.activeSelf ;
		output |= Instance.PanelTipHammer.activeSelf ;
		output |= Instance.PanelTipShuffle.activeSelf ;

		return output; 
	}

	/// <summary>
	/// Shows at most one tip per call, checking crane, then star (the hammer panel), then shuffle.
	/// ShouldShowPowerupTip saves its flag as 0 whenever it returns true, so later calls skip that
	/// type and move on to the next unlocked one. Showing the crane tip also sets the crane slot's
	/// remaining count to zero.
	/// </summary>
	public static void TryShowPowerupTips() 
	{
		if( ShouldShowPowerupTip( POWER_UP_TYPE.POWER_UP_CRANE ) )
		{
			Instance.PanelTipCrane.SetActive( true );

			PowerUpSlot.GetSlot( POWER_UP_TYPE.POWER_UP_CRANE ).RemainingPowerUps = 0;
		}
		else if( ShouldShowPowerupTip( POWER_UP_TYPE.POWER_UP_STAR ) )
		{
			Instance.PanelTipHammer.SetActive( true );
		}
		else if( ShouldShowPowerupTip( POWER_UP_TYPE.POWER_UP_SHUFFLE ) )
		{
			Instance.PanelTipShuffle.SetActive( true );
		}
	}

	private static bool ShouldShowPowerupTip( POWER_UP_TYPE type )
	{
		PowerUpSlot slot = PowerUpSlot.GetSlot( type );
		if( slot.IsLevelUnlocked() )
		{
			// The flag defaults to 1 when the key was never written, so an unlocked type shows its
			// tip on the first check. A locked type leaves its flag untouched for a later call.
			string key = "_ShouldShowPowerupTip_" + type.ToString();
			if( PlayerPrefs.GetInt( key, 1 ) == 1 )
			{
				PlayerPrefs.SetInt( key, 0 );
				return true;
			}
		}

		return false;
	}

	public void OnButtonPressedOk()
	{

		// Checked before the panels are hidden below, because closing the crane tip is what starts
		// the tutorial.
		if( PanelTipCrane.activeSelf ) { 
			SimpleTutorial.StartTutorial();
		}

		ArcadeModePopup.SetActive( false );
		WatchVideoPopup.SetActive( false );
		AdErrorPopup.SetActive( false );
		AdErrorPopup.SetActive( false );
		PanelTipCrane.SetActive( false );
		PanelTipHammer.SetActive( false );
		PanelTipShuffle.SetActive( false );

		InputManager.SetEnabledAllInput( true );
		
		SoundManager.Play( SoundManager.Instance.ClipButtonClick );
	}

	
	
	
	IEnumerator DelayedSetInactive( GameObject go ) 
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		go.SetActive( false );
	}
	
	
	/// <summary>
	/// Moves the warning to the given position and starts its 3-second timer. UpdateAllTimeLimits
	/// runs once here as well as every frame from Update.
	/// </summary>
	public static void ShowMoveableWarningPopup( Vector3 pos )
	{
		Instance.MoveableWarningPopup.transform.position = pos;
		Instance.MoveableWarningPopup.SetActive( true );
		Instance.MoveableWarningPopupTimer = 3.0f;
		
		Instance.UpdateAllTimeLimits();
	}

	public static void ShowPowerupWarningPopup( Vector3 pos )
	{
		Instance.PowerupWarningPopup.transform.position = pos;
		Instance.PowerupWarningPopup.SetActive( true );
		Instance.PowerupWarningPopupTimer = 3.0f;
		
		Instance.UpdateAllTimeLimits();
	}
	
	public static void ShowPowerupLockedPopup( int level, Vector3 pos )
	{
		Instance.PanelPowerupLockedText.text = localize.Get( TextType._8_Unlocked_at_level ) + " " + level ;
		Instance.PanelPowerupLocked.transform.position = pos;
		Instance.PanelPowerupLocked.SetActive( true );
		Instance.PowerupLockedPopupTimer = 3.0f;
		
		Instance.UpdateAllTimeLimits();
	}
	
	public static void ShowAdErrorPopup() 
	{
		Instance.AdErrorPopup.SetActive( true );

		InputManager.SetEnabledAllInput(false);
	}
	
	public void CloseAdErrorPopup() 
	{
		EndGame();
	}

	/// <summary>
	/// Disables all input and restarts the countdown at RetryTimeLimitStart. The UpdateTimeLimit
	/// call draws the text and bar at once, already one frame's delta lower.
	/// </summary>
	public static void ShowWatchVideoPopup() 
	{
		Instance.WatchVideoPopup.SetActive( true );

		InputManager.SetEnabledAllInput(false);
		
		Instance.RetryTimeLimit = Instance.RetryTimeLimitStart;
		Instance.UpdateTimeLimit();
		DeckSlot.DeckSlotNormal.gameObject.SetActive( false );
	}
	    
	public void Update()
	{
		UpdateTimeLimit();
		UpdateAllTimeLimits();		
		
		// Escape only closes when one of these panels is open. With the watch-video popup open, it
		// counts as declining the offer and ends the game.
		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			bool validKeyPress = false ;

			validKeyPress |= PanelCoins.activeSelf ;
			validKeyPress |= PanelCrane.activeSelf ;
			validKeyPress |= PanelHammer.activeSelf ;
			validKeyPress |= PanelShuffle.activeSelf ;
			validKeyPress |= AdErrorPopup.activeSelf ;
			validKeyPress |= WatchVideoPopup.activeSelf ;

			if( WatchVideoPopup.activeSelf )
			{
				EndGame( ) ;
			}

			if( validKeyPress )
			{
				OnButtonPressedOk();
			}
		}
	}
	
	private void UpdateAllTimeLimits()
	{
		// Each timer is clamped at zero, so a long frame cannot leave it negative, and its popup
		// hides on the frame the timer reaches zero.
		if( MoveableWarningPopupTimer > 0 ) 
		{
			MoveableWarningPopupTimer = Mathf.Max( MoveableWarningPopupTimer - Time.deltaTime, 0 );
			if( MoveableWarningPopupTimer <= 0 ) 
			{
				MoveableWarningPopup.SetActive( false );
			}
		}

		if( PowerupWarningPopupTimer > 0 ) 
		{
			PowerupWarningPopupTimer = Mathf.Max( PowerupWarningPopupTimer - Time.deltaTime, 0 );
			if( PowerupWarningPopupTimer <= 0 ) 
			{
				PowerupWarningPopup.SetActive( false );
			}
		}
		
		if( PowerupLockedPopupTimer > 0 ) 
		{
			PowerupLockedPopupTimer = Mathf.Max( PowerupLockedPopupTimer - Time.deltaTime, 0 );
			if( PowerupLockedPopupTimer <= 0 ) 
			{
				PanelPowerupLocked.SetActive( false );
			}
		}
	}
	
	private void UpdateTimeLimit()
	{
		if( RetryTimeLimit > 0 ) 
		{
			RetryTimeLimit = Mathf.Max( 0, RetryTimeLimit - Time.deltaTime );
			// The value is floored, so with a 5-second start the text reads 4 almost immediately.
			// The bar's x scale is RetryTimeLimit / 5, so 2.5 seconds left gives half width.
			RetryTimeLimitText.text = "" + Mathf.FloorToInt( RetryTimeLimit );
			RetryTimeLimitBar.transform.localScale = new Vector3( RetryTimeLimit / RetryTimeLimitStart, 1, 1 );
			if( RetryTimeLimit <= 0 ) {
				EndGame();
			}
		}
	}

	public void EndGame()
	{
		// Zeroing the countdown first makes the UpdateTimeLimit call below do nothing, so EndGame
		// is not entered again through the timer.
		RetryTimeLimit = 0;
		UpdateTimeLimit();
		OnButtonPressedOk();
		GameLogic.MarkGameOver();
	}
	
	/// <summary>
	/// Accepting hides the popups and zeroes the countdown so it cannot end the game while the ad
	/// plays. It then sets ADS.Instance.RequestDestroySomeTiles before requesting the reward video.
	/// Declining ends the game at once.
	/// </summary>
	public void OnWatchVideoPopupClick( bool showAd )
	{
		if( showAd )
		{
			OnButtonPressedOk();			

			EveryplayHelper.PauseRecording();
			RetryTimeLimit = 0;
			
			ADS.Instance.RequestDestroySomeTiles = true;
			ADS.Instance.PlayRewardVideoAd();
		}
		else
		{
			EndGame();
		} 
	}

	void Awake()
	{
		Instance = this;
	}
}
