// Stand-in for the namespace of OneSignal push notification SDK (src names it only in a using).
namespace OneSignalPush
{
    internal class Placeholder { }
}
