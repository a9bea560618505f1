/*
 * Spawns a fire prefab whose animators start at random speeds and offsets. It shows the
 * remaining-turn number sprite every frame, and each RemoveOneFire call hides one fire object,
 * starting from the end of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireAnimation : MonoBehaviour {
	
	public static GameObject prefab = null;

	public List<Animator> fireObjects;
	
	public SpriteRenderer number;

	public int fireCounter = 5;
	public int turnRemaining = 5;
	
	public static FireAnimation Spawn()
	{
		if(prefab == null)
		{
			prefab = Resources.Load<GameObject>( "Prefabs/FireAnimation");
		}
		GameObject go = GameObject.Instantiate(prefab) as GameObject;
		return (go.GetComponent<FireAnimation>());
	}
	void Awake()
	{
		foreach (Animator a in this.fireObjects)
		{
			a.speed = UnityEngine.Random.Range(0.8f, 1.2f);
			a.playbackTime = UnityEngine.Random.Range(0f, 0.5f);
		}
	}
	
	void Update()
	{
        number.sprite = GameManager.GetNumSprite(TILE_TYPE.com, turnRemaining);
	}

    public void RemoveOneFire()
    {
        fireCounter--;
        // With fireCounter 5, successive calls hide indices 4 down to 0; a sixth call drops it to
        // -1 and hides nothing.
        if (fireCounter>=0)
        {
            fireObjects[fireCounter].gameObject.SetActive(false);
        }
    }


    


}
