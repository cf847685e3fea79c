/*
 * Switches the "Always" shader pass on every material of this object's SkinnedMeshRenderer to
 * match useShadow. It applies the setting in Start and again whenever Update sees the flag change.
 */
using UnityEngine;

public class ShadowPassOnOff : MonoBehaviour
{
    private bool _lastValue;
    public bool useShadow;

    void Awake()
    {
        _lastValue = useShadow;
    }

    void Start()
    {
        SetShaderPass();
    }

    void Update()
    {
        if (_lastValue != useShadow)
        {
            _lastValue = useShadow;
            SetShaderPass();
        }
    }

    void SetShaderPass()
    {
        var skin = GetComponent<SkinnedMeshRenderer>();
        if (skin == null) return;

        // Renderer.materials gives this renderer its own material instances, so shared materials
        // are not changed.
        var mats = skin.materials;
        for (int i = 0; i < mats.Length; i++)
        {
            mats[i].SetShaderPassEnabled("Always", useShadow);
        }
    }
}
