/*
 * Copies the target's local x each frame, keeps its own starting y and z, and shrinks as the
 * target rises.
 */
using UnityEngine;

public class UFOCopyX : MonoBehaviour
{
    Vector3 localPosition;

    public GameObject target;

    void Start()
    {
        localPosition = transform.localPosition;
    }

	void Update()
	{
	    localPosition.x = target.transform.localPosition.x;
	    transform.localPosition = localPosition;

	    // At a target y of 2, the scale is 1 - 0.3 = 0.7.
	    float d = target.transform.localPosition.y * 0.15f;
        transform.localScale = Vector3.one * (1f - d);
	}
}
