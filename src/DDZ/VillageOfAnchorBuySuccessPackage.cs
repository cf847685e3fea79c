/*
 * Holds the result of a shop purchase. Its only data is feedCount, an integer count.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
    //邮轮商店购买成功仍信息包
    public class VillageOfAnchorBuySuccessPackage : BaseNetReadPackage
    {
        //服务器返回结果
        public VillageOfAnchorBuySuccessResult result { get; set; }
    }
	
	public class VillageOfAnchorBuySuccessResult
	{
		public int feedCount { get; set; }
	}
}
