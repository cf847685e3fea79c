using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    //微信聚宝使用结果信息包
    public class WXJBUsingInfoPackage : BaseNetReadPackage
    {
        //服务器返回结果
        public WXJBUsingInfo result { get; set; }
    }
}
