/*
 * Base class for camera effects that lazily builds a material from the shader field the first time
 * _Material is read. It returns null when the shader is unset or unsupported, and it retries on
 * every read while that holds. Materials are marked DontSave so they are not stored in the scene.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class PostEffectBase: MonoBehaviour
{
    public Shader shader;

    private Material _material;

    public Material _Material
    {
        get
        {
            // Once built, the material is reused even if the shader changes later.
            if (_material == null)
            {
                _material = GenerateMaterial(shader);
            }

            return _material;
        }
    }

    protected Material GenerateMaterial(Shader shader)
    {
        //如果shader为null返回空
        if (shader == null)
        {
            return null;
        }

        //如果shader不支持返回空
        if (shader.isSupported == false)
        {
            return null;
        }

        //上面都不满足就创建
        Material mat = new Material(shader);
        //材质不保存
        mat.hideFlags = HideFlags.DontSave;

        if (mat)
        {
            return mat;
        }

        return null;
    }
}
