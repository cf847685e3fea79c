// Stand-in for DG.Tweening.LogBehaviour.
namespace DG.Tweening
{
    public enum LogBehaviour { ErrorsOnly = 2 }
}
