// Stand-in for the namespace of the SPC plugin (src names it only in a using).
namespace SPC
{
    internal class Placeholder { }
}
