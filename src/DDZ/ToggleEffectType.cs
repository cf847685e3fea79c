namespace DDZ
{
    /// <summary>
    /// Multiplier marks: the special settlement's multiType (0 plain, 1 spring, as the other
    /// settlements set it) and a seat's double choice (2 double, 4 super double, as the head
    /// panels test it).
    /// </summary>
    public enum ToggleEffectType
    {
        Gray = 0,
        chuntian = 1,
        jiabei = 2,
        supperjiabei = 4,
    }
}
