namespace DDZ
{
    /// <summary>Screen positions of the classic table's chairs (self, left, right), as JingdianManager gives them.</summary>
    public enum UVSChairConfig
    {
        TableOwner = 1001,
        LeftPlayer1 = 1002,
        RightPlayer2 = 1003,
    }
}
