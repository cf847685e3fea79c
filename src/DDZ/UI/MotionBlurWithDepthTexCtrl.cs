/*
 * Camera image effect that turns on the depth texture while enabled and passes a blur size to its
 * material when blitting each frame.
 */
using UnityEngine;

namespace DDZ.UI
{
	public class MotionBlurWithDepthTexCtrl : ScreenEffectBase
	{
		const string _BlurSize = "_BlurSize";
		[Range(0.0f, 10.0f)]
		public float blurSize = 0.5f;

		Matrix4x4 preViewMatrix;
		private Camera myCamera;
		public Camera MyCamera
		{
			get
			{
				if(null == myCamera)
				{
					myCamera = GetComponent<Camera>();
				}
				return myCamera;
			}
		}

		void OnEnable()
		{
			MyCamera.depthTextureMode |= DepthTextureMode.Depth;
			preViewMatrix = MyCamera.projectionMatrix * MyCamera.worldToCameraMatrix;
		}
		private void OnDisable()
		{
			// Clears only the Depth bit, so any other depth texture modes set elsewhere stay on.
			MyCamera.depthTextureMode &= ~DepthTextureMode.Depth;
		}
		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			if (Material)
			{
				Material.SetFloat(_BlurSize, blurSize);
				Graphics.Blit(source, destination, Material);
			}
			else
			{
				// Without a material the frame is copied unchanged, so the destination is still
				// filled.
				Graphics.Blit(source, destination);
			}
		}
	}
}
