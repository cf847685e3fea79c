// Stand-in for UnityEngine.WaitForEndOfFrame: resumes after the frame's late update.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
