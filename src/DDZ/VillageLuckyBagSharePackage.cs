/*
 * Holds the outcome of claiming a lucky bag, given as an isOK integer, an error message and the
 * bag type id.
 */
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	// 领取福袋
	public class VillageLuckyBagSharePackage : BaseNetReadPackage
	{
		// 服务器返回结果
		public VillageLuckyBagShareResult result { get; set; }
	}  
	
	// 返回数据
	public class VillageLuckyBagShareResult
	{
		public int isOK{ get; set; }
		public string errMsg{ get; set; }
        public string typeId{ get; set; }  //类型
	}
}
