/*
 * Opens and closes a statistics panel and refills its text fields from GameStat each time it
 * opens, so they show the latest stored totals. Escape while the panel is active goes through the
 * same Exit path as the button, so both play the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelStats : MonoBehaviour 
{
	public GameObject Panel ;
	public Text tGamePlayed, tHighestNormal, tHighestArcade, tHighestZen, tHighestQT, tAverageNormal, tAverageArcade, tAverageQT, tZen ;

	public void OnButtonPressed( string type ) 
	{


		
		if( type.Equals( "Open" ) )
		{
			UpdateUI();
			Panel.SetActive( true ) ;

			SoundManager.Play( SoundManager.Instance.ClipButtonClick );
		}

		if( type.Equals("Exit") )
		{
			Panel.SetActive( false ) ;

			SoundManager.Play( SoundManager.Instance.ClipButtonClick );
		}

	}

	public void Update()
	{
		if( Panel.activeSelf && Input.GetKeyDown(KeyCode.Escape)  )
		{
			OnButtonPressed("Exit");
		}
	}
	
	public void UpdateUI()
	{
		// 0 reads the count without adding to it, as in GetAverage.
		tGamePlayed.text = localize.Get( TextType._31_Games_Played ) + ": " + GameStat.GetGamePlayedTotal( 0 );
		tHighestNormal.text = "" + GameStat.GetHigestScoreMode( GameModes.NORMAL );
		tHighestArcade.text = "" + GameStat.GetHigestScoreMode( GameModes.ARCADE );
		tHighestZen.text = "" + GameStat.GetHigestScoreMode( GameModes.ZEN );
		tHighestQT.text = "" + GameStat.GetHigestScoreMode( GameModes.BLITZ );
		tAverageNormal.text = "" + GetAverage( GameModes.NORMAL );
		tAverageArcade.text = "" + GetAverage( GameModes.ARCADE );

		tZen.text = "" + GetAverage( GameModes.ZEN );
		tAverageQT.text = "" + GetAverage( GameModes.BLITZ );
	}

	/// <summary>
	/// Divides the mode's highest score by the number of games played in that mode with integer
	/// division, so 950 over 4 games yields 237. With no games played it returns 0 instead of
	/// dividing by zero.
	/// </summary>
	private string GetAverage( GameModes mode ) 
	{
		int total = GameStat.GetGamePlayedMode( mode, 0 );
		int hiscore = GameStat.GetHigestScoreMode( mode );

		return "" + ( total > 0 ? hiscore / total : 0 ); 
	}
}
