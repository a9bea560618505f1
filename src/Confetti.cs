/*
 * Animates an object into place. ForceAwake records its current position and scale as the target,
 * and StartAnimation replays a move from two units toward the world origin while growing from 0.2×
 * to 1.2× the recorded scale.
 */
using UnityEngine;

public class Confetti : MonoBehaviour
{
	Vector3 startPosition;
	Vector3 endPosition;
	float alpha = 0;
	Vector3 startScale;
	Vector3 endScale;

	public void StartAnimation(){
		alpha = 0;
		Update();
	}

	public void ForceAwake(){
		endPosition = transform.position;
		Vector3 delta = Vector3.zero-endPosition;
		delta.z = 0;
		delta.Normalize();
		startPosition = endPosition + delta*2.0f;
		
		endScale = transform.localScale * 1.2f;
		startScale = transform.localScale * 0.2f;
	}
	
	void Update ()
	{
		if(alpha < 1){

			// Capping the step at 1/20 s keeps the half-second animation at ten frames or more.
			float updateTime = Mathf.Min(Time.deltaTime, 1.0f/20.0f);
			alpha = Mathf.Min(alpha+updateTime*2f, 1);
			Vector3 cur = Vector3.Lerp(startPosition, endPosition, alpha);
			cur.z = endPosition.z;
			transform.position = cur;
			transform.localScale = Vector3.Lerp(startScale, endScale, alpha);
		}
	}
}
