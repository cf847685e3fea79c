/*
 * Mesh effect that recolors a UI graphic's vertices along a gradient. ModifyMesh measures the
 * mesh's extent on the chosen axis and maps each vertex position to 0 at the minimum and 1 at the
 * maximum. It shifts that value by Offset, samples EffectGradient there and blends the sample into
 * the vertex color according to BlendMode.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>
    /// Used to apply a gradient to the vertices of a Unity UI Text.
    /// </summary>
    [AddComponentMenu("UI/Effects/TextGradient")]
    public class TextGradient : BaseMeshEffect
    {
        /// <summary>
        /// Multiply by default, which keeps the text's own color and scales it by the gradient.
        /// </summary>
        [SerializeField] private TextGradientBlend _blendMode = TextGradientBlend.Multiply;
        /// <summary>
        /// Black at 0 and white at 1 by default. On the vertical axis that puts black at the bottom
        /// edge, since UI y grows upward.
        /// </summary>
        [SerializeField] private Gradient _effectGradient = new Gradient()
        {
            colorKeys = new GradientColorKey[]
            {
                new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1)
            }
        };
        [SerializeField] private TextGradientType _gradientType = TextGradientType.Vertical;
        [SerializeField, Range(-1, 1)] private float _offset;
        
        /// <summary>
        /// Determine how the effect gradient will affect the colors of the graphic's text.
        /// </summary>
        public TextGradientBlend BlendMode { get { return _blendMode; } set { _blendMode = value; } }

        /// <summary>
        /// The color gradient to apply to the Text.
        /// </summary>
        public Gradient EffectGradient { get { return _effectGradient; } set { _effectGradient = value; } }

        /// <summary>
        /// The direction of the gradient effect.
        /// </summary>
        public TextGradientType GradientType { get { return _gradientType; } set { _gradientType = value; } }

        /// <summary>
        /// Adjust the linear offset of the gradient.
        /// </summary>
        public float Offset { get { return _offset; } set { _offset = value; } }
    
        public override void ModifyMesh(VertexHelper helper)
        {
            // Nothing is done while the component is inactive or the mesh is empty, which also
            // keeps vertices[0] below from being read on an empty list.
            if (!this.IsActive() || helper.currentVertCount == 0)
            {
                return;
            }

            List<UIVertex> vertices = new List<UIVertex>();
            // The triangle stream repeats shared corners, which does not change the bounds. It is
            // used only to find them; colors are written through the helper's own vertices.
            helper.GetUIVertexStream (vertices);

            int total = vertices.Count;

            switch (GradientType)
            {
                case TextGradientType.Horizontal:
                    float min_x = vertices[0].position.x;
                    float max_x = vertices[0].position.x;
                    float currentPosX = 0f;

                    // Index 0 seeded min and max, so the scan stops at 1. A value above the
                    // maximum cannot also be below the minimum, hence else-if.
                    for (int i = total - 1; i >= 1; i--)
                    {
                        currentPosX = vertices[i].position.x;
                        if (currentPosX > max_x)
                            max_x = currentPosX;
                        else if (currentPosX < min_x)
                            min_x = currentPosX;
                    }

                    float normalize_x = 1 / (max_x - min_x);
                    UIVertex v_x = new UIVertex();
                
                    for (int i = 0; i < helper.currentVertCount; i++)
                    {
                        helper.PopulateUIVertex (ref v_x, i);
                        // With min_x -20 and max_x 60, normalize_x is 0.0125, so a vertex at x 20
                        // samples at 0.5, or at 0.3 with Offset 0.2. A positive Offset thus moves
                        // the gradient toward the maximum side.
                        v_x.color = BlendColor(v_x.color, EffectGradient.Evaluate((v_x.position.x - min_x) * normalize_x - Offset));
                        // SetUIVertex writes the new color back into the mesh at the same index.
                        helper.SetUIVertex (v_x, i);
                    }
                    break;
                case TextGradientType.Vertical:
                    float min_y = vertices[0].position.y;
                    float max_y = vertices[0].position.y;
                    float currentPosY = 0f;

                    for (int i = total - 1; i >= 1; i--)
                    {
                        currentPosY = vertices[i].position.y;
                        if (currentPosY > max_y)
                            max_y = currentPosY;
                        else if (currentPosY < min_y)
                            min_y = currentPosY;
                    }

                    float normalize_y = 1 / (max_y - min_y);
                    UIVertex v_y = new UIVertex();

                    for (int i = 0; i < helper.currentVertCount; i++)
                    {
                        helper.PopulateUIVertex (ref v_y, i);
                        // Same mapping as the horizontal case, applied to y.
                        v_y.color = BlendColor(v_y.color, EffectGradient.Evaluate((v_y.position.y - min_y) * normalize_y - Offset));
                        helper.SetUIVertex (v_y, i);
                    }
                    break;
                // Any other gradient type leaves the mesh unchanged.
                default:
                    break;
            }
        }

        private Color BlendColor(Color colorA, Color colorB)
        {
            // Add sums the two colors per channel, Multiply scales them per channel, and any other
            // mode uses the gradient color alone. A white vertex multiplied by gray becomes gray.
            switch (BlendMode)
            {
                case TextGradientBlend.Add:
                    return colorA + colorB;
                case TextGradientBlend.Multiply:
                    return colorA * colorB;
                default:
                    return colorB;
            }
        }
    }
}
