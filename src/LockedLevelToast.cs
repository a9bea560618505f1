/*
 * Shows a popup for a locked feature. Show reruns info.Start so the object's active state matches
 * current unlocks. Only when the feature is still locked does it disable all input and fill in the
 * required and current levels; Hide restores input.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedLevelToast : MonoBehaviour
{
	public GameObject Holder;
	public Text text;
	public Text textLevel;
	
	public void Awake(){
		Holder.SetActive(false);
	}

	public void Show(LockedLevelInfo info){

		info.Start();
		if(info.gameObject.activeSelf){
			InputManager.SetEnabledAllInput(false, false);
			int level = LevelUnlocksManager.GetRequiredLevel(info.feature);
			Holder.SetActive(true);
			text.text = "Reach level "+level+" to unlock!";
			textLevel.text = ""+GameStat.Levels;
		}
		SoundManager.Play(SoundManager.Instance.ClipClickUp);
	}

	public void Hide(){
		InputManager.SetEnabledAllInput(true, true);
		Holder.SetActive(false);
		SoundManager.Play(SoundManager.Instance.ClipClickUp);
	}
}
