/*
 * Handles a menu button string: "NextChallenge" plays a click and advances ChallengeMenu.dayOffset
 * by one, and any other string does nothing.
 */
using UnityEngine;

public class MenuCheats : MonoBehaviour {
   
	// Use this for initialization
	void Awake () {
	
	}
    

    public void OnButtonPressed(string str)
    {
        if (str.Equals("NextChallenge"))
        {
            SoundManager.Play(SoundManager.Instance.ClipClickUp);
            ChallengeMenu.dayOffset++;
        }
    }
}
