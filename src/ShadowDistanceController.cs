/*
 * While enabled, overrides the global quality shadow distance and near-plane offset, reapplying
 * them every LateUpdate so changes made elsewhere are overwritten. On disable it restores the
 * values captured in Awake.
 */
using UnityEngine;

public class ShadowDistanceController: MonoBehaviour
{
    [Header("目标阴影距离")]
    public float targetShadowDistance = 100f;
    
    [Header("阴影近平面偏移")]
    public float targetShadowNearPlaneOffset = 2f;

    private float _defaultDistance;
    private float _defaultNearOffset;

    /// <summary>
    /// Awake runs before the first OnEnable, so the captured defaults are the values in place
    /// before this component applied anything.
    /// </summary>
    void Awake()
    {
        // 记录默认值
        _defaultDistance = QualitySettings.shadowDistance;
        _defaultNearOffset = QualitySettings.shadowNearPlaneOffset;
    }

    void OnEnable() => TryApply();
    void OnDisable() => TryRevert();

    void LateUpdate() => TryApply(); // 每帧重新应用设置

    void TryApply()
    {
        QualitySettings.shadowDistance = targetShadowDistance;
        QualitySettings.shadowNearPlaneOffset = targetShadowNearPlaneOffset;
    }

    void TryRevert()
    {
        QualitySettings.shadowDistance = _defaultDistance;
        QualitySettings.shadowNearPlaneOffset = _defaultNearOffset;
    }
}
