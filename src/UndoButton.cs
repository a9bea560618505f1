/*
 * Sets a static undo request flag when the button is pressed and the press is allowed. The button
 * is interactable only when it is unlocked and at least one previous game state is stored.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class UndoButton : MonoBehaviour {

	public static UndoButton Instance;
	
	bool _Unlocked = false;
	public static bool RequestUndo = false;

	public bool Unlocked 
	{ 
		get { return _Unlocked; } 
		set { _Unlocked = value; UpdateRenderer(); } 
	}
	
	void Awake () {
		Instance = this;
	}

	void Start () {
		
		// Outside the tutorial the button starts unlocked; inside it, Unlocked stays false until
		// it is set.
		if(!MatchCitySettings.IsTutorial)
		{
			Unlocked = true;
		}
		
		UpdateRenderer ();
	}

	public void OnButtonPressed()
	{
		if(!InputManager.enableUndo)
			return;
		
		PopUps.HideWarnings ();
		
		if( GameLogic.InAnimation() ) 
		{
			return;
		}
		
		// Tutorial progress is advanced only for a press that requests the undo.
		if(TutorialWalkthrough.Instance.RequiredUndo)
		{
			TutorialWalkthrough.Instance.Progress();
		}

		RequestUndo = true;

		// The button is repainted after the request so its interactable state follows the stored
		// state history.
		UpdateRenderer ();
	}

	public void UpdateRenderer()
	{
		bool interactable = true;
		
		if( !Unlocked )
			interactable = false;

		
		if(GameStateManager.previousStates.Count == 0)
			interactable = false;
		
		GetComponent<Button>().interactable = interactable;

	}


}
