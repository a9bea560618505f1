/*
 * Shows a panel after the free gift that asks to turn on push notifications. "Yes" requests
 * notification permission and closes the panel; "No", "Exit" or Escape only close it, with Escape
 * waiting two frames. The static Show and IsVisible do nothing or return false until an instance
 * has run Awake.
 */
using UnityEngine;
using System.Collections;

public class PanelFreeGiftReminder : MonoBehaviour
{
    public GameObject Root;

    static PanelFreeGiftReminder Instance;

    private bool isVisible;
    void Awake()
    {
        Instance = this;
    }

    public static bool IsVisible()
    {
        if (Instance != null)
        {
            return Instance.Root.activeSelf;
        }
        return false;
    }

    public static void Show()
    {
        if (Instance != null)
        {
            Instance.OnButtonPressed("Show");
        }
    }

    void Update()
    {
        if (IsVisible() && isVisible && Input.GetKeyDown(KeyCode.Escape))
        {
            // Cleared first so repeated Escape presses start only one delayed close.
            isVisible = false;
            StartCoroutine(DelayReturn());
        }
    }

    private IEnumerator DelayReturn()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        OnButtonPressed("Exit");
    }

    public void OnButtonPressed(string str)
    {
        if (str.Equals("Show"))
        {
            isVisible = true;
            Root.SetActive(true);
        }
        if (str.Equals("Yes"))
        {
            PushNotificationHelper.TryRequestPremission();
            isVisible = false;
            Root.SetActive(false);
        }
        if (str.Equals("No") || str.Equals("Exit"))
        {
            isVisible = false;
            Root.SetActive(false);
        }


    }
}
