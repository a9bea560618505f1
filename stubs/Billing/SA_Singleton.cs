// Stand-in for the Android Native plugin's SA_Singleton<T> (SDK not available here).
/// <summary>One lazily created instance of T per type.</summary>
public class SA_Singleton<T> where T : class, new()
{
    private static T _instance;

    public static T Instance
    {
        get { if (_instance == null) _instance = new T(); return _instance; }
    }

    public static T instance
    {
        get { return Instance; }
    }
}
