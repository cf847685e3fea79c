using System;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// The radial blur effect's settings in a post-processing profile; ArtPostProcessChange drives them.
/// </summary>
[Serializable]
public sealed class RadialBlur : PostProcessEffectSettings
{
    [Range(-1.0f, 1.0f)]
    public FloatParameter BlurRadius = new FloatParameter();
    [Range(0.0f, 1.0f)]
    public FloatParameter RadialCenterX = new FloatParameter();
    [Range(0.0f, 1.0f)]
    public FloatParameter RadialCenterY = new FloatParameter();
}
