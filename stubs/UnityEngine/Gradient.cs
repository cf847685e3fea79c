// Stand-in for UnityEngine.Gradient: colour and alpha keys and their evaluation.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        /// <summary>
        /// Returns the stored array, so editing one key in it changes this gradient, unlike Unity,
        /// which returns a copy and needs the whole array set back.
        /// </summary>
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };
        public GradientMode mode { get; set; }

        public Color Evaluate(float time)
        {
            Color c = Color.white;
            for (int i = 0; i < colorKeys.Length; i++)
            {
                if (i == colorKeys.Length - 1 || time <= colorKeys[i].time) { c = colorKeys[i].color; break; }
                if (time < colorKeys[i + 1].time)
                {
                    float t = (time - colorKeys[i].time) / (colorKeys[i + 1].time - colorKeys[i].time);
                    c = mode == GradientMode.Fixed ? colorKeys[i + 1].color : Color.Lerp(colorKeys[i].color, colorKeys[i + 1].color, t);
                    break;
                }
            }
            float a = 1f;
            for (int i = 0; i < alphaKeys.Length; i++)
            {
                if (i == alphaKeys.Length - 1 || time <= alphaKeys[i].time) { a = alphaKeys[i].alpha; break; }
                if (time < alphaKeys[i + 1].time)
                {
                    float t = (time - alphaKeys[i].time) / (alphaKeys[i + 1].time - alphaKeys[i].time);
                    a = Mathf.Lerp(alphaKeys[i].alpha, alphaKeys[i + 1].alpha, t);
                    break;
                }
            }
            c.a = a;
            return c;
        }
    }
}
