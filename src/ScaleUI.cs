/*
 * Pulses the object's scale around the scale captured in Awake, using a cosine of level time.
 */
using UnityEngine;

public class ScaleUI  : MonoBehaviour
{
	[HideInInspector]
	public Vector3 startScale;
	
	public bool Same;
	public float scaleRate = 3f;
	public float scaleAmount = 0.2f;

	void Awake()
	{
		startScale = this.transform.localScale;
	}

	void Update()
	{
		var scale = startScale;
		scale.x += Mathf.Cos(Time.timeSinceLevelLoad * scaleRate) * scaleAmount;

		// When Same is false, y moves opposite to x; when true, both move together. An amount of
		// 0.2 swings each axis by up to 0.2.
		if(Same == false)
			scale.y -= Mathf.Cos(Time.timeSinceLevelLoad * scaleRate) * scaleAmount;
		else
			scale.y += Mathf.Cos(Time.timeSinceLevelLoad * scaleRate) * scaleAmount;

		this.transform.localScale = scale;
	}
}
