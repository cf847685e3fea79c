/*
 * Holds the result of a sale as a status code and a tip string.
 */
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
    //邮轮出售羊信息包
    public class VillageOfAnchorSalePackage : BaseNetReadPackage
    {
        //服务器返回结果
        public VillageOfAnchorSaleResult result { get; set; }
    }
	
	public class VillageOfAnchorSaleResult
	{
		public int code{ get; set; }
		public string tips{ get; set; }
	}
}
