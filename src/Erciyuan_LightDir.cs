/*
 * Each frame, writes the object's forward and right axes as unit vectors into two vector
 * properties of its renderer's shared material, so the shader can orient lighting to the
 * character. Start caches the transform and the material. If either the renderer or the material
 * is missing, an error is logged and Update does nothing.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Erciyuan_LightDir: MonoBehaviour
{
    /// <summary>
    /// This is the shared material asset, so every renderer using it receives the same values.
    /// </summary>
    private Material _sharedMaterial;
    private Transform _transform;

    void Start()
    {
        _transform = transform;
        Renderer rend = GetComponent<Renderer>();
        
        if (rend == null)
        {
            Debug.LogError("未找到Renderer组件，请确保物体拥有MeshRenderer/SkinnedMeshRenderer！");
            return;
        }

        // 使用共享材质
        _sharedMaterial = rend.sharedMaterial;
        
        if (_sharedMaterial == null)
        {
            Debug.LogError("未找到有效材质，请检查物体材质槽位！");
        }
    }

    void Update()
    {
        if (_sharedMaterial == null) return;

        // 获取物体朝向并归一化
        Vector3 forwardDirection = _transform.forward;
        Vector3 rightDirection = _transform.right;

        // 设置材质属性（使用四分量向量）
        _sharedMaterial.SetVector(
            "_CharacterForward", 
            forwardDirection.normalized
        );
        
        _sharedMaterial.SetVector(
            "_CharacterRight", 
            rightDirection.normalized
        );
    }
}
