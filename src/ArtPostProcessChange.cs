/*
 * Each frame, copies inspector values into effects on a shared post-processing profile: bloom
 * intensity, depth-of-field focus, aperture and focal length, and a RadialBlur effect's radius and
 * centre. A group is written only while its toggle is on, so turning a toggle off leaves the
 * profile's last written values in place.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;



public class ArtPostProcessChange : MonoBehaviour
{
    /// <summary>
    /// The profile must contain each effect whose toggle is on, since GetSetting is dereferenced
    /// without a check.
    /// </summary>
    public PostProcessProfile postProcessVolume;

    [Space(10)]
    public bool mBloom = false;
    //场景整体亮度
    public float BloomIntensity;

    [Space(10)]
    public bool mDepthOfField = false;
    public float FocusDistance;
    [Range(0.1f, 32f)]
    public float Aperture;
    [Range(1,300)]
    public int FocalLength;


    [Space(10)]
    public bool mRadialBlur = false;
    [Range(-1.0f, 1.0f)]
    public float BlurRadius = 0f;
    [Range(0.0f, 1.0f)]
    public float RadialCenterX;
    [Range(0.0f, 1.0f)]
    public float RadialCenterY;

    void Start()
    {
       

    }

    // Update is called once per frame
    void Update()
    {
        if (mBloom)
        {
            // Writing to a profile asset changes every volume that uses the same profile.
            postProcessVolume.GetSetting<Bloom>().intensity.value = BloomIntensity;
        }

        if (mDepthOfField)
        {
            postProcessVolume.GetSetting<DepthOfField>().focusDistance.value = FocusDistance;
            postProcessVolume.GetSetting<DepthOfField>().aperture.value = Aperture;
            postProcessVolume.GetSetting<DepthOfField>().focalLength.value = FocalLength;
        }

        if (mRadialBlur)
        {
            postProcessVolume.GetSetting<RadialBlur>().BlurRadius.value = BlurRadius;
            postProcessVolume.GetSetting<RadialBlur>().RadialCenterX.value = RadialCenterX;
            postProcessVolume.GetSetting<RadialBlur>().RadialCenterY.value = RadialCenterY;
        }
    }

}
