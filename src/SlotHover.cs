using UnityEngine;

public class SlotHover : MonoBehaviour {
	Vector3 StartLocal;
	public float Speed;
	public float Amount;
	public float OffsetY;
    // Use this for initialization
    void Awake() {
		StartLocal = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update () {
		// Bobs around StartLocal shifted up by OffsetY, by plus or minus Amount.
		transform.localPosition = StartLocal + (Vector3.up * (OffsetY + Mathf.Cos(Time.timeSinceLevelLoad * Speed) * Amount));
	}
}
