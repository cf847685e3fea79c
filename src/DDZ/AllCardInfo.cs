namespace DDZ
{
    /// <summary>
    /// A card as the card-type rules read it: its readable rank ("3" ... "2", "joker", "JOKER"),
    /// whether it is a wild card, and the rank a wild card stands for.
    /// </summary>
    public class AllCardInfo
    {
        public string readableNum;
        public bool isLaizi;
        public string laiZiReadableNum;
    }
}
