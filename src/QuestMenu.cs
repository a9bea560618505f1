/*
 * Shows a quest panel that lists active quests from QuestManager, one per text slot, and blocks
 * other input while open. Awake registers the static Instance and starts hidden. Show refreshes
 * the rows before activating Root and disabling input, and Hide reverses both. Exit plays a fade,
 * flags the tutorial and hides the panel, then plays a fly-out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestMenu : MonoBehaviour
{
	[HideInInspector]
	public static QuestMenu Instance;

	public RectTransform OpenPanel;
	public RectTransform OpenButton;

	public GameObject Root;
	public Text[] DescriptionText, ProgressText, GoldText;

	void Awake()
	{
		Instance = this;

		this.Hide();
	}

	public bool IsVisible()
	{
		return (this.Root.activeSelf);
	}

	public void OnOpenButtonPressed()
	{
		this.Show();
	}

	public void OnCloseButtonPressed()
	{
		this.Hide();
	}

	/// <summary>
	/// The index is not used; any row button just refreshes every row.
	/// </summary>
	public void OnButtonPressed(int index)
	{
		this.UpdateRenderer();
	}

	public void OnButtonPressed_Show()
	{
		TutorialWalkthrough.OpenQuestMenu = true;

		this.Show();
	}

	public void OnButtonPressed_Exit()
	{
		StartCoroutine(PlayExit());
	}

	public IEnumerator PlayExit()
	{
		yield return StartCoroutine(ChangeAnimation.FadeInLerp(OpenPanel, OpenButton));

		TutorialWalkthrough.CloseQuestMenu = true;
		this.Hide();

		yield return StartCoroutine(ChangeAnimation.FlyOutLerp(OpenPanel, OpenButton));
	}

	public void UpdateRenderer()
	{
		// The loop is bounded by DescriptionText, so ProgressText and GoldText need at least as
		// many entries.
		for(var i = 0; i < this.DescriptionText.Length; i++)
		{
			// Slots past the active quest count show a completed placeholder: two quests and three
			// slots leave the third showing 100/100 and 5 gold.
			if(i < QuestManager.Instance.ActiveQuest.Count)
			{
				var quest = QuestManager.Instance.ActiveQuest[i];

				this.DescriptionText[i].text = quest.description;
				this.ProgressText[i].text = quest.progress;
				this.GoldText[i].text = "" + quest.gold;
			}
			else
			{
				this.DescriptionText[i].text = "Goal Completed\n\n";
				this.ProgressText[i].text = "100/100";
				this.GoldText[i].text = "5";
			}
		}
	}

	public void Show()
	{
		this.UpdateRenderer();

		this.Root.gameObject.SetActive(true);

		InputManager.SetEnabledAllInput(false, false);
	}

	public void Hide()
	{
		this.Root.gameObject.SetActive(false);

		InputManager.SetEnabledAllInput(true, true);
	}
}
