// Stand-in for the namespace of DOTween, a tweening library (src names it only in a using).
namespace DG.Tweening
{
    internal class Placeholder { }
}
