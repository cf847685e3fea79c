/*
 * Sets the camera field of view every frame from the screen aspect ratio and the camera's Z
 * position. Wide screens keep 30°, and narrower ones widen it as the camera moves from the hall
 * position toward the table position.
 */
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 处理场景内摄像机切换时的透视原理，以达到拍摄物看上去大小不变
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class SceneResize : MonoBehaviour
    {
        /// <summary>
        /// 大厅摄像机Z坐标
        /// </summary>
        private const float HALL_Z = -3.8f;

        /// <summary>
        /// 牌桌摄像机Z坐标
        /// </summary>
        private const float TABLE_Z = -2.2f;

        /// <summary>
        /// 大厅摄像机初始透视
        /// </summary>
        private const float HALL_FOV = 30f;

        private void Awake()
        {
            resizecamera();
        }


        /// <summary>
        /// 计算Fov数值
        /// </summary>
        public void resizecamera()
        {
            Camera cam = GetComponent<Camera>();
            float rate = Screen.width / (float)Screen.height;

            if (rate > 1.7f) //大于这个倍率的按基准点缩放
            {
                cam.fieldOfView = HALL_FOV;
                return;
            }

            float camZ = transform.position.z;

            float fov_169 = HALL_FOV + 25 * (1.7f - rate);

            // Mathf.Lerp clamps its factor to 0–1. For example, at aspect 4:3 (about 1.333),
            // fov_169 = 30 + 25 × 0.367 ≈ 39.2. This gives 30° at Z = -3.8 and about 39.2° at Z =
            // -2.2.
            cam.fieldOfView = Mathf.Lerp(HALL_FOV, fov_169, ((camZ - HALL_Z) / (TABLE_Z - HALL_Z)));
        }

        private void LateUpdate()
        {
            resizecamera();
        }
    }
}
