/// <summary>
/// Shadow priority levels, numbered 0 to 5.
/// </summary>
public enum ShadowPriority
{
    Default = 0,
    SelfShadow = 1,
    SelfShadow_02 = 2,
    SelfShadow_03 = 3,
    SelfShadowPerspective = 4,
    SmallGameRole = 5,
}
