/*
 * Stops Everyplay recording one second after it starts updating, then destroys only this
 * component.
 */
using UnityEngine;

public class StopRecordingDelay : MonoBehaviour 
{
	private float life = 1;

	void Update()
	{
		this.life -= Time.deltaTime;

		if(this.life <= 0)
		{
			EveryplayHelper.StopRecording();

			Destroy(this);
		}
	}
}
