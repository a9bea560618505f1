/*
 * Hides its object at Start when the given feature is already unlocked.
 */
using UnityEngine;

public class LockedLevelInfo : MonoBehaviour {

	public UNLOCK_FEATURES feature;

	public void Start(){
		if(LevelUnlocksManager.IsUnlocked(feature)){
			gameObject.SetActive(false);
		}
	}

}
