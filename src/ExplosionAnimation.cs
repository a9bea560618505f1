using UnityEngine;

public class ExplosionAnimation : MonoBehaviour {
	
	public static GameObject prefab = null;

	public static ExplosionAnimation Spawn()
	{
		// Loaded from Resources on the first spawn and reused for every later one.
		if(prefab == null)
		{
			prefab = Resources.Load<GameObject>( "Prefabs/ExplosionAnimation");
		}
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		return (go.GetComponent<ExplosionAnimation>());
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

}
