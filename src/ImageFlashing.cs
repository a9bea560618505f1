/*
 * Tints a UI Image every frame: it pulses between its original colour and a darker one while
 * ShouldFlash is set, holds a dimmed colour while ShouldDim is set (dimming wins over flashing),
 * and otherwise restores the original colour, keeping the original alpha in every case.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageFlashing : MonoBehaviour {

	[Range(0,1)]
	public float FlashAmount = 0.6f;

	public float FlashSpeed = 4;
	public bool ShouldFlash = true;

	[Range(0,1)]
	public float DimAmount;

	public bool ShouldDim;

	private Image image;
	/// <summary>
	/// Captured once in Start, so colour changes made to the Image by other code afterwards are
	/// overwritten.
	/// </summary>
	private Color originalColor;

    void Start () {
		image = GetComponent<Image> ();
		if (image != null) {
			originalColor = image.color;		
		}
	}
	
	void Update () {
		if (image != null) {
			if (ShouldFlash && !ShouldDim) {
				Color display = FlashAmount * originalColor;
				display.a = originalColor.a;
				// PingPong over t = time × FlashSpeed runs 0 to 1 and back every 2 units of t, so
				// a FlashSpeed of 4 completes one pulse every 0.5 seconds.
				image.color =	Color.Lerp(originalColor, display, Mathf.PingPong(Time.timeSinceLevelLoad * FlashSpeed, 1));
			} else if (ShouldDim){
				Color display = originalColor * DimAmount;
				display.a = originalColor.a;
				image.color =	display;
			} else {
				image.color = originalColor;
			}
		}
	}
}
