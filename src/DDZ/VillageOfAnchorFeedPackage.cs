/*
 * Holds the result of a feed request: status code, tip, whether a sheep was added, experience and
 * the updated feed count.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
    //邮轮喂羊信息包
    public class VillageOfAnchorFeedPackage : BaseNetReadPackage
    {
        //服务器返回结果
        public VillageOfAnchorFeedResult result { get; set; }
    }
	
	public class VillageOfAnchorFeedResult
	{
		public int code{get;set;}
		public string tips{get;set;}
		public bool incrSheep{get;set;}
		public int exprience{get;set;}
		public int feedCount{get;set;}
	}
}
