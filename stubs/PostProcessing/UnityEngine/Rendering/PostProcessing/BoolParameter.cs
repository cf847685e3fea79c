// Stand-in for UnityEngine.Rendering.PostProcessing.BoolParameter.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    [Serializable] public sealed class BoolParameter : ParameterOverride<bool> { }
}
