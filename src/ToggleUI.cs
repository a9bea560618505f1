/*
 * A two-state switch: setting IsOn stores the state and swaps which of ButtonOn and ButtonOff is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleUI : MonoBehaviour
{
	/// <summary>
	/// Until IsOn is first set, both objects keep their scene state.
	/// </summary>
	private bool isOn;
	public GameObject ButtonOn, ButtonOff;

	[HideInInspector]
	public bool IsOn
	{
		get
		{
			return this.isOn;
		}
		set
		{
			this.isOn = value;

			UpdateRenderer();
		}
	}

	void UpdateRenderer()
	{
		this.ButtonOn.SetActive(this.isOn);
		this.ButtonOff.SetActive(!this.isOn);
	}
}
