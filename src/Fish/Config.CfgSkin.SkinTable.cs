/*
 * Holds skin rows in the shared static _skinTables list and answers queries against it. Lookups by
 * skin ID scan the list from the start. A helper turns a packed source string into type and
 * parameter pairs. GetSkinTable and Contain can only find rows already present in _skinTables.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
	/// <summary>
	/// 皮肤配置
	/// </summary>
	public partial class Config
	{
		public partial class CfgSkin
		{
			public static List<SkinTable> _skinTables = new List<SkinTable>(1000);

			public class SkinTable
			{
				public int SkinID;
				public string Name;
				public string Theme;
				public string previewAtlas;
				public float ShowTime;
				public bool isNew;
				public string skinThemeIcon;
				public bool canRotation;
				public int SkinType;
				public string bgm;
				public string SdsType;
				public List<SourceInfo> SourceInfos;
				/// <summary>
				/// These initializers are the values a row keeps unless they are assigned after
				/// construction; for example, MaxScale and DefaultScale both start at 2.4.
				/// </summary>
				public int CrossFade = 1;
				public int CannonID1;
				public int CannonID2;
				public float MaxScale = 2.4f;
				public float DefaultScale = 2.4f;
				public Vector3 MaxPostion = new Vector3(0.14f, -3.5f, 0.12f);
				public Vector3 MaxRotationRoot = new Vector3(5f, 0f, 0f);
				public Vector3 MaxRotationRole = new Vector3(0f, 8f, 0f);
				public string SpecialProperty;
				public string GiftIconName;
				public bool IsDoubleSkin;
				public int DressFragmentsNumber;
				public int SkipEnterAnim;
				public float ShowUITime;
				public float PersonalOffsetX;
				public float PersonalRotateY;
				public bool SwitchState;
				public List<float> modelAdjustPortrait;
				public string BombVideo;
				public float PortraitRotationOffsetX;
				public float PortraitRotationOffsetY;

				/// <summary>
				/// True only when BombVideo holds a non-empty name, so both null and "" give false.
				/// </summary>
				public bool ShowBombVideo()
				{
					return !string.IsNullOrEmpty(BombVideo);
				}
			}

			public class SourceInfo
			{
				public int SourceType;
				public int SourceParam;
			}

			/// <summary>
			/// 解析皮肤获得
			/// </summary>
			public static List<SourceInfo> ParaseSource(string content)
			{
				// Null or empty input gives an empty list. Otherwise items are split on ';' and
				// each item on '_', so "1_200;3_5" yields {1, 200} and {3, 5}. Every item must
				// hold two integers around an underscore, and any parts after the second are
				// ignored.
				if (string.IsNullOrEmpty(content))
					return new List<SourceInfo>();
				
				List<SourceInfo> sourceInfos = new List<SourceInfo>();
				var sourceItems = content.Split(';');
				foreach (string sourceItem in sourceItems)
				{
					var ops = sourceItem.Split('_');
					SourceInfo sourceInfo = new SourceInfo();
					sourceInfo.SourceType = int.Parse(ops[0]);
					sourceInfo.SourceParam = int.Parse(ops[1]);
					sourceInfos.Add(sourceInfo);
				}
				return sourceInfos;
			}

			/// <summary>
			/// Linear scan in list order: the first row with a matching SkinID wins, and null means
			/// no match, with nothing logged.
			/// </summary>
			public static SkinTable GetSkinTable(int skinID)
			{
				for (int i = 0; i < _skinTables.Count; i++)
				{
					var table = _skinTables[i];
					if (table.SkinID == skinID)
						return table;
				}
				return null;
			}

			/// <summary>
			/// Same scan as GetSkinTable, but it reports only whether a match exists.
			/// </summary>
			public static bool Contain(int skinID)
			{
				for (int i = 0; i < _skinTables.Count; i++)
				{
					if (_skinTables[i].SkinID == skinID)
						return true;
				}

				return false;
			}
		}
	}
}
