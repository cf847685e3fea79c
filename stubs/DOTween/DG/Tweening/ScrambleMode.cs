// Stand-in for DOTween's ScrambleMode.
namespace DG.Tweening
{
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }
}
