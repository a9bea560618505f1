/*
 * Shows and hides the about panel on the "Open" and "Exit" button strings, playing a click each
 * time, and closes it when Escape is pressed while it is open.
 */
using UnityEngine;

public class PanelAbout : MonoBehaviour
{
    public GameObject Panel;

    public void OnButtonPressed(string type)
    {
        if (type.Equals("Open"))
        {
            Panel.SetActive(true);
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
        if (type.Equals("Exit"))
        {
            Panel.SetActive(false);
            SoundManager.Play(SoundManager.Instance.ClipButtonClick);
        }
    }

    public void Update()
    {
        if (Panel.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnButtonPressed("Exit");
        }
    }
}
