/*
 * Blurs a snapshot of the 3D scene and shows it in a RawImage, driven by UI_BLUR_ON and
 * UI_BLUR_OFF events. Start hides the image and loads the blur shader asynchronously; until that
 * load completes the material is null and capture requests are ignored. While the view is enabled
 * it listens for the two events: Capture renders the named camera into a reduced-size temporary
 * texture, runs downsample and repeated vertical and horizontal blur passes, copies the result
 * into a Texture2D and shows it, and ReleaseCapture only hides it. captureEnabled keeps repeated
 * ON events from re-rendering until an OFF event arrives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{

    public class UIBlurView : UIBaseView
    {
        private const string SHADER_PATH = "Shader/UIEffectShaders/talnotia_ui_blur.shader";
        public float frameScale = 0.5F;
        public float blurSize = 3.0F;
        public int blurIterations = 1;
        /// <summary>
        /// Keeps every layer below 28 except layer 8: (1&lt;&lt;28)-1 sets bits 0 to 27, and
        /// subtracting 1&lt;&lt;8 clears bit 8; ANDed with the camera mask, this drops those layers
        /// from the snapshot.
        /// </summary>
        public const int ROLE_LAYER_MASK = (1 << 28) - 1 - (1 << 8);
        private int cursceneid = 0;       //是否切换场景需要截图新的图片
        public enum BlurType
        {
            StandardGauss = 0,
            SgxGauss = 1,
        }
        public BlurType blurType = BlurType.StandardGauss;
        private Camera camera;      //主相机
        public RawImage image;
        private Texture2D screenShot;       //截图
        private Material blurMaterial;      //着色器材质
        private Shader blurShader;      //着色器

        private bool _debug_skip_blur;

        private bool captureEnabled = false;        //避免monobe启用后重复截图

        private void Start()
        {
            captureEnabled = false;
            image = transform.Find("BlurImage").GetComponent<RawImage>();
            image.enabled = false;

            //读取自定义的高斯模糊着色器
            ResourceMgr.Instance.LoadAsyncShader(SHADER_PATH, "Talnotia UI/Blur", typeof(Shader), (Object shader) =>
            {
                if (null != shader)
                {
                    blurShader = shader as Shader;
                    blurMaterial = new Material(blurShader);
                    blurMaterial.shader = blurShader;
                }
            });
        }
        /// <summary>
        /// monobe启用时注册截图事件
        /// </summary>
        protected override void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_BLUR_ON, Capture);
            EventCenter.Instance.Register(UIEventType.UI_BLUR_OFF, ReleaseCapture);
        }
        /// <summary>
        /// 关闭时注销截图事件
        /// </summary>
        protected override void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_BLUR_ON, Capture);
            EventCenter.Instance.Unregister(UIEventType.UI_BLUR_OFF, ReleaseCapture);
        }
        /// <summary>
        /// 截取当前画面并进行模糊处理
        /// </summary>
        void Capture()
        {
            if (captureEnabled)
                return;
            if (blurMaterial == null)
            {
                return;
            }
            // Set before the rendering below, so a second ON event arriving before an OFF event
            // returns at the first check.
            captureEnabled = true;
            if (cursceneid > 0)
            {
                if (screenShot != null)
                {
                    image.enabled = true;
                }
                return;
            }
            // The previous snapshot is destroyed before a new one is made, so the view holds a
            // single snapshot texture.
            if (screenShot != null)
            {
                image.texture = null;
                Destroy(screenShot);
                screenShot = null;
                Resources.UnloadUnusedAssets();

            }
            string camera_name = "3DCamera/3Dcamera/3DCamera";


            //截图部分
            if (camera == null)
            {
                GameObject cameraIns = GameObject.Find(camera_name);
                camera = cameraIns.GetComponent<Camera>();
            }
            // frameScale shrinks the render: at 0.5, a 1920x1080 screen gives 960x540, which is
            // also the size that is blurred and read back.
            Rect screenRect = new Rect(0, 0, (int)(Screen.width * frameScale), (int)(Screen.height * frameScale));
            RenderTexture screenShotTex = RenderTexture.GetTemporary((int)screenRect.width, (int)screenRect.height, 1);
            camera.targetTexture = screenShotTex;
            int bak_mask = camera.cullingMask;
            // The culling mask and target texture are restored right after Render, so the camera
            // draws normally afterwards.
            camera.cullingMask = camera.cullingMask & ROLE_LAYER_MASK;
            camera.Render();
            camera.cullingMask = bak_mask;
            camera.targetTexture = null;




            //高斯模糊处理
            blurMaterial.SetVector("_Parameter", new Vector4(1.0f, 1.0f, 0, 0));
            screenShotTex.filterMode = FilterMode.Bilinear;

            var texWidth = screenShotTex.width;
            var texHeight = screenShotTex.height;

            RenderTexture rt = RenderTexture.GetTemporary(texWidth, texHeight, 0, screenShotTex.format);
            rt.filterMode = FilterMode.Bilinear;
            // Pass 0 copies the snapshot into rt, after which the snapshot's temporary texture can
            // be released.
            Graphics.Blit(screenShotTex, rt, blurMaterial, 0);
            RenderTexture.ReleaseTemporary(screenShotTex);
            // StandardGauss uses passes 1 and 2 for vertical and horizontal blur; SgxGauss shifts
            // them to passes 3 and 4.
            var pass = blurType == BlurType.StandardGauss ? 0 : 2;

            for (int i = 0; i < blurIterations; i++)
            {
                float iterationOffs = (i * 1.0f);
                // The sample spread grows by one per iteration: with blurSize 3 and two
                // iterations, the parameters are (3,-3) and then (4,-4).
                blurMaterial.SetVector("_Parameter", new Vector4(blurSize + iterationOffs, -blurSize - iterationOffs, 0, 0));

                // vertical
                RenderTexture rt1 = RenderTexture.GetTemporary(texWidth, texHeight, 0, rt.format);
                rt1.filterMode = FilterMode.Bilinear;
                Graphics.Blit(rt, rt1, blurMaterial, 1 + pass);
                // Each source is released as soon as it has been blitted, so at most two of these
                // temporary textures are held at once.
                RenderTexture.ReleaseTemporary(rt);
                rt = rt1;

                // horizontal
                rt1 = RenderTexture.GetTemporary(texWidth, texHeight, 0, rt.format);
                rt1.filterMode = FilterMode.Bilinear;
                Graphics.Blit(rt, rt1, blurMaterial, 2 + pass);
                RenderTexture.ReleaseTemporary(rt);
                rt = rt1;
            }

            RenderTexture.active = rt;
            screenShot = new Texture2D((int)screenRect.width, (int)screenRect.height, TextureFormat.RGB24, false);
            // ReadPixels reads from RenderTexture.active, so rt has to be made active first; the
            // RGB24 target keeps no alpha.
            screenShot.ReadPixels(screenRect, 0, 0);
            screenShot.Apply();
            RenderTexture.active = null;       //释放当前的RenderTexture
            RenderTexture.ReleaseTemporary(rt);
            image.enabled = true;
            image.texture = screenShot;
        }
        /// <summary>
        /// 释放截图
        /// </summary>
        void ReleaseCapture()
        {
            // The texture is kept here; it is destroyed only when the next full Capture replaces
            // it.
            if (!captureEnabled)
                return;
            captureEnabled = false;
            image.enabled = false;

        }
    }
}
