/*
 * Declares an empty WelfarePackage, which adds only a constructor to its base. It also declares
 * the welfare list package, whose result is a list of entries, each with a type id, picture,
 * state, tips, count and countdown.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DDZ.UI;

namespace DDZ
{
	//任务列表
	public class WelfarePackage: BaseNetReadPackage
 	{
		public WelfarePackage()
		{
		}
	}
	
	//福利类活动列表
	public class WelfareListPackage : BaseNetReadPackage
	{
		//服务器返回结果
		public WelfareListResult result { get; set; }
	}

	//返回数据
	public class WelfareListResult
	{
		public List<WelfareListInfo> welfareList;
	}	

	public class WelfareListInfo
	{
		public string typeId{ get; set; }
		public string pic{ get; set; }
		public int state{ get; set; }
		public string tips{ get; set; }
		public int count{ get; set; }
		public int countDown{ get; set; }
	}	
}
