namespace DDZ
{
    /// <summary>
    /// Shared numbers of the super guandan table.
    /// </summary>
    public static class DDZSuperGuanEggCommon
    {
        /// <summary>
        /// A seat's double multiplier as DDZSuperGuanEggHeadPlayerInfo.JudgeJiabeiFunc reads it: 2 doubled, 4 super doubled.
        /// </summary>
        public enum DoubleType
        {
            Double = 2,
            Boom = 4
        }
    }
}
