// Stand-in for UnityEngine.Camera: settings kept; points map between world and screen as an orthographic or
// perspective camera looking down +z maps them. Nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {

        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.LiveObjects(typeof(Camera)))
                    if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (Object o in Engine.LiveObjects(typeof(Camera))) if (o is Camera c && c.enabled) list.Add(c);
                return list.ToArray();
            }
        }

        /// <summary>
        /// Defaults to orthographic here; a camera Unity creates is perspective.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => targetTexture != null ? targetTexture.width : (int)pixelRect.width;
        public int pixelHeight => targetTexture != null ? targetTexture.height : (int)pixelRect.height;
        /// <summary>
        /// Writes to aspect are ignored here; Unity keeps the set value until ResetAspect.
        /// </summary>
        public float aspect { get => (float)pixelWidth / pixelHeight; set { } }
        public DepthTextureMode depthTextureMode { get; set; }
        public bool allowHDR { get; set; }

        /// <summary>
        /// Draws nothing here; Unity renders the camera's view at once.
        /// </summary>
        public void Render() { }
        public Matrix4x4 worldToCameraMatrix
        {
            get => worldToCamera ?? Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix;
            set => worldToCamera = value;
        }
        Matrix4x4? worldToCamera;
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (projection.HasValue) return projection.Value;
                float h = orthographicSize, w = h * aspect, n = nearClipPlane, f = farClipPlane;
                var m = new Matrix4x4();
                if (orthographic)
                {
                    m.m00 = 1f / w; m.m11 = 1f / h; m.m22 = -2f / (f - n); m.m23 = -(f + n) / (f - n); m.m33 = 1f;
                }
                else
                {
                    float t = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                    m.m00 = t / aspect; m.m11 = t; m.m22 = -(f + n) / (f - n); m.m23 = -2f * f * n / (f - n); m.m32 = -1f;
                }
                return m;
            }
            set => projection = value;
        }
        Matrix4x4? projection;

        float HalfHeightAt(float distance)
            => orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 local = transform.InverseTransformPoint(world);
            float h = HalfHeightAt(local.z), w = h * aspect;
            return new Vector3(0.5f + local.x / (2f * w), 0.5f + local.y / (2f * h), local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            float h = HalfHeightAt(viewport.z), w = h * aspect;
            return transform.TransformPoint(new Vector3((viewport.x - 0.5f) * 2f * w, (viewport.y - 0.5f) * 2f * h, viewport.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = WorldToViewportPoint(world);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen)
            => ViewportToWorldPoint(new Vector3(screen.x / pixelWidth, screen.y / pixelHeight, screen.z));
        public Ray ScreenPointToRay(Vector3 screen)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(screen.x, screen.y, farClipPlane));
            return new Ray(near, far - near);
        }
    }
}
