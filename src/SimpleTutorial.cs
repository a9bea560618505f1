/*
 * Runs a two-step crane tutorial. StartTutorial, or pressing V, zeroes the crane slot's count and
 * shows step1. Once MorePowerupUI reports visible, step1 gives way to step2 and 300 coins are
 * added. When the crane count becomes positive, step2 hides and InTutorial clears.
 */
using UnityEngine;
using UnityEngine.UI;
using SPC;
using DG.Tweening;

public class SimpleTutorial : MonoBehaviour
{
	public static bool InTutorial = false;
	
	public GameObject step1;
	public GameObject step2;

	static SimpleTutorial Instance;
	
	public static void StartTutorial()
	{
		// disable crane
		PowerUpSlot.GetSlot( POWER_UP_TYPE.POWER_UP_CRANE ).RemainingPowerUps = 0;
		InTutorial = true;

		Instance.step1.SetActive( true ) ;
	}

	static void EndTutorial()
	{
		InTutorial = false;
	}

	public static bool IsVisible()
	{
		return InTutorial;
	}

	void Awake()
	{
		Instance = this;
	}

	
	void Update()
	{
		if( Input.GetKeyDown( KeyCode.V ) )
		{
			StartTutorial();
		}

		if( InTutorial )
		{
			if( step1.activeSelf && MorePowerupUI.Instance.IsVisible() )
			{
				step1.SetActive( false ) ;
				step2.SetActive( true ) ;

				GameStat.AddMoney( 300, false ) ;

				SoundManager.Play( SoundManager.Instance.ClipCombine );

			}

			if( step2.activeSelf && PowerUpSlot.GetSlot( POWER_UP_TYPE.POWER_UP_CRANE ).RemainingPowerUps > 0 )
			{
				step2.SetActive( false ) ;
				EndTutorial();
			}
		}
	}
}
