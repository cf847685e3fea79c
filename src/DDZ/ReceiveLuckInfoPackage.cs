/*
 * Response shape carrying an integer code, an integer countdown and a single Reward.
 */
using DDZ.UI;
namespace DDZ{
    public class ReceiveLuckInfoPackage : BaseNetReadPackage{
        public ReceiveLuckInfoResult result{ get; set; }
    }

    public class ReceiveLuckInfoResult{
       public int code;
       public int countdown;
       public Reward reward;
    }
}
