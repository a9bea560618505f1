/*
 * Animates this singleton's own RectTransform and Image between two reference rectangles.
 * FadeInLerp places the rect at start and raises the image alpha from 0 to 1, while FlyOutLerp
 * moves and resizes the rect from start to end and then lowers the alpha to 0. Both read the
 * static Instance set in Awake, so an instance must have awoken before either coroutine is
 * iterated.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ChangeAnimation : MonoBehaviour {
	
	public static ChangeAnimation Instance;

	void Awake()
	{
		Instance = this;
	}
		

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static IEnumerator FadeInLerp(RectTransform start, RectTransform end)
	{
		float lerpInSpeed = 4.0f;
		
		float alpha = 0.0f;

		//Set start
		RectTransform rect = Instance.GetComponent<RectTransform>();
		// With alpha at 0 this gives exactly start's size and position, and the z coordinate stays
		// the rect's own.
		float width = ((end.rect.width - start.rect.width) * alpha) + start.rect.width;
		float height = ((end.rect.height - start.rect.height) * alpha) + start.rect.height;
		Vector3 pos = ((end.position - start.position) * alpha) + start.position;
		pos.z = rect.position.z;
		rect.sizeDelta = new Vector2(width, height);
		rect.position = pos;

		//Lerp in
		Image image = Instance.GetComponent<Image>();
		while(alpha < 1.0f)
		{
			// At speed 4 the fade lasts about a quarter of a second.
			alpha += Time.deltaTime * lerpInSpeed;
			if(alpha > 1.0f)
				alpha = 1.0f;
		
			Color color = image.color;
			color.a = alpha;
			image.color = color;
			
			yield return new WaitForEndOfFrame();
		}
		
	}
	
	public static IEnumerator FlyOutLerp(RectTransform start, RectTransform end)
	{
		float flyOutSpeed = 2.5f;
		float lerpOutSpeed = 3.0f;

		float alpha = 0.0f;
		//Fly out
		RectTransform rect = Instance.GetComponent<RectTransform>();
		while(true)
		{
			float width = ((end.rect.width - start.rect.width) * alpha) + start.rect.width;
			float height = ((end.rect.height - start.rect.height) * alpha) + start.rect.height;
			Vector3 pos = ((end.position - start.position) * alpha) + start.position;
			pos.z = rect.position.z;
			rect.sizeDelta = new Vector2(width, height);
			rect.position = pos;

			// This test comes after the rect is placed, so the last frame lands exactly on end
			// before the fade begins.
			if(alpha >= 1.0f)
				break;

			alpha += Time.deltaTime * flyOutSpeed;
			if(alpha > 1.0f)
				alpha = 1.0f;
			
			yield return new WaitForEndOfFrame();
		}

		//Lerp out
		Image image = Instance.GetComponent<Image>();
		alpha = 1.0f;
		while(alpha > 0.0f)
		{
			// At speed 3 the fade-out lasts about a third of a second.
			alpha -= Time.deltaTime * lerpOutSpeed;
			if(alpha < 0.0f)
				alpha = 0.0f;
			
			Color color = image.color;
			color.a = alpha;
			image.color = color;

			yield return new WaitForEndOfFrame();
		}

		yield return null;
	}
}
