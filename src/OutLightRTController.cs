/*
 * On enable, asks the camera for a depth texture, takes a screen-sized temporary render texture,
 * and records a command buffer that clears the texture to black. The buffer then draws, with
 * outlineMaterial, every renderer under targetObject that carries an OutlineBreath component.
 * Before each draw it sets global outline texture, color, strength, speed and breath range from
 * that renderer's materials and component. Each OutlineBreath component is destroyed once
 * recorded. OnDisable returns the texture.
 */
using System.Collections.Generic;
using Serialize;
using UnityEngine;
using UnityEngine.Rendering;

public class OutLightRTController: PostEffectBase
{
    [HideInInspector]
    public RenderTexture renderTexture;
    public CommandBuffer commandBuffer;
    public Material outlineMaterial;

    private List<Renderer> rendererList;

    public Shader outlineShader;

    public GameObject targetObject;

    void OnEnable()
    {
        GetComponent<Camera>().depthTextureMode |= DepthTextureMode.Depth;
        
        rendererList = new List<Renderer>();
        
        // When outlineShader is unset, the method returns before creating the texture or the
        // command buffer. The draws use outlineMaterial, not this shader.
        if (outlineShader == null)
        {
            return;
        }

        // 创建新的RenderTexture
        if (renderTexture == null) renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 0);
        // Each enable builds a new command buffer.
        commandBuffer = new CommandBuffer();
        setCommandBuffer(commandBuffer, targetObject);
    }

    /// <summary>
    /// 释放纹理
    /// </summary>
    void OnDisable()
    {
        // The null check makes repeated disables, or a disable after an early return, skip the
        // release.
        if (renderTexture != null)
        {
            RenderTexture.ReleaseTemporary(renderTexture);
            renderTexture = null;
        }
    }
    

    void setCommandBuffer(CommandBuffer commandBuffer, GameObject target)
    {
        // 遍历target以及子物体上的所有Renderer
        List<Renderer> rendererList = new List<Renderer>();
        foreach (var renderer in target.GetComponentsInChildren<Renderer>())
        {
            rendererList.Add(renderer);
        }

        commandBuffer.SetRenderTarget(renderTexture);
        // Clears both depth and color, with color set to black.
        commandBuffer.ClearRenderTarget(true, true, Color.black);

        // 遍历目标对象上的所有Renderer，设置材质属性

        foreach (var renderer in rendererList)
        {
            var outLight = renderer.GetComponent<OutlineBreath>();
            if (outLight)
            {
                int index = 0;
                // index is the submesh index passed to DrawRenderer, so material slot i draws
                // submesh i. The globals are recorded into the buffer in order, so each draw sees
                // the values set just before it.
                foreach (var mat in renderer.sharedMaterials)
                {
                    // 设置材质属性
                    commandBuffer.SetGlobalTexture("_OUTLIGHT_TEXTURE", mat.GetTexture("_OutlightMap"));
                    commandBuffer.SetGlobalFloat("_OUTLIGHT_STRENGTH", outLight.outLightStrengh);
                    commandBuffer.SetGlobalFloat("_OUTLIGHT_SPEED", outLight.outlightBreathSpeed);
                    commandBuffer.SetGlobalColor("_OUTLIGHT_COLOR", mat.GetColor("_OutlightColor"));
                    commandBuffer.SetGlobalVector("OUT_LIGHT_BREATH", new Vector2(outLight.breathMinLight, outLight.breathMaxLight));

                    // 使用DrawRenderer方法绘制描边效果
                    commandBuffer.DrawRenderer(renderer, outlineMaterial, index);
                    index++;
                }
                // After the component is destroyed, a later enable finds no OutlineBreath on this
                // renderer and records no draw for it.
                Destroy(outLight);
            }
        }
    }

    void Update()
    {
    }
}
