// Stand-in for UnityEngine.WaitForFixedUpdate: resumes on the next frame's fixed step.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
