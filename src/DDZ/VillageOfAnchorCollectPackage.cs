/*
 * Holds a collection result: a status code, the gold change, a tip, a 64-bit worth and the number
 * of lottery draws remaining.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
    //邮轮收集收信息包
    public class VillageOfAnchorCollectPackage : BaseNetReadPackage
    {
        //服务器返回结果
        public VillageOfAnchorCollectResult result { get; set; }
    }
	
	public class VillageOfAnchorCollectResult
	{
		public int code{ get; set; }
		public int goldChange{ get; set; }
		public string tips{ get; set; }
		public long worth{ get; set; }
		public int remainLottery{ get; set; }
	}
}
