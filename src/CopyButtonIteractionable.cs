/*
 * Each frame, mirrors the target button's interactable state onto this object's Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyButtonIteractionable : MonoBehaviour
{
	private Button button;
	public Button target;

	void Start ()
	{
		button = GetComponent<Button>();
	}
	
	void Update ()
	{
		if(button.interactable != target.interactable){
			button.interactable = target.interactable;
		}
	}
}
