/*
 * Loads skin group rows from the "ct_skin_ae_group" raw table into _skinGroupTable. It also builds
 * _skinAEGroupLookup, which maps each skin ID to the ID of the group that lists it. LoadData
 * clears the lookup before filling it, while group rows are appended to the list.
 */
using System.Collections.Generic;
using UniFramework.Utility;
using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 皮肤组合特效
	/// </summary>
	public partial class Config
	{
		public class CfgSkinAEGroup
		{
			public static List<Table> _skinGroupTable = new List<Table>(4);
			public static Dictionary<int, int> _skinAEGroupLookup = new Dictionary<int, int>();

			public class Table
			{
				public int Id;
				public string Name;
				public string NameLong;
				public string SkinGroupDesc;
				public string SkinTehuiDesc;
				public List<int> SkinIDs = new List<int>();
				public string Icon;
				public bool Show;
			}
			
			public static void LoadData()
			{
				if (_skinGroupTable == null)
				{
					_skinGroupTable = new List<Table>(4);
				}

				if (_skinAEGroupLookup == null)
				{
					_skinAEGroupLookup = new Dictionary<int, int>();
				}

				var roweJsons = LoadRawTable("ct_skin_ae_group");
				_skinAEGroupLookup.Clear();
				foreach (var json in roweJsons)
				{
					var data = json.Value;

					Table groupTable = new Table();
					groupTable.Id = data["ID"].StringToValue<int>();
					groupTable.Name = data["Name"];
					groupTable.NameLong = data["NameLong"];
					groupTable.SkinGroupDesc = data["SkinGroupDesc"];
					groupTable.SkinTehuiDesc = data["SkinTehuiDesc"];
					// SkinID is a '|'-separated list, so "101|102" gives SkinIDs [101, 102]; an
					// empty value leaves the group with no skins.
					var skinIdStr = data["SkinID"];
					// Show is true only for the exact value 1.
					groupTable.Show = data["Show"].StringToValue<int>() == 1;
					groupTable.SkinIDs.Clear();
					
					if (!string.IsNullOrEmpty(skinIdStr))
					{
						var skinIds = skinIdStr.Split('|');
						if (skinIds != null && skinIds.Length > 0)
						{
							for (int i = 0; i < skinIds.Length; i++)
							{
								var skinId = skinIds[i].StringToValue<int>();
								groupTable.SkinIDs.Add(skinId);
								// A skin listed in two groups keeps the first group's ID in the
								// lookup and logs an error. It still appears in the later group's
								// SkinIDs.
								if (!_skinAEGroupLookup.ContainsKey(skinId))
								{
									_skinAEGroupLookup.Add(skinId, groupTable.Id);
								}
								else
								{
									Debug.LogError($"{skinId} has duplicate group id ");
								}
							}
						}
					}

					groupTable.Icon = data["Icon"];
					_skinGroupTable.Add(groupTable);
				}
			}
		}
	}
}
