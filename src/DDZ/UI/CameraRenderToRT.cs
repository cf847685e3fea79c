/*
 * Sends this object's camera output into a temporary render texture that a RawImage displays. The
 * texture is allocated on enable and released on disable, in edit mode as well as in play mode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	[ExecuteInEditMode]
	public class CameraRenderToRT : MonoBehaviour
	{
		public RawImage renderToImg = null;
		private Camera camera = null;
		private RenderTexture tempRT = null;
		private void Init()
		{
			if (renderToImg != null)
			{
				if(camera == null)
				{
					camera = this.GetComponent<Camera>();
				}
				if (tempRT == null)
				{
					// Sized to the camera's pixel width and height, with a 16-bit depth buffer and
					// an HDR colour format.
					tempRT = RenderTexture.GetTemporary(camera.pixelWidth / 1, camera.pixelHeight / 1, 16, RenderTextureFormat.DefaultHDR);
					camera.targetTexture = tempRT;
					renderToImg.texture = tempRT;
				}
			}
		}	
		
		private void ReleaseRT()
		{
			if (tempRT != null)
			{
				if (camera != null)
				{
					camera.targetTexture = null;
				}
				if (renderToImg != null)
				{
					renderToImg.texture = null;
				}
				// The camera and the image are detached first so that neither keeps pointing at
				// the released texture, and clearing tempRT lets the next Init allocate a fresh
				// one.
				RenderTexture.ReleaseTemporary(tempRT);
				tempRT = null;
			}
		}
		private void OnEnable()
		{
			Init();
		}
		private void OnDisable()
		{
			ReleaseRT();
		}
	}
}
