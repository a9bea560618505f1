using UnityEngine;

public class SlotFlash : MonoBehaviour
{
	float currentTime;
	public float Interval;
	public GameObject Target;
    // Use this for initialization
    void Awake()
    {
    }
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime;

		if (currentTime >= Interval) {
			// Subtracting keeps leftover time so the blink period does not drift with frame rate.
			currentTime -= Interval;
			Target.SetActive(!Target.activeSelf);
		}

	}
}
