/*
 * Fits the camera and this object to the current screen so that a fixed design width or height
 * stays visible. Start computes the height-to-width screen ratio and runs five fitting steps, each
 * acting only if this object carries the matching Camera, SpriteRenderer, RectTransform,
 * MeshFilter or BoxCollider2D. Update reruns the same steps whenever the screen size changes, and
 * ExecuteInEditMode lets that happen in the editor too. The sprite, plane and collider steps read
 * the main camera's orthographic size, so the camera step runs first.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 适配分辨率不同的手机屏幕
    /// 适配脚本：按照宽度1080，高度1920（9 : 16）的设计标准
    /// </summary>
    [ExecuteInEditMode]
    public class Adapter : MonoBehaviour
    {
        /// <summary>
        /// This fixed ratio is compared with screenRatio to decide whether the camera fits the
        /// design height or the design width.
        /// </summary>
        private float designRatio;
        private float screenRatio;// 屏幕比 = height / width


        /// <summary>
        /// These hold the last seen screen size. Starting at 0 makes the first Update repeat the
        /// fitting once, even though Start has already done it.
        /// </summary>
        private int oldScreenWidth = 0;
        private int oldScreenHeight = 0;

        // Use this for initialization
        void Start()
        {
            designRatio = 0.5633803f;//普通屏幕

            screenRatio = Screen.height / (float)Screen.width;
            ScaleCamera();
            FitSpriteRenderer();
            MoveRectTransform();
            StretchPlane();
            StretchBox2d();
        }

        //按照比例（宽度 / 高度）来设置摄像机大小
        void ScaleCamera()
        {
            Camera camera = this.GetComponent<Camera>();

            if (camera != null)
            {
                // Both branches give 100 design pixels per world unit, since orthographicSize is
                // half the view height. Example: 1920x1080 gives ratio 0.5625, below designRatio,
                // so the view is View.UIHeight/100 units tall. 1024x768 gives 0.75, so the size is
                // 0.75*UIWidth/200 and the view is UIWidth/100 units wide.
                if (designRatio > screenRatio)
                {
                    camera.orthographicSize = (View.UIHeight / 200f);
                }
                else
                {
                    camera.orthographicSize = (screenRatio * View.UIWidth) / 200f;
                }
            }
        }

        //精灵自适应
        void FitSpriteRenderer()
        {
            SpriteRenderer sr = this.GetComponent<SpriteRenderer>();
            if (sr != null)
            {

                float spriteWidth = sr.sprite.bounds.size.x;//精灵宽度
                float spriteHeight = sr.sprite.bounds.size.y;//精灵高度
                float cameraHeight = Camera.main.orthographicSize * 2.0f;
                // Width is the view height divided by the height/width ratio. Dividing by the
                // sprite's own size stretches it to fill the view exactly, without keeping its
                // aspect.
                float cameraWidth = cameraHeight / screenRatio;
                Vector2 scale = new Vector2(cameraWidth / spriteWidth, cameraHeight / spriteHeight);
                this.transform.localScale = scale;
            }
        }

        //RectTransform自适应
        void MoveRectTransform()
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                //设计分辨率的宽高
                Canvas canvas = GameObject.Find("/Canvas").GetComponent<Canvas>();
                float designWidth = canvas.GetComponent<RectTransform>().rect.width;
                float designHeight = canvas.GetComponent<RectTransform>().rect.height;

                // Example: a 1080x1920 canvas places this rect at (-540, -960).
                rectTransform.localPosition = new Vector2(-designWidth * 0.5f, -designHeight * 0.5f);
            }
        }

        //Plane拉伸
        void StretchPlane()
        {
            if (GetComponent<MeshFilter>() != null && Camera.main != null)
            {
                float cameraHeight = Camera.main.orthographicSize * 2.0f;
                float cameraWidth = cameraHeight / screenRatio;
                //先按照屏幕比例缩放对象
                Vector3 scale = new Vector3(cameraWidth / 10, 1.0f, cameraHeight / 10);
                this.transform.localScale = scale;
            }
        }

        void StretchBox2d()
        {
            if (GetComponent<BoxCollider2D>() != null && Camera.main != null)
            {
                float cameraHeight = Camera.main.orthographicSize * 2.0f;
                float cameraWidth = cameraHeight / screenRatio;
                //先按照屏幕比例缩放对象
                Vector3 scale = new Vector3(cameraWidth / 11.36f, cameraHeight / 6.4f, 1);
                this.transform.localScale = scale;
            }
        }

        private void Update()
        {
            if (Screen.width != oldScreenWidth || Screen.height != oldScreenHeight)
            {
                oldScreenWidth = Screen.width;
                oldScreenHeight = Screen.height;
                screenRatio = Screen.height / (float)Screen.width;
                ScaleCamera();
                FitSpriteRenderer();
                MoveRectTransform();
                StretchPlane();
                StretchBox2d();
            }
        }
    }
}
