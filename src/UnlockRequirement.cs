/*
 * Stores per-mode completion counts and best scores in PlayerPrefs, keyed by the mode name. It
 * also drives a requirement panel that starts hidden and closes on its exit button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ProgressBar;
using System.Linq;

public class UnlockRequirement : MonoBehaviour 
{
	
	public Text TextQuest, TextProcess ;
	public GameObject Core ;
	
	public static UnlockRequirement Instance;

	public static void IncrementGameComplete( GameModes mode )
	{
		string key = "_completed_" + mode.ToString() + "_completed_"; 
		int value = GetGameCompleteAmount( mode ) ;
		value++;
		
		PlayerPrefs.SetInt( key, value );
	}

	public static int GetGameCompleteAmount( GameModes mode )
	{
		string key = "_completed_" + mode.ToString() + "_completed_"; 				
		return PlayerPrefs.GetInt( key, 0 ) ;
	}

	public static void SetBestScore( GameModes mode, int score ) 
	{
		string key = "_score_" + mode.ToString() + "_score_";
		// Keeps the maximum: a lower or equal score leaves the stored value unchanged. With
		// nothing stored, the previous best counts as 0, so scores of 0 or less are never written.
		int prevScore = GetBestScore( mode );

		if( score > prevScore )
		{
			PlayerPrefs.SetInt( key, score );
		}
	}

	public static int GetBestScore( GameModes mode )
	{
		string key = "_score_" + mode.ToString() + "_score_";
		return PlayerPrefs.GetInt( key, 0 );
	}

	public static int GetBestOverallScore()
	{
		int output = 0;

		// Scans GameModes values 0 to 5 by casting the index. With no scores stored, the result is
		// 0.
		for( int i = 0; i < 6; i++ ) 
		{
			output = Mathf.Max( output, UnlockRequirement.GetBestScore( (GameModes) i ) );
		}

		return output;
	}

	public void Awake()
	{
		Instance = this ;
		Core.SetActive( false );
	}

	public void OnButtonPressed( string str )
	{
		if( str.Equals("RequirementPanelExit") )
		{
			Core.SetActive(false) ;
		}
		
		SoundManager.Play( SoundManager.Instance.ClipButtonClick );
	}
	
	/// <summary>
	/// Returns false whatever mode is passed and does not touch the panel.
	/// </summary>
	public bool Show(GameModes mode, bool _show = true) 
	{
		return false ;
	}
	
}
