// Stand-in for the native local-notification plugin's NativeNotificationAgent (phone notifications not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the first listener object across scenes and passes clicks on.</summary>
public static class NativeNotificationAgent
{
    public static event Action<Dictionary<string, string>> OnNotificationClicked;

    public static void RetainGameObject(ref bool instanceFound, GameObject go)
    {
        if (instanceFound)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }
        instanceFound = true;
        UnityEngine.Object.DontDestroyOnLoad(go);
    }

    /// <summary>Raises a click with the notification's data, e.g. {"id","1"}.</summary>
    public static void Click(Dictionary<string, string> data)
    {
        if (OnNotificationClicked != null) OnNotificationClicked(data);
    }
}
