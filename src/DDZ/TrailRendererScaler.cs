using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 轨迹宽度跟随缩放
    /// </summary>
    public class TrailRendererScaler : MonoBehaviour
    {
        private TrailRenderer trailRenderer;
        private Vector3 initialScale;

        void Start()
        {
            trailRenderer = GetComponent<TrailRenderer>();
            // The scale is taken at Start (or on the first non-zero frame), so later changes are measured against it.
            initialScale = this.transform.lossyScale;
        }

        void LateUpdate()
        {
            if (initialScale.magnitude == 0f)
            {
                initialScale = this.transform.lossyScale;
                return;
            }
            // 获取父物体的当前缩放
            float currentParentScale = this.transform.lossyScale.magnitude / initialScale.magnitude;
            // 计算新的轨迹宽度
			trailRenderer.widthMultiplier = currentParentScale;
		}
    }
}
