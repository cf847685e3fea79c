/*
 * Base for camera image effects. It requires a Camera, runs in edit mode, and gives subclasses a
 * Material built from the assigned shader, or null when none can be built.
 */
using UnityEngine;

namespace DDZ.UI
{
	[RequireComponent(typeof(Camera))]
	[ExecuteInEditMode]
	public class ScreenEffectBase : MonoBehaviour
	{
		public Shader shader;

		private Material material;

		protected Material Material
        {
            get
            {
				// Storing the result back means a null or unsupported shader clears the cached
				// material, and a changed shader produces a new one.
				material = CheckShaderAndCreatMat(shader, material);
				return material;
			 }
        }

        private Material CheckShaderAndCreatMat(Shader shader, Material material)
        {
			Material mat = null;
			if (shader != null && shader.isSupported)
            {
				if (!material || material.shader != shader)
                {
					// Assigns the parameter, which hides the field, so the new material is kept
					// only through the getter's assignment.
					material = new Material(shader)
					{
						hideFlags = HideFlags.DontSave,
					};
                }
				mat = material;
            }
			return mat;
        }
    }
}
