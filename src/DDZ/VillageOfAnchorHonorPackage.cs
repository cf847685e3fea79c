/*
 * Holds an honor ranking for one anchor. It gives the rank type as a string and a list of entries,
 * each with a user id, a score, a name and a rank.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
namespace DDZ
{
    //荣誉排行
    public class VillageOfAnchorHonorPackage : BaseNetReadPackage
    {
        //服务器返回结果
        public VillageOfAnchorHonorResult result { get; set; }
    }
	
	//返回数据
	public class VillageOfAnchorHonorResult
	{
		public int anchorId{ get; set; }
		public string rankType { get; set; }
		/// <summary>
		/// Unlike its sibling members, rankList is a public field rather than a property.
		/// </summary>
		public List<VillageOfAnchorHonorInfo> rankList;
	}
	
	public class VillageOfAnchorHonorInfo
	{
		public long userId{ get; set; }
		public long score{ get; set; }
		public string name{ get; set; }
		public int rank{ get; set; }
	}	
}
