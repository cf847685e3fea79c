namespace Fish
{
    /// <summary>
    /// How a GAction's progress runs over its duration.
    /// </summary>
    public enum EaseType
    {
        Linear,
        ExpoOut,
    }
}
