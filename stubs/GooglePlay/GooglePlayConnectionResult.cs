// Stand-in for the Android Native plugin's Google Play connection result (SDK not available here).
public class GooglePlayConnectionResult
{
    public bool IsSuccess;
}
