// Stand-in for DG.Tweening.AutoPlay.
namespace DG.Tweening
{
    public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }
}
