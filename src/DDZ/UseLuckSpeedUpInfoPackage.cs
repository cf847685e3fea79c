/*
 * Response shape carrying an integer code, a countdown and itemRemain, the remaining quantity of
 * an item.
 */
using DDZ.UI;
namespace DDZ{
    public class UseLuckSpeedUpInfoPackage : BaseNetReadPackage{
        public UseLuckSpeedUpInfoResult result{ get; set; }
    }

    public class UseLuckSpeedUpInfoResult{
       public int code;
       public int countdown;
       public int itemRemain;//道具剩余数量
       
    }
}
