using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the target button's interactable state on this button every frame.
/// </summary>
public class CopyButtonIteractionable : MonoBehaviour
{
	private Button s;
	public Button target;

	void Start ()
	{
		s = GetComponent<Button>();
	}
	
	void Update ()
	{
		if(s.interactable != target.interactable){
			s.interactable = target.interactable;
		}
	}
}
