/*
 * On Awake, publishes SceneShadowOffset to shaders as a global and to ShadowAdapt's shared sign.
 * Only ShadowAdapt's copy has its y doubled.
 */
using UnityEngine;

public class SetGlobalShadowOffset: MonoBehaviour
{
    private void Awake()
    {
        Shader.SetGlobalVector("_ShadowOffsetSign", SceneShadowOffset); 
        ShadowAdapt.shadowOffsetSign = SceneShadowOffset;
        ShadowAdapt.shadowOffsetSign.y *= 2; 

    }

    public Vector4 SceneShadowOffset = new Vector4(1, 1, 1, 1); 

}
