using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    //微信聚宝信息包
    public class WXJBGiftInfoPackage : BaseNetReadPackage
    {
        //服务器返回结果
        public WXJBGiftInfo result { get; set; }
    }
}
