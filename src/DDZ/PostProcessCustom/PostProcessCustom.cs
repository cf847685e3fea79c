/*
 * Drives the camera's post-processing. PostProcessCustom hooks Unity camera callbacks and decides
 * each frame whether bloom, FXAA or neither runs, based on each effect's Opened flag and the
 * quality level. PostProcessRenderContext passes Source and Destination between the effects:
 * either the camera's own destination, or a temporary copy released each frame. PostBaseRenderData
 * tracks asynchronous loading through ResourceMgr; each effect does a plain copy until its shader
 * is loaded and supported. In exclusive mode, OnPreCull points the camera at a temporary
 * screen-size texture, which OnRenderImage later draws to the screen with a copy material and
 * releases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
namespace DDZ.PostProcessCustom
{
    /// <summary>
    /// 各种后处理（bloom / fxaa）
    /// </summary>
    [RequireComponent(typeof(UnityEngine.Camera))]
    [ExecuteInEditMode]
    public class PostProcessCustom : MonoBehaviour
    {
        /// <summary>
        /// Blue-noise resources handed to the render context for FXAA dithering.
        /// </summary>
        public PostProcessCustomRes Res;
        /// <summary>
        /// When set, the camera renders into a temporary texture taken in OnPreCull and drawn to
        /// the screen in OnRenderImage.
        /// </summary>
        public bool Exclusive;
        public BloomData bloom;
        public FXAAData fXAA;
 
        Camera m_Camera;
        PostProcessRenderContext m_Context = null;
 
        /// <summary>
        /// Copy material built once the exclusive-mode shader has loaded; while it is null,
        /// exclusive frames are not kept.
        /// </summary>
        Material m_ExclusiveMaterial = null;
        BloomRender m_Bloom = null;
        FXAARender m_FXAA = null;
 
        #region Unity回调
        /// <summary>
        /// Resource holder for the exclusive copy shader, created on the first exclusive frame.
        /// </summary>
        ExclusiveModeData m_ResData;
        /// <summary>
        /// Creates the camera reference, context and renderers only when missing, so re-enabling
        /// reuses them.
        /// </summary>
        private void OnEnable()
        {
            if (m_Camera == null)
            {
                m_Camera = this.GetComponent<Camera>();
            }
 
            if (m_Context == null)
            {
                m_Context = new PostProcessRenderContext(Res);
            }
 
            if (m_Bloom == null)
            {
                m_Bloom = new BloomRender();
            }
 
            if (m_FXAA == null)
            {
                m_FXAA = new FXAARender();
            }
        }
 
        private void Start()
        {
            // Quality levels above 1 disable the component; OnRenderImage also limits bloom to
            // level 0 and FXAA to levels 0 and 1.
            if (QualitySettings.GetQualityLevel() > 1)
            {
                this.enabled = false;
            }
        }
 
 
        /// <summary>
        /// Releases the renderers' temporary textures and command buffer.
        /// </summary>
        private void OnDestroy()
        {
            if (m_Bloom != null)
            {
                m_Bloom.Release();
            }
 
            if (m_FXAA != null)
            {
                m_FXAA.Release();
            }
        }
 
        /// <summary>
        /// Runs before culling, so the target texture is chosen before this frame renders.
        /// </summary>
        private void OnPreCull()
        {
            if (m_Camera != null)
            {
                EnterExclusiveMode();
            }
        }
 
        private void LoadRes(PostBaseRenderData data)
        {
            // Starts a load only when resources are neither all loaded nor already loading. Each
            // callback reports one finished resource, and ResAllLoaded becomes true after as many
            // callbacks as there are resource names.
            if (!data.ResAllLoaded && !data.IsLoading)
            {
                data.SetLoading();
                var cnt = data.GetResCount();
                for (int i = 0; i < cnt; i++)
                {
                    string resName = data.GetResNameByIndex(i);
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(resName, typeof(UnityEngine.Object), (UnityEngine.Object obj) =>
                    {
                        data.OnResLoaded(obj, i);
                    });
                }
            }
        }
        private void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if (m_Camera != null && m_Context != null)
            {
                bool isRenderBloom = false;
                if (bloom != null && bloom.Opened && QualitySettings.GetQualityLevel() < 1)
                {
                    isRenderBloom = true;
                }
 
                bool isRenderFXAA = false;
                if (fXAA != null && fXAA.Opened && QualitySettings.GetQualityLevel() <= 1)
                {
                    isRenderFXAA = true;
                }
 
                if (isRenderBloom || isRenderFXAA)
                {
                    // FXAA alone on a screen-bound camera writes straight into the camera's
                    // destination; every other case works in a temporary copy of source.
                    if (isRenderFXAA && !isRenderBloom && m_Camera.targetTexture == null)
                    {
                        m_Context.InitWithSource(source, destination, true);
                    }
                    else
                    {
                        m_Context.InitWithSource(source, destination);
 
                    }
 
                    if (isRenderBloom)
                    {
                        // Loading is asynchronous, so the first frames fall back to a plain copy
                        // until the shader arrives.
                        if (!bloom.ResAllLoaded)
                        {
                            LoadRes(bloom);
                        }
 
                        if (bloom.CheckResSupport())
                        {
                            m_Bloom.Render(m_Context, bloom);
                        }
                        else
                        {
                            // Unsupported or not yet loaded: Source is copied into Destination
                            // unchanged.
                            Graphics.Blit(m_Context.Source, m_Context.Destination);
                        }
                    }
 
                    if (isRenderFXAA)
                    {
                        if (!fXAA.ResAllLoaded)
                        {
                            LoadRes(fXAA);
                        }
 
                        if (fXAA.CheckResSupport())
                        {
                            if (m_Camera.targetTexture != null)
                            {
                                // Rendering into a target texture selects the alpha-keeping
                                // variant; the flag stays set on later frames.
                                fXAA.KeepAlpha = true;
                            }
                            m_FXAA.Render(m_Context, fXAA);
                        }
                        else if (m_Context.IsInitedDestination())
                        {
                            Graphics.Blit(source, destination);
                            m_Context.ReleaseTemporary();
                            return;
                        }
                    }
 
                    if (m_Camera.targetTexture != null && m_ExclusiveMaterial != null)
                    {
                        // Clears the camera target so the blit goes to the screen, then returns
                        // the texture taken in EnterExclusiveMode; the next OnPreCull takes a new
                        // one.
                        var tempRT = m_Camera.targetTexture;
                        m_Camera.targetTexture = null;
                        Graphics.Blit(m_Context.Destination, null, m_ExclusiveMaterial, 0);
                        RenderTexture.ReleaseTemporary(tempRT);
                    }
                    else if (!m_Context.IsInitedDestination())
                    {
                        // Copies the working copy to the real destination; on the direct path the
                        // result is already there.
                        Graphics.Blit(m_Context.Destination, destination);
                    }
 
                    // Releases the working copy, if one was made, and clears Destination.
                    m_Context.ReleaseTemporary();
                    return;
                }
            }
 
            // No effect ran: an exclusive frame is still drawn to the screen and its texture
            // released; otherwise source passes through unchanged.
            if (m_Camera != null && m_Camera.targetTexture != null && m_ExclusiveMaterial != null)
            {
                var tempRT = m_Camera.targetTexture;
                m_Camera.targetTexture = null;
                Graphics.Blit(source, null, m_ExclusiveMaterial, 0);
                RenderTexture.ReleaseTemporary(tempRT);
                return;
            }
            Graphics.Blit(source, destination);
        }
        #endregion
 
        /// <summary>
        /// Points the camera at a screen-size temporary texture when exclusive mode is on and no
        /// target is set yet. The texture is kept only when its format has an alpha channel and the
        /// copy material exists. The shader loads asynchronously, so early frames release the
        /// texture and render normally, retrying each frame until the material is built.
        /// </summary>
        private void EnterExclusiveMode()
        {
            if (Exclusive && m_Camera.targetTexture == null)
            {
                RenderTextureFormat rtFormat = RenderTextureFormat.Default;
                // Uses HDR only when the camera allows it and the device supports DefaultHDR.
                if (m_Camera.allowHDR && m_Context != null && m_Context.IsSupportHDR)
                {
                    rtFormat = RenderTextureFormat.DefaultHDR;
                }
 
                RenderTexture rt = null;
                bool isSuccess = true;
                {
                    rt = RenderTexture.GetTemporary(Screen.width, Screen.height, 0, rtFormat);
                    if (!HasAlpha(rt.format))
                    {
                        isSuccess = false;
                    }
                }
 
                if (isSuccess && m_ExclusiveMaterial == null)
                {
                    if (m_ResData == null)
                    {
                        m_ResData = new ExclusiveModeData();
                        LoadRes(m_ResData);
                    }
 
                    var shader = m_ResData.GetShader();
                    if (shader != null && shader.isSupported)
                    {
                        m_ExclusiveMaterial = new Material(shader);
                    }
                    else
                    {
                        isSuccess = false;
                    }
                }
 
                if (!isSuccess && rt != null)
                {
                    RenderTexture.ReleaseTemporary(rt);
                    rt = null;
                }
 
                // Null on failure, which leaves the camera rendering to its normal target.
                m_Camera.targetTexture = rt;
            }
        }
        #region 工具函数
        /// <summary>
        /// True only for the listed formats with an alpha channel; any other format returns false.
        /// </summary>
        private bool HasAlpha(RenderTextureFormat format)
        {
            bool hasAlpha = false;
            switch (format)
            {
                case RenderTextureFormat.ARGB32:
                case RenderTextureFormat.ARGBHalf:
                case RenderTextureFormat.ARGB4444:
                case RenderTextureFormat.ARGB1555:
                case RenderTextureFormat.ARGB2101010:
                case RenderTextureFormat.ARGB64:
                case RenderTextureFormat.ARGBFloat:
                case RenderTextureFormat.ARGBInt:
                case RenderTextureFormat.BGRA32:
                case RenderTextureFormat.RGBAUShort:
                case RenderTextureFormat.BGRA10101010_XR:
                    hasAlpha = true;
                    break;
            }
            return hasAlpha;
        }
        #endregion
    }
 
    /// <summary>
    /// Per-frame working state shared by the renderers: Source is the camera image and Destination
    /// is where effects write.
    /// </summary>
    public class PostProcessRenderContext
    {
        public bool IsSupportHDR;
        public PostProcessCustomRes Res;
        public RenderTexture Destination;
        public RenderTexture Source;
        private RenderTextureFormat m_rtFormat;
 
        public PostProcessRenderContext(PostProcessCustomRes res)
        {
            this.Res = res;
            IsSupportHDR = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.DefaultHDR);
            m_rtFormat = Application.isMobilePlatform ? RenderTextureFormat.Default : (IsSupportHDR ? RenderTextureFormat.DefaultHDR : RenderTextureFormat.Default);
        }
 
        /// <summary>
        /// True when Destination is the camera's own destination rather than a temporary copy.
        /// </summary>
        private bool isInitedDestination = false;
        /// <summary>
        /// 拷贝场景原本RT来初始化
        /// </summary>
        public void InitWithSource(RenderTexture source, RenderTexture destination,bool initDes = false)
        {
            // With initDes, effects write straight into the given destination. Otherwise
            // Destination is a temporary with Source's descriptor, pre-filled from Source, so a
            // skipped effect still leaves the frame intact.
            this.Source = source;
            if (initDes)
            {
                isInitedDestination = true;
                this.Destination = destination;
            }
            else
            {
                isInitedDestination = false;
                this.Destination = RenderTexture.GetTemporary(source.descriptor);
                Graphics.Blit(source, this.Destination);
            }
        }
        public bool IsInitedDestination()
        {
            return isInitedDestination;
        }
        public void ReleaseTemporary()
        {
            // Returns only temporaries made by InitWithSource, never the camera's own destination;
            // Destination is cleared either way.
            if (this.Destination != null && !isInitedDestination)
            {
                RenderTexture.ReleaseTemporary(this.Destination);
            }
            this.Destination = null;
        }
    }
 
    /// <summary>
    /// Base class for effect settings that need loaded resources: subclasses fill m_ResNames and
    /// override OnResLoaded and CheckResSupport.
    /// </summary>
    [Serializable]
    public class PostBaseRenderData
    {
        /// <summary>
        /// Compares completed loads with the number of names; with no names the count is zero, so
        /// this is true at once.
        /// </summary>
        public bool ResAllLoaded { get { return m_loadedCount >= (m_ResNames == null ? 0 : m_ResNames.Count); } }
        /// <summary>
        /// Becomes false again once all resources have arrived.
        /// </summary>
        public bool IsLoading { get { return m_isLoading && !ResAllLoaded; } }
        /// <summary>
        /// Switch that lets OnRenderImage consider the effect.
        /// </summary>
        public bool Opened = false;
 
        protected List<string> m_ResNames = null;
        int m_loadedCount = 0;
        bool m_isLoading = false;
        public int GetResCount()
        {
            if (m_ResNames != null)
            {
                return m_ResNames.Count;
            }
            return 0;
        }
 
        public string GetResNameByIndex(int index)
        {
            // Returns null for an index at or beyond the count.
            if (m_ResNames != null && m_ResNames.Count > index)
            {
                return m_ResNames[index];
            }
            return null;
        }
 
        public void SetLoading()
        {
            m_isLoading = true;
        }
 
        public virtual void OnResLoaded(UnityEngine.Object obj, int index)
        {
            // Subclasses call this base method to count the load before storing the object.
            m_loadedCount++;
        }
 
        public virtual bool CheckResSupport()
        {
            // By default there is nothing to check.
            return true;
        }
    }
 
 
    /// <summary>
    /// Holds the copy shader that draws the exclusive-mode texture to the screen.
    /// </summary>
    public class ExclusiveModeData : PostBaseRenderData
    {
        Shader m_Shader = null;
 
        public ExclusiveModeData()
        {
            m_ResNames = new List<string>();
            m_ResNames.Add("PostProcess/Shader/PostCameraCopy.shader");
        }
 
        public override void OnResLoaded(UnityEngine.Object obj, int index)
        {
            base.OnResLoaded(obj, index);
            // Any object that is not a shader leaves this null, which EnterExclusiveMode treats as
            // failure.
            m_Shader = obj as Shader;
        }
 
 
        public override bool CheckResSupport()
        {
            if (m_Shader != null && m_Shader.isSupported)
            {
                return true;
            }
            return false;
        }
 
        public Shader GetShader()
        {
            return m_Shader;
        }
    }
}
