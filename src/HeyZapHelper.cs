/*
 * Static ad entry points whose bodies are empty; HasInterstitial and HasVideo return false, so
 * availability checks never report an ad.
 */
using UnityEngine;

public class HeyZapHelper 
{
	public static void Init () 
	{

	}
	
	public static void ShowTestHUD () 
	{

	}
	
	public static void LoadInterstitial () 
	{

	}
	
	public static bool HasInterstitial () 
	{
		return false;
	}
	
	public static void ShowInterstitial () 
	{

	}
	
	public static void LoadVideo () 
	{

	}
	
	public static bool HasVideo () 
	{
		return false;
	}
	
	public static void ShowVideo () 
	{

	}
	
	public static void ShowBanner () 
	{

	}
}
