/*
 * Shows a remote image in a RawImage and caches the downloaded bytes under
 * persistentDataPath/ImageCache, naming each file by the URL's hash code. Setting ImgUrl clears
 * the old texture and, while the object is active, loads the new image: from the cached file if
 * one exists, otherwise through a WWW download that saves the bytes first. Both paths resize the
 * image by imgSizeType, run fishCallBack once and make the image opaque when needOpaque is set.
 * hasChanged marks textures this component created, so only those are destroyed. SetImgMaterial
 * switches between gray and normal circle-mask materials that all instances share.
 */
using UnityEngine.UI;
using UnityEngine;
using System.IO;
using System;
using System.Collections;
using DDZ.UI;

namespace DDZ.UI
{
    /// <summary>
    /// This guarantees a RawImage is present for the GetComponent call in Awake.
    /// </summary>
    [RequireComponent(typeof(RawImage))]
    public class URLRawImage : MonoBehaviour
    {
        public RawImage baseImg;
        private string _imgurl;
        /// <summary>
        /// The path is shared by every instance and set by the first Awake; the directory is
        /// created if it is missing.
        /// </summary>
        private static string path;
        public ImageSizeType imgSizeType;
        public SpecialPanel specialPanel;
        /// <summary>
        /// The size is captured on the first OnEnable and used as the bounding box for
        /// NativeSizeScale.
        /// </summary>
        private Vector2 originalSize;
        void Awake()
        {
            if (string.IsNullOrEmpty(path))
            {
                path = Application.persistentDataPath + "/ImageCache/";
            }
            baseImg = gameObject.GetComponent<RawImage>();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

        }

        /// <summary>
        /// A URL set earlier is reloaded on every enable, because OnDisable stopped any load that
        /// was running. The awaked flag makes sure originalSize is captured only once, so later
        /// resizes do not replace the box.
        /// </summary>
        void OnEnable()
        {
            if (!string.IsNullOrEmpty(_imgurl))
            {
                SetAsyncImage(_imgurl);
            }
            if (!awaked)
            {
                originalSize = gameObject.GetComponent<RectTransform>().sizeDelta;
            }
            awaked = true;
        }

        /// <summary>
        /// ENDURLIMG is sent only when a download was in flight, which balances the STARTURLIMG
        /// sent by DownloadImage.
        /// </summary>
        void OnDisable()
        {

            StopAllCoroutines();
            if (www != null)
            {
                www.Dispose();
                www = null;
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_ENDURLIMG);
            }
        }

        /// <summary>
        /// The texture is destroyed only when this component created it, as hasChanged records.
        /// Textures assigned from elsewhere are left alone.
        /// </summary>
        void OnDestroy()
        {
            StopAllCoroutines();
            if (baseImg != null && baseImg.texture != null && !string.IsNullOrEmpty(_imgurl) && hasChanged)
            {
                QDebug.Log("URL释放1:" + baseImg.texture.name);
                DestroyImmediate(baseImg.texture);
                baseImg.texture = null;
                hasChanged = false;
            }
            URLRawImageMgr.UnLoadRes();
            if (www != null)
            {
                www.Dispose();
                www = null;
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_ENDURLIMG);
            }
        }

        /// <summary>
        /// The setter ignores null, any string that does not contain "http", and the current value.
        /// Example: "a.png" is ignored. When the object is inactive, the URL is only stored and
        /// OnEnable loads it later.
        /// </summary>
        public string ImgUrl { get { return _imgurl; }
            set
            {
                if (value == null)
                    return;
                if (value.IndexOf("http", StringComparison.Ordinal) == -1 && value.IndexOf("https", StringComparison.Ordinal) == -1)
                    return;

                if (_imgurl == value)
                    return;
        
                ClearImgUrl();
                _imgurl = value;
                if (gameObject.activeInHierarchy)
                {
                    StopAllCoroutines();
                    SetAsyncImage(_imgurl);
                }
            }
        }

        /// <summary>
        /// Alpha 0 hides the old or empty image until a load makes the image opaque again. Only
        /// textures this component created are destroyed.
        /// </summary>
        public void ClearImgUrl()
        {
        
            if(baseImg == null)
                baseImg = gameObject.GetComponent<RawImage>();
            if (baseImg.texture != null && !string.IsNullOrEmpty(_imgurl) && hasChanged)
            {
                QDebug.Log("URL释放2:" + baseImg.texture.name);
                DestroyImmediate(baseImg.texture);
                baseImg.texture = null;
                hasChanged = false;
            }
            _imgurl = "";
            baseImg.color = new Color(0, 0, 0, 0);
        }

        public void ClearImgUrlForce()
        {
            ClearImgUrl();
        }

        /// <summary>
        /// When set, the image is made opaque at the end of every load, including a failed
        /// download.
        /// </summary>
        public bool needOpaque = true;

        private static int createCount = 0;

        private bool awaked;
        /// <summary>
        /// Set when a loaded texture is assigned, and cleared when that texture is destroyed.
        /// </summary>
        private bool hasChanged;

        /// <summary>
        /// Runs once after a load has assigned its texture and is then cleared. A failed download
        /// leaves it untouched. A successful download that is too short to save still runs it; a
        /// local load whose baseImg is null does not.
        /// </summary>
        public Action fishCallBack;

        /// <summary>
        /// 灰色材质
        /// </summary>
        private static string PATH_HEAD_SHADER_GREY = "Shader/UICoustom/DDZ_CircleMaskGary.shader";
        //头像正常
        private static string PATH_HEAD_SHADER_NORMAL = "Shader/UICoustom/DDZ_CircleMask.shader";
        //灰色材质名字
        private static string NAME_HEAD_SHADER_GREY = "DDZ/Custom/DDZ_CircleMaskGray";
        //正常材质名字
        private static string NAME_HEAD_SHADER_NORMAL = "DDZ/Custom/DDZ_CircleMask";
        static Material grayMaterial = null;
        static Material normalMaterial = null;
        /// <summary>
        /// The two materials are static, so they are shared by every instance. The first use of
        /// each kind loads its shader asynchronously, and the callback runs only after that load
        /// succeeds. Once a material is cached, it is applied and the callback runs at once.
        /// </summary>
        public void SetImgMaterial(bool gray, Action callback = null)
        {
            bool isGray = gray;
            string PathShader = isGray ? PATH_HEAD_SHADER_GREY : PATH_HEAD_SHADER_NORMAL;
            string NameShader = isGray ? NAME_HEAD_SHADER_GREY : NAME_HEAD_SHADER_NORMAL;
            Material tempM = isGray ? grayMaterial : normalMaterial;
            if (tempM == null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsyncShader(PathShader, NameShader, typeof(Shader), (UnityEngine.Object shad2) =>
                {
                    if (null != shad2)
                    {
                        Material mat = new Material(shad2 as Shader);
                        mat.shader = shad2 as Shader;
                        baseImg.material = mat;
                        if (isGray)
                            grayMaterial = mat;
                        else
                            normalMaterial = mat;
                        if (callback != null)
                        {
                            callback();
                        }
                    }
                });
            }
            else
            {
                baseImg.material = tempM;
                if (callback != null)
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// Uses the same file-name rule as SetAsyncImage, so it reports whether a later load would
        /// read from the cache.
        /// </summary>
        public bool GetHasLocalImageFileByUrl(string url)
        {
            return File.Exists(path + url.GetHashCode().ToString() + ".png");
        }

        /// <summary>
        /// A cached file wins over the network. Before the file is read, any download still in
        /// flight is disposed and its end event sent.
        /// </summary>
        void SetAsyncImage(string url)
        {
            string fileName = path + url.GetHashCode().ToString() + ".png";
            if (!File.Exists(fileName))
            {
                StartCoroutine(DownloadImage(url));
            }
            else
            {
                if (www != null)
                {
                    www.Dispose();
                    www = null;
                    EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_ENDURLIMG);
                }
                StartCoroutine(LoadLocalImageFile(fileName));

            }

        }
        WWW www;
        /// <summary>
        /// The download is wrapped in STARTURLIMG and ENDURLIMG. A response of more than 128 bytes
        /// is written to the cache and assigned to baseImg. A shorter response is neither saved nor
        /// shown, although fishCallBack still runs. A failed download only sends the end event and
        /// disposes the request.
        /// </summary>
        IEnumerator DownloadImage(string url)
        {
            if (www != null)
            {
                www.Dispose();
                www = null;
                EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_ENDURLIMG);
            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_STARTURLIMG);
            www = new WWW(url);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                Texture2D temp = null;
                // The initial texture format depends on the graphics API, and LoadImage then fills
                // the texture from the PNG or JPEG bytes. Passing true to Apply drops the CPU-side
                // copy of the pixels.
                if (SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3)
                {
                    temp = new Texture2D(2, 2, TextureFormat.ETC2_RGBA8, false);
                    Debug.Log("=======> new Texture2D " + temp.format.ToString());
                }
                else
                {
                    temp = new Texture2D(2, 2, TextureFormat.ARGB32, false);
                }
                temp.LoadImage(www.bytes);
                temp.Apply(false, true);
                byte[] bytes = www.bytes;

                if (bytes.Length > 128)
                {
                    File.WriteAllBytes(path + url.GetHashCode().ToString() + ".png", bytes);

                    if (baseImg != null)
                    {
                        baseImg.texture = temp;
                        baseImg.texture.wrapMode = TextureWrapMode.Clamp;
                        hasChanged = true;
                        if (this.imgSizeType == ImageSizeType.NativeSize)
                        {
                            baseImg.SetNativeSize();
                            baseImg.color = new Color(1, 1, 1, 1);
                            this.DealWithSpecialPanel();
                        }
                        else if (this.imgSizeType == ImageSizeType.NativeSizeScale)
                        {
                            baseImg.SetNativeSize();
                            Vector2 _vNew = this.gameObject.GetComponent<RectTransform>().sizeDelta;
                            // The image is scaled to fit inside the original box while keeping its
                            // aspect ratio. Example: a 200x100 box and a 400x400 native size give
                            // min(0.5, 0.25) = 0.25, so the result is 100x100.
                            float scaleNew = Mathf.Min(this.originalSize.x / _vNew.x, this.originalSize.y / _vNew.y);
                            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((_vNew.x) * scaleNew, (_vNew.y) * scaleNew);
                            baseImg.color = new Color(1, 1, 1, 1);
                        }
                    }

                

                }
                if (this.fishCallBack != null)
                {
                    this.fishCallBack();
                    this.fishCallBack = null;
                }

            }
            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_ENDURLIMG);
            www.Dispose();
            www = null;
            URLRawImageMgr.UnLoadRes();

            if (this.needOpaque)
            {
                this.baseImg.color = new Color(1, 1, 1, 1);
            }
        }
        /// <summary>
        /// The file is read synchronously and decoding waits one frame. Unlike the download path,
        /// fishCallBack runs here only when baseImg exists.
        /// </summary>
        IEnumerator LoadLocalImageFile(string filePath)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            yield return null;
            Texture2D temp = null;
            if (SystemInfo.graphicsDeviceType == UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3)
            {
                temp = new Texture2D(2, 2, TextureFormat.ETC2_RGBA8, false);
                Debug.Log("=======> new Texture2D " + temp.format.ToString());
            }
            else
            {
                temp = new Texture2D(2, 2, TextureFormat.ARGB32, false);
            }
            temp.LoadImage(bytes);
            temp.Apply(false, true);
            if (baseImg != null)
            {
                baseImg.texture = temp;
                baseImg.texture.wrapMode = TextureWrapMode.Clamp;
                hasChanged = true;
                if (this.imgSizeType == ImageSizeType.NativeSize)
                {
                    baseImg.SetNativeSize();
                    baseImg.color = new Color(1, 1, 1, 1);
                    this.DealWithSpecialPanel();
                }
                else if (this.imgSizeType == ImageSizeType.NativeSizeScale)
                {
                    baseImg.SetNativeSize();
                    Vector2 _vNew = this.gameObject.GetComponent<RectTransform>().sizeDelta;
                    float scaleNew = Mathf.Min(this.originalSize.x / _vNew.x, this.originalSize.y / _vNew.y);
                    this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2((_vNew.x) * scaleNew, (_vNew.y) * scaleNew);
                    baseImg.color = new Color(1, 1, 1, 1);
                }
                if (this.fishCallBack != null)
                {
                    this.fishCallBack();
                    this.fishCallBack = null;
                }

            }
            URLRawImageMgr.UnLoadRes();

            if (this.needOpaque)
            {
                this.baseImg.color = new Color(1, 1, 1, 1);
            }

        }

        /// <summary>
        /// Decoration scenes get an extra size adjustment from DecorationMgr after native sizing.
        /// </summary>
        private void DealWithSpecialPanel()
        {
            if (this.specialPanel == SpecialPanel.DecorationScene)
            {
                Singleton<DecorationMgr>.Instance.SetSceneRawImageSize(this.baseImg);
            }
        }
    }
}

