/*
 * Instantiates prefabs by Resources path and caches each loaded prefab in a static dictionary, so
 * each path is loaded once. The second overload also sets the world position.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObjectSpawner
{
	public static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	public static GameObject Spawn(string str){
		if(!prefabs.ContainsKey(str)){
			prefabs.Add(str, Resources.Load<GameObject>(str));
		}
		return GameObject.Instantiate<GameObject>(prefabs[str]);
	}
	public static GameObject Spawn(string str, Vector3 position){
		GameObject go = Spawn(str);
		go.transform.position = position;
		return go;
	}
}
