/*
 * Applies FXAA by drawing one fullscreen triangle with the loaded FXAA shader into a temporary
 * texture, then copying that into the context's Destination. FXAAData holds the mode flags and
 * loads the shader asynchronously. FXAARender sets shader keywords from those flags, supplies a
 * cycling blue-noise texture with random offsets for dithering, and records the draw into a reused
 * command buffer. The material reads Source as _MainTex, so when Destination is a working copy,
 * that copy is first written back into Source.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
 
namespace DDZ.PostProcessCustom
{
    /// <summary>
    /// FXAA mode flags and one shader resource.
    /// </summary>
    [Serializable]
    public class FXAAData : PostBaseRenderData
    {
        public bool FastMode = true;
        public bool KeepAlpha = false;
 
        private Shader m_fxAAShader = null;
 
        public FXAAData()
        {
            m_ResNames = new List<string>();
            m_ResNames.Add("PostProcess/Shader/FXAA.shader");
        }
 
        public override void OnResLoaded(UnityEngine.Object obj, int index)
        {
            base.OnResLoaded(obj, index);
            // Any object that is not a shader leaves this null, so CheckResSupport returns false.
            m_fxAAShader = obj as Shader;
        }
 
 
        public override bool CheckResSupport()
        {
            if (m_fxAAShader != null && m_fxAAShader.isSupported)
            {
                return true;
            }
            return false;
        }
 
        public Shader GetShader()
        {
            return m_fxAAShader;
        }
    }
 
    public class FXAARender
    {
        /// <summary>
        /// Created on first use and shared by all instances.
        /// </summary>
        private static Mesh s_FullscreenTriangle;
        public static Mesh fullscreenTriangle
        {
            get
            {
                if (s_FullscreenTriangle != null)
                    return s_FullscreenTriangle;
 
                // Vertices at (-1,-1), (-1,3) and (3,-1) form one triangle that covers the whole
                // -1 to 1 clip square, so a single draw fills the screen.
                s_FullscreenTriangle = new Mesh { name = "Fullscreen Triangle" };
 
                // Because we have to support older platforms (GLES2/3, DX9) we can't do all of
                // this directly in the vertex shader using vertex ids :(
                s_FullscreenTriangle.SetVertices(new List<Vector3>
                {
                    new Vector3(-1f, -1f, 0f),
                    new Vector3(-1f, 3f, 0f),
                    new Vector3(3f, -1f, 0f)
                });
                s_FullscreenTriangle.SetIndices(new[] { 0, 1, 2 }, MeshTopology.Triangles, 0, false);
                // Passing false keeps the mesh data readable on the CPU.
                s_FullscreenTriangle.UploadMeshData(false);
 
                return s_FullscreenTriangle;
            }
        }
 
        Material m_material = null;
        /// <summary>
        /// Index into blueNoise64, advanced once per Render and wrapped back to zero.
        /// </summary>
        int m_NoiseTextureIndex;
        CommandBuffer cmd;
        /// <summary>
        /// Fixed seed, so the dithering offsets follow the same sequence on each run.
        /// </summary>
        System.Random m_Random = new System.Random(1234);
        Vector4 v4 = Vector4.zero;
        public void Render(PostProcessRenderContext context, FXAAData data)
        {
            if (m_material == null)
            {
                m_material = new Material(data.GetShader());
            }
            // Clears all four keywords, then enables exactly one quality keyword and one alpha
            // keyword.
            m_material.DisableKeyword("FXAA");
            m_material.DisableKeyword("FXAA_LOW");
            m_material.DisableKeyword("FXAA_KEEP_ALPHA");
            m_material.DisableKeyword("FXAA_NO_ALPHA");
            if (data.FastMode)
            {
                m_material.EnableKeyword("FXAA_LOW");
            }
            else
            {
                m_material.EnableKeyword("FXAA");
            }
 
            if (data.KeepAlpha)
            {
                m_material.EnableKeyword("FXAA_KEEP_ALPHA");
            }
            else
            {
                m_material.EnableKeyword("FXAA_NO_ALPHA");
            }
            if (++m_NoiseTextureIndex >= context.Res.blueNoise64.Length)
                m_NoiseTextureIndex = 0;
            if (context.Res.blueNoise64 != null && m_NoiseTextureIndex < context.Res.blueNoise64.Length)
            {
                var blueNoiseTexture = context.Res.blueNoise64[m_NoiseTextureIndex];
                if(null == blueNoiseTexture)
                {
                    Debug.LogError("no blue1!!!!!");
                }
                m_material.SetTexture("_DitheringTex", blueNoiseTexture);
 
                float x = (float)m_Random.NextDouble();
                float y = (float)m_Random.NextDouble();
                // Tiling scale plus random offset: a 1920x1080 source with a 64x64 noise texture
                // gives scales 30 and 16.875, and x and y lie in [0,1).
                v4.Set(context.Source.width / (float)blueNoiseTexture.width, context.Source.height / (float)blueNoiseTexture.height, x, y);
                m_material.SetVector("_Dithering_Coords", v4);
            }
            else
            {
                Debug.LogError("no blue2!!!!!");
            }
 
 
            m_material.SetFloat("_RenderViewportScaleFactor", 1f);
            // Flips V on platforms whose UV origin is at the top.
            m_material.SetVector("_UVTransform", SystemInfo.graphicsUVStartsAtTop ? new Vector4(1, -1, 0, 1) : new Vector4(1, 1, 0, 0));
 
            if (cmd == null)
            {
                cmd = new CommandBuffer();
            }
            // The buffer is reused across frames, so the previous frame's commands must be cleared
            // before recording.
            cmd.Clear();
 
            if (!context.IsInitedDestination())
            {
                // Here Destination is a working copy that may already hold bloom output; copying
                // it into Source makes the shader read the latest image.
                cmd.Blit(context.Destination, context.Source);
            }
            cmd.SetGlobalTexture("_MainTex", context.Source);
 
            RenderTexture tempRenderTexture = context.Destination;
            // A temporary matching Source's descriptor, so the draw writes to a texture other than
            // the one bound as _MainTex.
            tempRenderTexture = RenderTexture.GetTemporary(context.Source.descriptor);
 
            cmd.SetRenderTarget(tempRenderTexture, RenderBufferLoadAction.DontCare, RenderBufferStoreAction.Store, RenderBufferLoadAction.DontCare, RenderBufferStoreAction.Store);
 
            // Draws shader pass 0 on submesh 0 of the fullscreen triangle.
            cmd.DrawMesh(fullscreenTriangle, Matrix4x4.identity, m_material, 0, 0);
            Graphics.ExecuteCommandBuffer(cmd);
            // Copies the anti-aliased image into Destination, then returns the temporary.
            Graphics.Blit(tempRenderTexture, context.Destination);
            RenderTexture.ReleaseTemporary(tempRenderTexture);
        }
 
        /// <summary>
        /// Frees the command buffer; the next Render creates a new one.
        /// </summary>
        public void Release()
        {
            if (cmd != null)
            {
                cmd.Release();
                cmd = null;
            }
        }
    }
}
