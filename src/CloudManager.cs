/*
 * Keeps a fixed set of drifting cloud prefabs under this object. Awake spawns fourteen at random
 * spots, and Update slides each one sideways and recycles any that passes x = ±10 in its direction
 * of travel.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudManager : MonoBehaviour
{
	public GameObject[] prefabs;

	public class CloudNode
	{
		public GameObject go;
		public float direction;
		public float speed;
	}
	public List<CloudNode> nodes = new List<CloudNode>();

	void Awake()
	{
		for(int i=0; i<14; i++){
			Spawn(Random.Range(-10f, 10f), Random.Range(-5f, 5f));
		}
	}

	void Spawn(float x, float y){
		CloudNode node = new CloudNode();
		node.go = Instantiate(prefabs[Random.Range(0,prefabs.Length)], new Vector3(x,y,-1), Quaternion.identity) as GameObject;
		node.direction = Random.Range(0.0f, 1.0f) < 0.5f ? -1: 1;
		node.speed = Random.Range(0.6f, 1.4f);
		node.go.transform.SetParent(transform);
		nodes.Add(node);
	}

	void Update()
	{
		for(int i=0; i<nodes.Count; i++){
			CloudNode node = nodes[i];
			// Drift is direction × speed × 0.3 units per second, so 0.18 to 0.42 units per second.
			Vector3 pos = node.go.transform.position + new Vector3(node.direction*node.speed*0.3f, 0,0)*Time.deltaTime;
			bool respawn = false;
			if(node.direction > 0 && pos.x > 10){
				respawn = true;
			}
			if(node.direction < 0 && pos.x < -10){
				respawn = true;
			}
			node.go.transform.position = pos;
			if(respawn){
				// The replacement appears at the mirrored x, so a cloud leaving at 10.02 returns
				// at -10.02 with a fresh height, prefab, direction and speed. The break limits
				// recycling to one cloud per frame.
				Spawn(-node.go.transform.position.x, Random.Range(-5f, 5f));
				Destroy(node.go);
				nodes.RemoveAt(i);
				i--;
				break;
			}
		}
	}
}
