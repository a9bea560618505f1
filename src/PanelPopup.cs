/*
 * Keeps a static registry of live popups, filled in Awake and emptied in OnDestroy, so static
 * calls can open popups by type or check whether any panel is showing. Each instance shows or
 * hides its own panel from string commands and plays a click.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelPopup: MonoBehaviour {

	public POPUP_TYPE type;
	public GameObject Panel;
	private static List <PanelPopup> popups = new List <PanelPopup> ();

	public void OnButtonPressed (string type) {

		// Matching is exact and case-sensitive, so any other command does nothing.
		if (type.Equals ("Open")) {

			Panel.SetActive (true);
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);
		}

		if (type.Equals ("Exit")) {

			Panel.SetActive (false);
			SoundManager.Play (SoundManager.Instance.ClipButtonClick);
		}
	}

	public void Update () {

		// Escape closes only this instance's own open panel, so one press plays one click.
		if (Panel.activeSelf && Input.GetKeyDown (KeyCode.Escape)) {
			
			OnButtonPressed ("Exit");
		}
	}

	public static void Show (POPUP_TYPE type) {
		
		// Every registered popup with a matching type opens, not just the first; an exception from
		// one entry is swallowed so the loop continues.
		for (int i = 0; i < popups.Count; i++) {
			
			try {
				
				if (popups [i].type == type) {
					
					popups [i].OnButtonPressed ("Open");
				}
			} catch (System.Exception) {
				
			}
		}
	}

	public static bool IsVisible () {
			
		for (int i = 0; i < popups.Count; i++) {
				
			try {
					
				if (popups [i].Panel.activeSelf) {
						
					return true;
				}
					
			} catch (System.Exception) {
					
			}
		}
			
		return false;
	}

	public void Awake () {

		popups.Add (this);
	}

	public void OnDestroy () {

		if (popups.Contains (this)) {
			
			popups.Remove (this);
		}
	}
}
