/*
 * Sweeps a glow texture across a UI Image. A material using the LightBurst shader receives the
 * glow texture and color, and each frame the x offset of _GlowUV moves from 0.5 to -0.5 over
 * glowTime seconds. InvokeRepeating restarts the sweep every glowTime + intervalTime seconds, so
 * values of 1 and 1 give a 1 s sweep followed by a 1 s pause.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
public class ImageGlow : MonoBehaviour {
	public  Color color = Color.white;
	public  float glowTime = 1;
	public  float intervalTime = 1;
	public  Texture glowImage;
	CanvasRenderer imageRenderer;
	Image image;
	Material material;
	MaterialPropertyBlock materialPropertyBlock;
	float alpha;
	float timer = 0;

	// Use this for initialization
	void Start () {
		InitMaterial ();
		InvokeRepeating("RepeatGlow", 0, glowTime + intervalTime);		
	}

	void InitMaterial()
	{
		image = GetComponent<Image> ();
		if (image == null)
			return;
		material = new Material(Shader.Find("UI/Effect/LightBurst"));
		if (material == null)
			return;
		
		image.material = material;
		material.SetTexture("_GlowTex", glowImage);
		material.SetColor("_GlowColor", color);
	}

	void Update () {
		if (material == null)
			return;
		
		// Once timer passes glowTime, the sweep holds still until RepeatGlow resets it.
		if (timer > glowTime)
			return;

		timer += Time.deltaTime;
		alpha = timer / glowTime;

		// alpha 0 gives an offset of 0.5 and alpha 1 gives -0.5, so the glow crosses the image
		// once per sweep.
		Vector4 p = new Vector4(-(alpha - 0.5f), 0, 0, 0);
		material.SetVector("_GlowUV", p);
	}

	void RepeatGlow()
	{
		timer = 0;
	}
}
}
