/*
 * Tints the share button full colour or grey and shows one of two child images, depending on
 * Unlocked. Setting Unlocked repaints the button at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareButton : MonoBehaviour {

	public static ShareButton Instance;
	
	GameObject goImageVisible;
	GameObject goImage;

	public bool Unlocked 
	{ 
		get { return _Unlocked; } 
		set { _Unlocked = value; UpdateRenderer();} 
	}
	private bool _Unlocked = true;
	
	void Awake () {
		Instance = this;
		// The children are looked up in Awake because UpdateRenderer, first called from Start,
		// needs them.
		goImageVisible = transform.FindChild ("ShareImageVisible").gameObject;
		goImage = transform.FindChild ("ShareImage").gameObject;
	}

	void Start () {
		UpdateRenderer ();
	}

	public void MyOnMouseDown()
	{
		if( GameLogic.InAnimation() ) 
		{
			return;
		}
		
		Debug.Log( "Shared Call" );
		
		UpdateRenderer ();
	}

	public void UpdateRenderer()
	{
		Color c1 = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		Color c2 = new Color (0.4f, 0.4f, 0.4f, 1.0f);
		GetComponent<Renderer>().material.color = Unlocked ? c1 : c2;

		goImageVisible.SetActive (Unlocked);
		goImage.SetActive (!Unlocked);
	

	}
}
