using UnityEngine;

public class SlotBreath : MonoBehaviour
{
	Vector3 StartScale;
	public float Speed;
	public float Amount;
    // Use this for initialization
    void Awake()
    {
		StartScale = transform.localScale;
    }
	
	// Update is called once per frame
	void Update() {
		// Scale oscillates between (1 - Amount) and (1 + Amount) times the start scale.
		transform.localScale = StartScale * (1 + Mathf.Cos(Time.timeSinceLevelLoad * Speed) * Amount);
	}
}
