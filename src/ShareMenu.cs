/*
 * A popup with video, share and feedback actions, registered as a static Instance and hidden in
 * Awake. Show activates Root, disables other input and refreshes the video button, and Hide
 * re-enables input. Share hides the menu before handing off and registers OnShareCompleted, which
 * reports the platform to analytics.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShareMenu : MonoBehaviour
{
    [HideInInspector]
    public static ShareMenu Instance;

    public Button ButtonVideo, ButtonShare;
    public GameObject Root;

    void Awake()
    {
        Instance = this;

        Hide();
    }
		
	public bool IsVisible()
	{
		return (Root.activeSelf);
	}

	public void OnButtonPressed(string type)
	{
		if(type.Equals("Video"))
		{
			SoundManager.Play(SoundManager.Instance.ClipButtonClick);
			EveryplayHelper.ShowHud();
		}

		if(type.Equals("Share"))
		{
			SoundManager.Play(SoundManager.Instance.ClipButtonClick);
            Hide();
			ShareManager.SetOnShareComplete(OnShareCompleted);
			ShareManager.OnButtonPressed_Share();
		}

		if(type.Equals("Feedback"))
		{
			SoundManager.Play(SoundManager.Instance.ClipButtonClick);
			ShareManager.SendFeedback();
		}

		// Runs after every action, so the video button keeps following Everyplay support.
		UpdateRenderer();
	}

	public void OnShareCompleted(DiffusionPlatform platform)
	{
		MixPanelHelper.TrackSharedCompleted(platform.ToString());
	}

	void UpdateRenderer()
	{
		// The video button is usable only when Everyplay reports support.
		ButtonVideo.interactable = EveryplayHelper.IsSupported();
	}

	public void OnButtonPressed_Show()
    {
        Show();
    }

    public void OnButtonPressed_Exit()
    {
        Hide();
    }
		
	public void Show()
    {
        Root.gameObject.SetActive(true);

		InputManager.SetEnabledAllInput(false, false);

		UpdateRenderer();
	}

	public void Hide()
    {
        Root.gameObject.SetActive(false);

		InputManager.SetEnabledAllInput(true, true);
	}
}
