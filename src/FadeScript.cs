/*
 * Fades a set of CanvasGroups together: its own group plus the children named UI, Toast and Arrow,
 * all driven by one shared alpha. StartFadeIn and StartFadeOut set alpha to 1 and choose a
 * direction through the two flags, and Update then moves alpha by speed times frame time. When
 * fading out reaches 0, the GameObject is deactivated. In toast mode, a full fade-in waits
 * stayDuration and then switches to fading out by itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FadeScript : MonoBehaviour
{
	public float alpha;
	public float stayDuration = 0.5f;
	public bool fadingIn, fadingOut;
    public bool isAToast;
    private float fadeInSpeed = 2;
    private float fadeOutSpeed = 2;
	/// <summary>
	/// Every group gathered in Awake gets the same alpha in SetAlpha; the private list is only ever
	/// added to.
	/// </summary>
	private List<CanvasGroup> canvasGroups = new List<CanvasGroup>();
	private List<Image> images = new List<Image>();
	void Awake()
	{
		alpha = 0;

		// Its own group is added first, then the three named children; a missing child, or a child
		// without a CanvasGroup, is skipped.
		TryAddSelf();
		TryAddCanvasGroup("UI");
		TryAddCanvasGroup("Toast");
		TryAddCanvasGroup("Arrow");

	}
	void TryAddSelf()
	{
		CanvasGroup cg = GetComponent<CanvasGroup>();
		if (cg != null)
		{
			canvasGroups.Add(cg);
		}
	}
	void TryAddCanvasGroup(string _childName)
	{
		Transform child = transform.FindChild(_childName);
		if (child != null)
		{
			CanvasGroup cg = child.GetComponent<CanvasGroup>();
			if (cg != null)
			{
				canvasGroups.Add(cg);
			}
		}
	}
	void TryAddImage(string _childName)
	{
		Transform child = transform.FindChild(_childName);
		if (child != null)
		{
			Image image = child.GetComponent<Image>();
			if (image != null)
			{
				images.Add(image);
			}
		}
	}
	public void StartFadeIn()
	{
		alpha = 1;
		SetAlpha();
		fadingIn = true;
		fadingOut = false;
	}
	public void StartFadeOut()
	{
		alpha = 1;
		SetAlpha();
		fadingIn = false;
		fadingOut = true;
	}
	void Update()
	{
		if (fadingIn)
		{
			alpha += fadeInSpeed * Time.deltaTime;
			alpha = Mathf.Min(1, alpha);
            SetAlpha();
            if (isAToast)
            {
                if (alpha >= 1)
                {
                    // The countdown runs only after alpha reaches 1, and stayDuration is
                    // decremented in place. At 0.5 and 60 fps, about 30 frames pass before the
                    // fade-out starts.
                    if ((stayDuration -= Time.deltaTime) < 0)
                    {
                        StartFadeOut();
                    }
                }
            }
		}

		if (fadingOut)
		{
			alpha -= fadeOutSpeed * Time.deltaTime;
			alpha = Mathf.Max(0, alpha);
            // The Max clamp makes alpha exactly 0, so this equality test holds. Deactivating the
            // object stops its Update calls, and SetAlpha still writes the final 0.
            if (alpha == 0)
            {
                gameObject.SetActive(false);
            }
			SetAlpha();
		}
	}
	void SetImageAlpha(Image image, float a)
	{
		Color c = image.color;
		c.a = a;
		image.color = c;
	}
	void SetAlpha()
	{
		foreach (CanvasGroup cg in canvasGroups)
		{
			cg.alpha = alpha;
		}
		foreach (Image i in images)
		{
			SetImageAlpha(i, alpha);
		}
	}
}
