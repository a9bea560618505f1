/*
 * Shows a rate-the-game panel when asked, either through the static Show or by setting
 * RequestShow, which Update consumes on a later frame. "Yes" opens an external page and closes the
 * panel; "No", "Exit" and Escape only close it, with Escape acting after a two-frame delay.
 */
using UnityEngine;
using System.Collections;

public class PanelRateGame : MonoBehaviour
{
    public GameObject Root;

    private bool isVisible;

    public static bool RequestShow = false;

    static PanelRateGame Instance = null;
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


    private IEnumerator DelayReturn()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        OnButtonPressed("Exit");
    }

    void Update()
    {
        if (IsVisible() && isVisible && Input.GetKeyDown(KeyCode.Escape))
        {
            // Cleared before the coroutine starts, so holding or repeating Escape starts only one
            // delayed close.
            isVisible = false;
            StartCoroutine(DelayReturn());
        }
        if (RequestShow)
        {
            Show();
            RequestShow = false;
        }
    }

    public void OnButtonPressed(string str)
    {
        if (str.Equals("Show"))
        {
            isVisible = true;
            Root.SetActive(true);
        }
        if (str.Equals("Exit"))
        {
            isVisible = false;
            Root.SetActive(false);
        }

        if (str.Equals("No"))
        {
            isVisible = false;
            Root.SetActive(false);
        }
        if (str.Equals("Yes"))
        {
            // The panel closes right after the page opens, so it is already gone when the player
            // returns to the app.
            Application.OpenURL("http://m.onelink.me/8d474ecd");

            isVisible = false;
            Root.SetActive(false);
        }
    }
}
