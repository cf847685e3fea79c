/// <summary>
/// Gradient direction: horizontal (0) or vertical (1).
/// </summary>
public enum TextGradientType
{
    Horizontal = 0,
    Vertical = 1,
}
