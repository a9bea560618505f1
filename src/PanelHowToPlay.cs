/*
 * Pages through a how-to-play tutorial. CurrentIndex picks the page, and UpdateRenderer makes only
 * that page's marker, text and image interactable, enabling Next on every page but the last and
 * Exit only on the last. Pages change through the Next button or through ChangeIndex after a swipe
 * of Content. Escape closes the panel after two frames and reopens the options panel.
 */
using UnityEngine;
using System.Collections;

public class PanelHowToPlay : MonoBehaviour
{

    /// <summary>
    /// Kept within 0 to markers.Length − 1; the texts and images arrays must be at least as long as
    /// markers.
    /// </summary>
    private int CurrentIndex = 0;
    public UnityEngine.UI.Button[] markers;
    public UnityEngine.UI.Button[] texts;
    public UnityEngine.UI.Button[] images;
    public RectTransform Content;


    public GameObject Root;

    public UnityEngine.UI.Button NextButton;
    public CanvasGroup NextButtonCG;
    public UnityEngine.UI.Button NextButtonText;
    public UnityEngine.UI.Button ExitButton;
    public CanvasGroup ExitButtonCG;
    public UnityEngine.UI.Button ExitButtonText;

    static PanelHowToPlay Instance;

    private bool isVisible;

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

    void Awake()
    {
        Instance = this;

        isVisible = false;
        CurrentIndex = 0;
        // Hides the panel at scene start with page 0 already drawn.
        UpdateRenderer();
        Root.SetActive(false);
    }

    public void OnButtonPressed(string str)
    {
        if (str.Equals("Show"))
        {
            isVisible = true;
            CurrentIndex = 0;
            UpdateRenderer();
            Root.SetActive(true);
        }
        if (str.Equals("Exit"))
        {
            isVisible = false;
            CurrentIndex = 0;
            UpdateRenderer();
            Root.SetActive(false);
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (str.Equals("Next"))
        {
            // Clamped, so pressing Next on the last page stays there. The page is redrawn in
            // Update, not here.
            CurrentIndex = Mathf.Clamp(CurrentIndex + 1, 0, markers.Length - 1);
            SoundManager.Play(SoundManager.Instance.ClipPaperFlip);
        }
    }

    public void ChangeIndex()
    {
        // A content x position above 0.05 counts as a swipe back; anything else, including 0,
        // moves forward. Clamping keeps both ends in range.
        float pos = Content.position.x;
        if (pos > 0.05f)
        {
            CurrentIndex--;
        }
        else
        {
            CurrentIndex++;
        }

        CurrentIndex = Mathf.Clamp(CurrentIndex, 0, markers.Length - 1);
        SoundManager.Play(SoundManager.Instance.ClipPaperFlip);
    }

    private IEnumerator DelayReturn()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        OnButtonPressed("Exit");
        // Escape returns to the options panel, which is where HowToPlay is opened from.
        PanelOptions.Instance.OnButtonPressed("Open");
    }

    void Update()
    {
        if (Root.activeSelf)
        {
            if (isVisible && Input.GetKeyDown(KeyCode.Escape))
            {
                isVisible = false;
                StartCoroutine(DelayReturn());
            }
            // Redraws every frame while open, so changes to CurrentIndex from buttons or swipes
            // show at once.
            UpdateRenderer();
        }
    }

    private void UpdateRenderer()
    {
        for (int i = 0; i < markers.Length; i++)
        {
            markers[i].interactable = (i == CurrentIndex);
            texts[i].interactable = (i == CurrentIndex);
            images[i].interactable = (i == CurrentIndex);
        }

        // With 4 pages, Next and its text are active on pages 0–2 and Exit only on page 3. The
        // canvas groups also stop the inactive button from catching touches.
        NextButton.interactable = (CurrentIndex != markers.Length - 1);
        NextButtonCG.blocksRaycasts = (CurrentIndex != markers.Length - 1);
        NextButtonText.interactable = (CurrentIndex != markers.Length - 1);

        ExitButton.interactable = (CurrentIndex == markers.Length - 1);
        ExitButtonCG.blocksRaycasts = (CurrentIndex == markers.Length - 1);
        ExitButtonText.interactable = (CurrentIndex == markers.Length - 1);
    }
}
