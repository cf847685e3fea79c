/*
 * On Start, gives the attached MaskableGraphic its own material copy set to always pass the
 * stencil test and replace the stencil value with StencilID. This marks the pixels it covers for
 * ParticleMask particles that test for the same ID.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace DDZ
{
    [ExecuteInEditMode]
    public class ParticleParentMask : MonoBehaviour
    {

        public int StencilID = 1;

        void Start()
        {
            MaskableGraphic graphic = GetComponent<MaskableGraphic>();
            if (graphic != null)
            {
                graphic.material = new Material(graphic.material);
                graphic.material.SetFloat("_StencilComp", (float)CompareFunction.Always);
                graphic.material.SetFloat("_Stencil", StencilID);
                graphic.material.SetFloat("_StencilOp", (float)StencilOp.Replace);
            }
        }
    }
}
