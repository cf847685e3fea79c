// Stand-in for UnityEngine.Rendering.PostProcessing.FloatParameter.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Has no Interp override here, unlike Post Processing v2's FloatParameter, which overrides it
    /// to blend linearly between volumes.
    /// </summary>
    [Serializable] public sealed class FloatParameter : ParameterOverride<float> { }
}
