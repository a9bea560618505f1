// Stand-in for the Tapdaq ads SDK (ad network not available here).
public static class Tapdaq
{
    public static bool showingInterstitial;
}
