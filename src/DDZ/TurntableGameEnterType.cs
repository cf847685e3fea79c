/*
 * Ticket kinds: one-time (1) or counted over several uses (2).
 */
namespace DDZ
{
    public enum TurntableGameEnterType
    {
        Disposable = 1, // 一次性门票
        Cumulative = 2  // 累积次数门票
    }
}
