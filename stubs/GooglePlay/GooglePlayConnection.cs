// Stand-in for the Android Native plugin's GooglePlayConnection (Google Play Games not available here).
using System;

/// <summary>Connects at once, always successfully.</summary>
public class GooglePlayConnection
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public bool IsConnected { get; private set; }

    public void Connect()
    {
        IsConnected = true;
        if (ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
    }
}
