// Stand-in for a localisation SDK's Language (its tables are not here; the key is the text).
public static class Language
{
    public static string Get(string key)
    {
        return key;
    }
}
