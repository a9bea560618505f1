/*
 * Scales a sprite width by a factor looked up from its texture path, and returns the width
 * unchanged for any name that is not listed.
 */
using UnityEngine;

public class TextureOverlap
{
	public static float FindOverlap(string name , float width)
	{
		// The default of 1 covers unlisted names: width 100 returns 100 for an unknown name and
		// 133.9759 for Default/com05.
		float value = 1.0f;

		// Names are matched exactly and case-sensitively, in order, and the first match wins.
		if(name.Equals("Default/com_4"))
		{
			value = 1.0409639f;
		}
		else
		if(name.Equals("Default/com05"))
		{
			value = 1.339759f;
		}
		else
		if(name.Equals("Default/ind04"))
		{
			value = 1.1084337f;
		}
		else
		if(name.Equals("Default/ind05"))
		{
			value = 1.1923077f;
		}
		else
		if(name.Equals("Default/res04"))
		{
			value = 1.0481927f;
		}
		else
		if(name.Equals("Default/res05"))
		{
			value = 1.2530121f;
		}
		else
		if(name.Equals("Winter/ind04"))
		{
			value = 1.1349398f;
		}
		else
		if(name.Equals("Winter/com04"))
		{
			value = 1.1469879f;
		}
		else
		if(name.Equals("Space/com04"))
		{
			value = 1.0507812f;
		}
		else
		if(name.Equals("Space/com05"))
		{
			value = 1.2109375f;
		}
		else
		if(name.Equals("Space/ind04"))
		{
			value = 1.0585938f;
		}
		else
		if(name.Equals("Space/ind05"))
		{
			value = 1.2617188f;
		}
		else
		if(name.Equals("Space/res02"))
		{
			value = 1.0039062f;
		}
		else
		if(name.Equals("Space/res05"))
		{
			value = 1.203125f;
		}
		else
		if(name.Equals("Landmark/Skynet"))
		{
			value = 1.4337349f;
		}

		return width * value;
	}
}
