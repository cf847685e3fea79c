/*
 * Holds a collection notice made of a tip string and a worth value, which is kept as a 64-bit
 * long.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
    //邮轮收集收信息包
    public class VillageOfAnchorCollectNoticePackage : BaseNetReadPackage
    {
        //服务器返回结果
        public VillageOfAnchorCollectNoticeResult result { get; set; }
    }
	
	public class VillageOfAnchorCollectNoticeResult
	{
		public string tips{ get; set; }
		public long worth{ get; set; }
	}
}
