namespace DDZ
{
    /// <summary>
    /// The guan-egg opposite seat's states: seat states (seat.state), the table's call, double
    /// and play stages (stat.state) and the values UpdateState takes, numbered as the sibling
    /// seats and DDZGuanEggManager number them.
    /// </summary>
    public enum DDZTableStatus
    {
        EggWait = 0,
        DDZHu = 0,
        DDZLoss = 20,
        DDZWatch = 30,
        DDZPlay = 30,
        EggCall = 15,
        EggDouble = 18,
        EggPlay = 20,
        EggDealCard = 199,
    }
}
