// Stand-in for UnityEngine.Rendering.PostProcessing.ColorParameter.
using System;

namespace UnityEngine.Rendering.PostProcessing
{
    /// <summary>
    /// Has no Interp override here, unlike Post Processing v2's ColorParameter, which overrides it
    /// to blend colors between volumes.
    /// </summary>
    [Serializable] public sealed class ColorParameter : ParameterOverride<Color> { }
}
