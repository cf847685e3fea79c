// Stand-in for DOTween's StringOptions.
namespace DG.Tweening.Plugins.Options
{
    public struct StringOptions { public bool richTextEnabled; public ScrambleMode scrambleMode; }
}
