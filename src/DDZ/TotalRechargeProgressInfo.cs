/*
 * Read package that reports currentMoney, moneyBefore, the goal and a name, all as public fields.
 */
namespace DDZ
{
    public class TotalRechargeProgressPackage : BaseNetReadPackage
    {
        public TotalRechargeProgressResult result;


    }

    public class TotalRechargeProgressResult
    {
        public int currentMoney;
        public int goal;
        public int moneyBefore;
        public string name;
    }
}
