/*
 * Keeps a static cache of textures loaded from Resources/Textures, keyed by their path below that
 * folder. LoadTextures fills it once, and SetTexture applies a cached texture to a renderer after
 * stretching the renderer vertically by the height that TextureOverlap reports for the key.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextureManager {

	public static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	public static bool AlreadyLoaded = false;
	public static bool ShowNum = false;

	public static void LoadTextures ()
	{
		// Dictionary.Add throws on a key that already exists, so this flag keeps the additions
		// from running a second time.
		if (AlreadyLoaded) {
			return;
		}
		AddTexture ("Arcade/Mountain");
		AddTexture ("Arcade/Crime");
		AddTexture ("Arcade/UFO");

        AddTexture("Landmark/Hospital");
        AddTexture("Landmark/Mall");
        AddTexture("Landmark/School");
        AddTexture("Landmark/Skynet");

		AddTexture ("UI/2048");

		AlreadyLoaded = true;

	}

	public static string GetBuildingRoot() {
		return ShowNum || PanelOptions.IsNumbersEnable ? "Buildings/" : "Buildings/";
	}

	/// <summary>
	/// A path with no matching resource is logged and left out of the cache, so SetTexture later
	/// treats that key as missing.
	/// </summary>
	public static void AddTexture(string file) {
		Texture2D tex = Resources.Load<Texture2D> ("Textures/" + file);
		if (tex != null) {
			textures.Add (file, tex);
		} else {
			Debug.Log ("Fail To Find: " + file);
		}
	}

	public static void SetTexture(Renderer renderer, string key) {
		Vector3 sca = Vector3.one;
		// Only y is scaled; x and z stay at 1.
		sca.y = TextureOverlap.FindOverlap (key, 1);
		renderer.transform.localScale = sca;
		
		Vector3 loc = renderer.transform.localPosition;
		// Raising the renderer by half the extra height keeps the bottom edge of a mesh one unit
		// tall and centred on its pivot in place; for example, a scale of 1.4 lifts it by 0.2.
		loc.y = (sca.y - 1) * 0.5f;
		renderer.transform.localPosition = loc;

		if (textures.ContainsKey (key)) {
			renderer.material.mainTexture = textures [key];

		} else {
			// When the key is not cached, the scale and height change are undone and the material
			// keeps whatever texture it already had.
			renderer.transform.localScale =  Vector3.one;

			loc = renderer.transform.localPosition;
			loc.y = 0;
			renderer.transform.localPosition = loc;
		}
	}
}
