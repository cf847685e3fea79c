/*
 * Asset holding the blue-noise textures that FXAA cycles through for dithering.
 */
using UnityEngine;
 
namespace DDZ.PostProcessCustom
{
    /// <summary> 后处理资源数据（本地存储的资源）
    /// </summary>
    public sealed class PostProcessCustomRes : ScriptableObject
    {
        public Texture2D[] blueNoise64;
    }
}
