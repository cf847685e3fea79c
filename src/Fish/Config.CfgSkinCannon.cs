/*
 * Loads cannon rows from the "ct_skin_cannon" raw table into the static _tables list and looks
 * them up by cannon ID. GetTable and Find use the same linear scan. On a miss, GetTable logs an
 * error while Find just answers false.
 */
using System.Collections.Generic;
using UniFramework.Utility;
using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 皮肤炮台表
	/// </summary>
	public partial class Config
	{
		public class CfgSkinCannon
		{
			public static List<Table> _tables = new List<Table>(1000);
			public class Table
			{
				public int CannonID;
				public List<int> AttackFrameList;
				public List<int> BufferFrameList;
				public bool IsHideGunBase;
				public int AudioType;
				public bool IsRotateNet;
				public bool hideFuryEffect;
				public bool isShowSpecialEffect;
				public int NormalFireMode;
				public int ShowNormalFireTime;
			}
			
			public static void LoadData()
			{
				if (_tables == null)
					_tables = new List<Table>(1000);

				var roweJsons = LoadRawTable("ct_skin_cannon");
				foreach (var json in roweJsons)
				{
					var data = json.Value;

					Table table = new Table();
					table.CannonID = data["cannon_id"].StringToValue<int>();
					// Frame lists are comma-separated integers.
					table.AttackFrameList = data["attack_frame"].StringToValueList<int>(',');
					table.BufferFrameList = data["buffer_frame"].StringToValueList<int>(',');
					// Flags are read two ways. hideGunBase and isRotateNet are true for any
					// non-zero value, while hideFuryEffect and isShowSpecialEffect need exactly 1.
					// So a cell value of 2 sets the first pair but not the second.
					table.IsHideGunBase = data["hideGunBase"].StringToValue<int>() != 0;
					table.AudioType = data["audioType"].StringToValue<int>();
					table.IsRotateNet = data["isRotateNet"].StringToValue<int>() != 0;
					table.hideFuryEffect = data["hideFuryEffect"].StringToValue<int>() == 1;
					table.isShowSpecialEffect = data["isShowSpecialEffect"].StringToValue<int>() == 1;
					table.NormalFireMode = data["normalFireMode"].StringToValue<int>();
					table.ShowNormalFireTime = data["showNormalFireTime"].StringToValue<int>();
					_tables.Add(table);
				}
			}

			/// <summary>
			/// The first matching row in list order wins. A miss logs an error and returns null, so
			/// callers that only test existence should use Find.
			/// </summary>
			public static Table GetTable(int cannonID)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					var table = _tables[i];
					if (table.CannonID == cannonID)
						return table;
				}

				Debug.LogError($"Not found CfgSkinCannon table : {cannonID}");
				return null;
			}

			public static bool Find(int cannonID)
			{
				for (int i = 0; i < _tables.Count; i++)
				{
					if (_tables[i].CannonID == cannonID)
						return true;
				}
				return false;
			}
		}
	}
}
