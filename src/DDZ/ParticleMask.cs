/*
 * Makes every particle system under this object draw only where the stencil buffer matches
 * StencilID. Each ParticleSystemRenderer gets its own copy of its material with stencil test
 * properties set. The systems, inactive ones included, are gathered on the first SetMaskStencil
 * call and reused after that. It pairs with a stencil writer such as ParticleParentMask that uses
 * the same StencilID.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace DDZ
{
    [ExecuteInEditMode]
    public class ParticleMask : MonoBehaviour
    {
        // 设置为mark  如果为parent 则设置为1
        public int StencilID = 1;

        private ParticleSystem[] particleSystems;

        private Material sharedMaterial;

        public void SetMaskStencil()
        {
            if (particleSystems == null)
            {
                particleSystems = GetComponentsInChildren<ParticleSystem>(true);
            }

            if (particleSystems != null)
            {
                for (int i = 0; i < particleSystems.Length; i++)
                {
                    ParticleSystemRenderer p = particleSystems[i].GetComponent<ParticleSystemRenderer>();

                    if (p != null)
                    {
                        //第一步：复制当前使用的材质
                        sharedMaterial = Instantiate(p.sharedMaterial);

                        //第二步：设置Mask的各种属性
                        sharedMaterial.SetFloat("_StencilComp", (float)CompareFunction.Equal);
                        sharedMaterial.SetFloat("_Stencil", StencilID);
                        sharedMaterial.SetFloat("_StencilOp", 0);
                        // Write mask 0 stops particles from changing the stencil buffer. Read mask
                        // 1 compares only the lowest bit, so StencilID 1 passes wherever that bit
                        // is set.
                        sharedMaterial.SetFloat("_StencilWriteMask", 0);
                        sharedMaterial.SetFloat("_StencilReadMask", 1);

                        //第三步：将这个材质赋值给p
                        p.sharedMaterial = sharedMaterial;
                    }
                }
            }
        }
    }
}
