/*
 * Builds a share message from GameStat.Scores and saves it, with an optional image path, in
 * LastSharedText and LastSharedImage. It then logs the message and reports
 * DiffusionPlatform.Native to the callback set by SetOnShareComplete. The message names the city
 * and the disaster only when share_disaster is set and IsCityCompeteShare is false.
 */
using UnityEngine;
using System;

/// <summary>
/// Shares the city through the phone's share sheet and reports back which target was used.
/// </summary>
public class ShareManager
{
    public static ShareManager Instance = new ShareManager();

    public static bool IsCityCompeteShare = false;
    public static string share_cityname = string.Empty;
    public static string share_disaster = string.Empty;

    public static string LastSharedText;
    public static string LastSharedImage;

    static Action<DiffusionPlatform> onShareComplete;

    public static void SetOnShareComplete(Action<DiffusionPlatform> callback)
    {
        onShareComplete = callback;
    }

    public static void OnButtonPressed_Share()
    {
        // Forces the score-only text on this path, and since this class never sets it back to
        // false, later ShareImage calls use that text too.
        IsCityCompeteShare = true;
        Instance.Share(GetShareText(), null);
    }

    public void ShareImage(string path)
    {
        Share(GetShareText(), path);
    }

    static string GetShareText()
    {
        if (share_disaster != string.Empty && !IsCityCompeteShare)
        {
            return share_cityname + " was destroyed by a " + share_disaster + "! Score: " + GameStat.Scores;
        }
        return "My city scored " + GameStat.Scores + "!";
    }

    void Share(string text, string imagePath)
    {
        LastSharedText = text;
        LastSharedImage = imagePath;
        Debug.Log("Share: " + text + (imagePath != null ? " " + imagePath : string.Empty));
        // The callback runs synchronously, before either share entry point returns.
        if (onShareComplete != null)
        {
            onShareComplete(DiffusionPlatform.Native);
        }
    }

    public static void SendFeedback()
    {
        Application.OpenURL("mailto:?subject=Feedback");
    }
}
