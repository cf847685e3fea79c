namespace DDZ.UI
{
    /// <summary>
    /// The state a gandengyan table hands its bottom bar and tip views, numbered as the other
    /// gandengyan tables pass it: 10 waiting, 198 paused while bankrupt, 199 quick start.
    /// </summary>
    public enum GDYDownStatus
    {
        Wait = 10,
        Pause = 198,
        Quickstart = 199,
    }
}
