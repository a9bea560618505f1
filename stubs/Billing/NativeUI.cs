// Stand-in for the Android Native plugin's NativeUI (native dialogs not available here).
public static class NativeUI
{
    public static void Alert(string title, string message)
    {
        System.Console.WriteLine("Alert: " + title + ": " + message);
    }
}
