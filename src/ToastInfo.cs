/*
 * Reactivates this toast's object and starts its FadeScript fade-in.
 */
using UnityEngine;

public class ToastInfo : MonoBehaviour
{
	public TOAST_TYPE ToastType;
	public void StartToast()
	{
        gameObject.SetActive(true);
		GetComponent<FadeScript>().StartFadeIn();
	}
}
