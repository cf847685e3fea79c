/*
 * Blurs the camera image. It renders the source into a downsampled buffer, ping-pongs that buffer
 * with a second one for the set number of iterations, and writes the result out, passing the
 * shader a radius and a summed Gaussian weight.
 */
using UnityEngine;

namespace DDZ.UI
{
	public class GaussBlur : ScreenEffectBase
	{
		[Range(0.1f, 10)]
		public float _BlurRadius = 0.1f;

		[Range(0, 10)]
		public int downSample = 1;

		[Range(0, 10)]
		public int iteration = 1;

		public void OnRenderImage(RenderTexture src, RenderTexture dst)
		{

			if (Material)
			{
				// Each right shift halves the size, so a 1920x1080 source with downSample 1 gives
				// 960x540 buffers, and downSample 0 keeps full size.
				RenderTexture buffer0 = RenderTexture.GetTemporary(src.width >> downSample, src.height >> downSample, 0,
					src.format);
				RenderTexture buffer1 = RenderTexture.GetTemporary(src.width >> downSample, src.height >> downSample, 0,
					src.format);

				Material.SetFloat("_BlurRadius", _BlurRadius);
				Material.SetFloat("totalWeight", GetTotalWeight());
				Graphics.Blit(src, buffer0, Material);

				// Each iteration runs the material twice, so a frame costs 2 + 2 * iteration
				// passes, which is four with the default of one.
				for (int i = 0; i < iteration; i++)
				{
					Graphics.Blit(buffer0, buffer1, Material);
					Graphics.Blit(buffer1, buffer0, Material);
				}

				Graphics.Blit(buffer0, dst, Material);

				RenderTexture.ReleaseTemporary(buffer0);
				RenderTexture.ReleaseTemporary(buffer1);
			}
		}

		float GetWeight(float x, float y, float rho)
		{
			return Mathf.Exp(-(x * x + y * y) / (2 * rho * rho));
		}

		float GetTotalWeight()
		{
			float totalWeight = 0;
			float sigma = _BlurRadius / 3;
			// The integer grid runs from -(int)radius up to radius. A radius of 1.5 gives a 3x3
			// grid with sigma 0.5, while the default 0.1 gives only the centre sample, so
			// totalWeight is 1.
			for (int i = -(int)_BlurRadius; i <= _BlurRadius; i++)
			{
				for (int j = -(int)_BlurRadius; j <= _BlurRadius; j++)
				{
					float weight = GetWeight(i, j, sigma);
					totalWeight += weight;
				}
			}
			return totalWeight;
		}
	}
}
