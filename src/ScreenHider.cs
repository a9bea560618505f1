/*
 * Slides two cover panels outward to reveal the screen once Show is called. Update moves them
 * apart at 6 units per second until the offset reaches 10, which takes about 1.67 seconds. The
 * panels then stay at x = ±15 and the animation stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenHider : MonoBehaviour {

    public RectTransform left;
    public RectTransform right;

    static ScreenHider Instance;

    private bool showingAnimation;
    float offset;

    public void Awake () {
        Instance = this;
        left.gameObject.SetActive(true);
        right.gameObject.SetActive(true);
        showingAnimation = false;
        offset = 0;
    }

    public void Update () {
        if (showingAnimation) {
            offset += Time.deltaTime * 6f;
            offset = Mathf.Min(offset, 10f);

            left.transform.localPosition = new Vector3(-5 - offset, 0, 0);
            right.transform.localPosition = new Vector3(5 + offset, 0, 0);

            showingAnimation = offset < 10f;

        }
    }

    /// <summary>
    /// Does nothing if no ScreenHider has run Awake. Calling it again after the animation ends
    /// leaves the panels where they are, because the offset stays at 10.
    /// </summary>
    public static void Show () {
        if (Instance != null) {
            Instance.showingAnimation = true;
        }
    }
}
