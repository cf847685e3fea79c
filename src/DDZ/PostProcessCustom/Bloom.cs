/*
 * Runs a multi-pass bloom. BloomData holds the settings and loads the bloom shader asynchronously.
 * BloomRender uses that shader to extract bright pixels, shrink them through a chain of temporary
 * textures, enlarge them back, and composite the result over the source. Render reads the
 * context's Source and writes its Destination, so the caller must set both first. The caller must
 * also check CheckResSupport, since GetShader returns null until the shader has loaded. Every
 * temporary texture taken during a frame is returned at the end of Render.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
namespace DDZ.PostProcessCustom
{
    /// <summary>
    /// Bloom settings plus one shader resource; the base class counts loaded resources against
    /// m_ResNames.
    /// </summary>
    [Serializable]
    public class BloomData : PostBaseRenderData
    {
        public bool antiFlicker = true;
        public bool highQuality = false;
        public bool needMipMap = false;
        [Range(0, 10f)]
        public float intensity = 0.25f;
        [Range(0f, 1.5f)]
        [SerializeField]
        public float threshold = 0.7f;
        [Range(0.1f, 8f)]
        [SerializeField]
        public float blurSize = 4.5f;
        [Range(0f, 1f)]
        [SerializeField]
        public float softKnee = 0.5f;
 
        private Shader m_bloomShader = null;
 
        public BloomData()
        {
            m_ResNames = new List<string>();
            m_ResNames.Add("PostProcess/Shader/Bloom.shader");
        }
 
        /// <summary>
        /// The loaded object is taken as the bloom shader; any other object leaves it null, so
        /// CheckResSupport returns false.
        /// </summary>
        public override void OnResLoaded(UnityEngine.Object obj, int index)
        {
            base.OnResLoaded(obj, index);
            m_bloomShader = obj as Shader;
        }
 
 
        public override bool CheckResSupport()
        {
            if (m_bloomShader != null && m_bloomShader.isSupported)
            {
                return true;
            }
            return false;
        }
 
        public Shader GetShader()
        {
            return m_bloomShader;
        }
    }
 
    public class BloomRender
    {
        /// <summary>
        /// Upper bound on downsample steps, and the fixed size of both buffer lists.
        /// </summary>
        const int MaxIterations = 6;//总共的循环次数
        private Material _material = null;
        private List<RenderTexture> _blurBuffers1 = new List<RenderTexture>();
        private List<RenderTexture> _blurBuffers2 = new List<RenderTexture>();
 
 
        /// <summary>
        /// Fills both lists with nulls so Render can assign by index, because a List indexer throws
        /// on slots that were never added.
        /// </summary>
        public BloomRender()
        {
            for (int i = 0; i < MaxIterations; i++)
            {
                _blurBuffers1.Add(null);
                _blurBuffers2.Add(null);
            }
        }
        public void Render(PostProcessRenderContext context, BloomData data)
        {
            bool isMobilePlatform = Application.isMobilePlatform;
 
            var source = context.Source;
            int width = source.width;
            int height = source.height;
            // Low quality starts at half resolution, e.g. 1920x1080 becomes 960x540.
            if (!data.highQuality)
            {
                width /= 2;
                height /= 2;
            }
 
            RenderTextureFormat renderTextureFormat = isMobilePlatform ? RenderTextureFormat.Default : RenderTextureFormat.DefaultHDR;
 
            if (_material == null)
            {
                _material = new Material(data.GetShader());
            }
 
            // 步骤1：预处理亮度提取
            // 计算降的采样次数
            float commonPow = Mathf.Log(height, 2) + data.blurSize - 8;
            // The step count grows with image height and blur size. For height 540 and blurSize
            // 4.5, log2(540) ≈ 9.08 gives commonPow ≈ 5.58, logPow 5, five iterations and a sample
            // scale of about 1.08.
            int logPow = (int)commonPow;
            int iterTimes = Mathf.Clamp(logPow, 1, MaxIterations);
            _material.SetFloat("_SampleScale", 0.5f + commonPow - logPow);
            _material.SetFloat("_Threshold", data.threshold);
            // 软阈值屈膝曲线计算
            float knee = data.threshold * data.softKnee + 1e-5f;
            // With threshold 0.7 and softKnee 0.5 the knee is about 0.35, giving a curve of
            // roughly (0.35, 0.70, 0.714); the small addend keeps 0.25 / knee finite when softKnee
            // is 0.
            Vector3 curve = new Vector3(data.threshold - knee, knee * 2, 0.25f / knee);
            _material.SetVector("_Curve", curve);
            // The prefilter offset is used only when anti-flicker is on in low-quality mode.
            bool antiFlickerPrefilter = !data.highQuality && data.antiFlicker;
            _material.SetFloat("_PrefilterOffs", antiFlickerPrefilter ? -0.5f : 0.0f);
            _material.SetFloat("_Intensity", data.intensity);
 
            RenderTexture rt = RenderTexture.GetTemporary(width, height, 0, renderTextureFormat);
 
            // Prefilter pass 0, or pass 1 with antiFlicker, writes the extracted bright image into
            // rt.
            var passIndex = (data.antiFlicker ? 1 : 0);
            Graphics.Blit(source, rt, _material, passIndex);
            var lastRT = rt;
 
            // 步骤3：迭代降采样
            if (data.needMipMap)
            {
                // Each step halves the previous texture: starting from 540 rows, five buffers hold
                // 270, 135, 67, 33 and 16.
                for (var i = 0; i < iterTimes; i++) //降采样的次数：1-6
                {
                    _blurBuffers1[i] = RenderTexture.GetTemporary(lastRT.width / 2, lastRT.height / 2, 0, renderTextureFormat);
 
                    // Only the first downsample uses pass 2 or 3, depending on antiFlicker; later
                    // ones use pass 4.
                    passIndex = i == 0 ? (data.antiFlicker ? 3 : 2) : 4;
                    Graphics.Blit(lastRT, _blurBuffers1[i], _material, passIndex);
                    lastRT = _blurBuffers1[i];
                }
            }
            else
            {
                // Without mipmaps a single half-size buffer is made, and the upsample loop below
                // repeatedly blends back into that same size.
                _blurBuffers1[0] = RenderTexture.GetTemporary(lastRT.width / 2, lastRT.height / 2, 0, renderTextureFormat);
                passIndex = data.antiFlicker ? 3 : 2;
                Graphics.Blit(lastRT, _blurBuffers1[0], _material, passIndex);
                lastRT = _blurBuffers1[0];
            }
 
            // 步骤5：迭代升采样及混合
            for (int i = iterTimes - 2; i >= 0; i--)
            {
                // Walks back up the chain: target i takes the size of downsample buffer i, so with
                // five levels the 16-row image climbs to 33, 67, 135 and 270. With iterTimes 1
                // this loop does nothing.
                var baseTex = _blurBuffers1[data.needMipMap ? i : 0];
                _material.SetTexture("_BloomTex", baseTex);
 
                _blurBuffers2[i] = RenderTexture.GetTemporary(baseTex.width, baseTex.height, 0, renderTextureFormat);
                passIndex = data.highQuality ? 6 : 5;
                Graphics.Blit(lastRT, _blurBuffers2[i], _material, passIndex);
                lastRT = _blurBuffers2[i];
            }
 
            // 步骤6：混合及泛光叠加
            _material.SetTexture("_BloomTex", source);
            // The final pass combines the blurred result with the original source, bound as
            // _BloomTex, into the context's Destination.
            passIndex = data.highQuality ? 8 : 7;
            Graphics.Blit(lastRT, context.Destination, _material, passIndex);
            // Releases the chain first; rt is not held in either list, so it is returned
            // separately.
            ClearRT();
 
            RenderTexture.ReleaseTemporary(rt);
 
        }
 
        /// <summary>
        /// Returns every slot that holds a texture and resets all slots to null, so the next Render
        /// starts from empty lists.
        /// </summary>
        private void ClearRT()
        {
            for (int i = 0; i < MaxIterations; i++)
            {
                if (_blurBuffers1[i] != null)
                {
                    RenderTexture.ReleaseTemporary(_blurBuffers1[i]);
                }
 
                if (_blurBuffers2[i] != null)
                {
                    RenderTexture.ReleaseTemporary(_blurBuffers2[i]);
                }
                _blurBuffers1[i] = null;
                _blurBuffers2[i] = null;
            }
        }
 
        public void Release()
        {
            ClearRT();
        }

    }
}
