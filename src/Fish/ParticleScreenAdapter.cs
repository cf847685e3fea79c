/*
 * Stretches an effect's scale once at start so it fills screens whose aspect differs from the
 * design size: 1136x640 in landscape or 640x1136 in portrait. Portrait handling applies when
 * either this component or View reports portrait.
 */
using UnityEngine;

namespace Fish
{
public class ParticleScreenAdapter : MonoBehaviour
{
    public bool IsPortrait = false;
    void Start()
    {
        if (IsPortrait || View.IsPortrait)
			ScaleRootPortrait();
        else
			ScaleRoot();
    }

    void Update()
    {
    }

    void ScaleRoot()
    {
        float width1 = Screen.width / (float)1136;
        float height1 = Screen.height / (float)640;
        // whr compares the screen's aspect with the design aspect; for example, 2436x1125 gives
        // 2.144/1.758 ≈ 1.22, so x is widened by 1.22. A narrower screen instead raises y by
        // 1/whr.
        float whr = width1 / height1;
        Vector3 scale = transform.localScale;
        if (whr >= 1)
            scale.x *= whr;
        else
            scale.y /= whr;
        transform.localScale = scale;
    }

	void ScaleRootPortrait()
	{

		if (IsPortrait)
			PortraitToPortrait ();
		else
			LandscapeToPortrait ();
	}

	void LandscapeToPortrait()
	{
		Vector3 scale = transform.localScale;
		// Converts an effect made for landscape into portrait by swapping the design aspect: x
		// shrinks by 640/1136 and y grows by 1136/640 before the usual aspect fit.
		float whr1 = 640f / 1136f;
		float whr2 = 1136f / 640f;

		scale.x *= whr1;
		scale.y *= whr2;
        
        float width1 = Screen.width / (float)640;
        float height1 = Screen.height / (float)1136;
        float whr = width1 / height1;
        if (whr >= 1)
            scale.x *= whr;
        else
            scale.y /= whr;
        transform.localScale = scale;
	}

	void PortraitToPortrait()
	{
		float width1 = Screen.width / (float)640;
		float height1 = Screen.height / (float)1136;
		float whr = width1 / height1;
		Vector3 scale = transform.localScale;
		if (whr >= 1)
			scale.x *= whr;
		else
			scale.y /= whr;

		// Then reduces the height by the share taken by 198 screen pixels; for example, on a
		// 1980-pixel-tall screen y is multiplied by 0.9.
		float whr2 = 1 - 198.0f / Screen.height;
		scale.y *= whr2;

		transform.localScale = scale;
	}
}
}
