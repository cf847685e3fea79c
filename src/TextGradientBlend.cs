/// <summary>
/// Gradient blend modes: override, add or multiply.
/// </summary>
public enum TextGradientBlend
{
    Override = 0,
    Add = 1,
    Multiply = 2,
}
