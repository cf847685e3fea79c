/*
 * Imitates a directional light by writing this object's direction, colour and intensity into
 * custom shader properties on every material of the listed renderers. This happens every frame
 * and, because of ExecuteInEditMode, in the editor too. Disabling the component zeroes the
 * intensity property on those materials.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CustomDirectionalLight : MonoBehaviour
{
    public Color lightColor = Color.white;
    public float lightIntensity = 1.0f;
    public List<Renderer> affectedObjects = new List<Renderer>(); // 受影响的渲染器组件列表
    public float gizmoLength = 5f; // 显示方向线的长度

    void Update()
    {
        UpdateAffectedObjects();
    }

    void OnValidate()
    {
    }

    void OnDisable()
    {
        SetLightIntensityToZero();
    }

    public void UpdateAffectedObjects()
    {
        if (affectedObjects != null)
        {
            foreach (var renderer in affectedObjects)
            {
                if (renderer != null)
                {
                    // sharedMaterials are the material assets themselves, so any other renderer
                    // using the same material also receives these values.
                    foreach (Material material in renderer.sharedMaterials)
                    {
                        if (material != null)
                        {
                            // The negated forward vector points toward the light; a light facing
                            // straight down (0,-1,0) writes (0,1,0).
                            material.SetVector("_CustomLightDirection", -transform.forward.normalized); // 使用光的方向向量
                            material.SetColor("_CustomLightColor", lightColor); // 设置光的颜色
                            material.SetFloat("_CustomLightIntensity", lightIntensity); // 设置光的强度
                        }
                    }
                }
            }
        }
    }

    void SetLightIntensityToZero()
    {
        foreach (var renderer in affectedObjects)
        {
            if (renderer != null)
            {
                foreach (Material material in renderer.sharedMaterials)
                {
                    if (material != null)
                    {
                        material.SetFloat("_CustomLightIntensity", 0); // 设置光的强度
                    }
                }
            }
        }
    }
}
