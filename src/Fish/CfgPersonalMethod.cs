/*
 * Loads ct_personal_method into a static dictionary keyed by method id, holding each method's
 * description and action number. The dictionary is cleared first, and GetDecMethodTable returns
 * null for an unknown id.
 */
using System.Collections.Generic;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgPersonalMethod
		{	
		
			//lookup
			public static Dictionary<long, DecMethodTable> _decorationPathDic = new Dictionary<long, DecMethodTable>(10);
			
			//table info
			public class DecMethodTable
			{
				public long MethodId;
				public string MethodDesc;
				public int Action;
			}
			
			//load bytes data
			public static void LoadData()
			{
				if (null == _decorationPathDic)
					_decorationPathDic = new Dictionary<long, DecMethodTable>(10);

				var table = LoadRawTable("ct_personal_method", "Config");
				_decorationPathDic.Clear();
				foreach (var item in table)
				{
					var row = item.Value;

					var id = UniFramework.Utility.StringConvert.StringToValue<long>(row["id"]);
					var decTable = new DecMethodTable
					{
						MethodId = id,
						MethodDesc = row["desc"],
						Action = UniFramework.Utility.StringConvert.StringToValue<int>(row["action"]),
					};

					// A repeated id is ignored instead of making Add throw, so the first row for
					// an id is kept.
					if (!_decorationPathDic.ContainsKey(id))
						_decorationPathDic.Add(id, decTable);
				}
			}
			
			public static DecMethodTable GetDecMethodTable(long methodId)
			{
				if (_decorationPathDic.ContainsKey(methodId))
					return _decorationPathDic[methodId];
				return null;
			}
		}
	}
}
