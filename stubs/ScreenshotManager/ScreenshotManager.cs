// Stand-in for the screenshot-saving plugin's ScreenshotManager (the phone's photo album not available here).
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>Saves the picture as a PNG under Application.persistentDataPath.</summary>
public class ScreenshotManager
{
    public static string lastPath;

    public static IEnumerator SaveImage(string fileName, string albumName, Texture2D texture)
    {
        string path = Path.Combine(Application.persistentDataPath, fileName + ".png");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(path, texture.EncodeToPNG());
        lastPath = path;
        yield break;
    }
}
