/*
 * Runs a short confetti burst from this object's local origin. Explode clears earlier pieces, then
 * spawns sixty small spinning pieces that fall under gravity and twenty larger ones that fly
 * straight without spin. Update integrates their motion for about four seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ConfetteSpawner : MonoBehaviour
{
	public Sprite[] StraightSprites;
	public Sprite[] CubeSprites;
	public GameObject NodePrefab;

	public class Node
	{
		public GameObject go;
		public Vector2 velocity;
		public Vector2 position;
		public float grav;
		public float rotSpeed;
		public float rot;
	}

	public List<Node> nodes = new List<Node>();

	/// <summary>
	/// Countdown in seconds that Explode restarts. Once it drops below zero, Update stops moving
	/// pieces and they stay frozen in place.
	/// </summary>
	private float timeStillStop = 0;

	void Start ()
	{
	}
	
	void Update ()
	{
		if((timeStillStop -= Time.deltaTime) < 0) return;
		for(int i=0; i<nodes.Count; i++){
			Node n = nodes[i];
			n.velocity += new Vector2(0,n.grav)*Time.deltaTime;
			n.position += n.velocity*Time.deltaTime;
			n.rot += n.rotSpeed*Time.deltaTime;
			// Clamping y at -100 stops a falling piece from sinking further below the origin.
			n.position.y = Mathf.Max(-100,n.position.y);
			n.go.transform.localPosition = n.position;
			n.go.transform.localEulerAngles = new Vector3(0,0,n.rot);
		}
	}

	public float spread = 10;
	public float minS = 4;
	public float maxS = 10;
	public void Explode(){
		timeStillStop = 4;

		KillAll();

		for(int i=0; i<60; i++){
			GameObject go = GameObject.Instantiate(NodePrefab);
			go.transform.SetParent(transform);
			go.transform.localPosition = Vector3.zero;
			int spriteIndex = Random.Range(0, CubeSprites.Length);
			Sprite sprite = CubeSprites[spriteIndex];
			go.GetComponent<Image>().sprite = sprite;
			go.transform.localScale = Vector3.one * 0.45f;
			Node node = new Node();
			node.go = go;
			// Position starts from the local position, which Update moves and applies.
			node.position = go.transform.localPosition;
			node.velocity = new Vector2(Random.Range(-spread, spread), Random.Range(minS, maxS));
			nodes.Add(node);
			// Points each piece along its launch direction: velocity (0, 7) gives atan2 of 90°,
			// and adding 90 makes rot 180.
			node.rot = Mathf.Atan2(node.velocity.y, node.velocity.x)*180/Mathf.PI + 90;
			node.grav = -20;
			node.rotSpeed =  Random.Range(-400, 400);
		}

		for(int i=0; i<20; i++){
			GameObject go = GameObject.Instantiate(NodePrefab);
			go.transform.SetParent(transform);
			go.transform.localPosition = Vector3.zero;
			int spriteIndex = Random.Range(0, StraightSprites.Length);
			Sprite sprite = StraightSprites[spriteIndex];
			go.GetComponent<Image>().sprite = sprite;
			go.transform.localScale = Vector3.one * 1.5f;
			Node node = new Node();
			node.go = go;
			node.position = go.transform.localPosition;
			// Straight pieces launch upward at 0.7 of the cube range, 2.8 to 7 with the default
			// limits, and keep that velocity because grav is 0.
			node.velocity = new Vector2(Random.Range(-spread, spread), Random.Range(minS*0.7f, maxS*0.7f));
			nodes.Add(node);
			node.rot = Mathf.Atan2(node.velocity.y, node.velocity.x)*180/Mathf.PI + 90;
			node.grav = 0;
			node.rotSpeed = 0;
		}
	}

	/// <summary>
	/// Destroys each spawned piece and empties the list, so Update has nothing left to move.
	/// </summary>
	public void KillAll(){
		for(int i=0; i<nodes.Count; i++){
			GameObject.Destroy(nodes[i].go);
		}
		nodes.Clear();
	}
}
