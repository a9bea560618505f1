// Stand-in for the namespace of Google Mobile Ads (AdMob) SDK (src names it only in a using).
namespace GoogleMobileAds
{
    internal class Placeholder { }
}
