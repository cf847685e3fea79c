namespace DDZ.UI
{
    /// <summary>
    /// The size of a played gandengyan bomb (playBombTypeId), numbered as the other gandengyan tables
    /// compare it when they pick the bomb voice: 2 four cards, 3 two, 4 three, 5 and up five or more.
    /// </summary>
    public enum GDYOutBombType
    {
        BoomFour = 2,
        BoomTwo = 3,
        BoomThree = 4,
        BoomFive = 5,
    }
}
