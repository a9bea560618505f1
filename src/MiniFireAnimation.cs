using UnityEngine;

public class MiniFireAnimation : MonoBehaviour {
	
	public static GameObject prefab = null;
	
	public static MiniFireAnimation Spawn()
	{
		// Loaded on the first spawn and kept in the static field afterwards.
		if(prefab == null)
		{
			prefab = Resources.Load<GameObject>( "Prefabs/MiniFireAnimation");
		}
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		return (go.GetComponent<MiniFireAnimation>());
	}
	
}
