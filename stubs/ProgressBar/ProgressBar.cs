// Stand-in for the namespace of a ProgressBar UI package (src names it only in a using).
namespace ProgressBar
{
    internal class Placeholder { }
}
