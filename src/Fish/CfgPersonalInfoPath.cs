/*
 * Loads ct_personal_info_path into a static dictionary of method entries keyed by id, clearing it
 * first. GetDecorationPathTable returns the entry, or null for an unknown id.
 */
using System.Collections.Generic;

namespace Fish
{	
	public partial class Config
	{
		public partial class CfgPersonalInfoPath
		{	
		
			//lookup
			public static Dictionary<long, DecorationPathTable> _decorationPathDic = new Dictionary<long, DecorationPathTable>(512);
			
			//table info
			public class DecorationPathTable
			{
				public long MethodId;
				public int MethodType;
				public string MethodDesc;
				public bool Jump;
			}
			
			//load bytes data
			public static void LoadData()
			{
				if (null == _decorationPathDic)
					_decorationPathDic = new Dictionary<long, DecorationPathTable>(512);

				var table = LoadRawTable("ct_personal_info_path", "Config");
				_decorationPathDic.Clear();
				foreach (var item in table)
				{
					var row = item.Value;

					var id = UniFramework.Utility.StringConvert.StringToValue<long>(row["id"]);
					// Jump is true only when the jump cell parses to exactly 1.
					var decTable = new DecorationPathTable
					{
						MethodId = id,
						MethodType = UniFramework.Utility.StringConvert.StringToValue<int>(row["type"]),
						MethodDesc = row["tag"],
						Jump = UniFramework.Utility.StringConvert.StringToValue<int>(row["jump"]) == 1,
					};

					// Rows that repeat an id are skipped rather than making Add throw, so the
					// first row for an id wins.
					if (!_decorationPathDic.ContainsKey(id))
						_decorationPathDic.Add(id, decTable);
				}
			}
			
			public static DecorationPathTable GetDecorationPathTable(long methodId)
			{
				if (_decorationPathDic.ContainsKey(methodId))
					return _decorationPathDic[methodId];
				return null;
			}
		}
	}
}
