/*
 * Loads ct_sds_xianding_gift rows, each a hero image name with a list of position numbers, and
 * finds a row by that name. LoadData appends one SdsXianDingGiftTable per raw row to the static
 * list, using StringToFloatList to split HeroImagePos on '/'. GetSdsGiftTable scans that same
 * list, so it only finds rows after LoadData has run.
 */
using QFramework;
using System;
using System.Collections.Generic;
using UnityEngine;
using UniFramework.Utility;
using UniFramework.Event;
using System.Globalization;

namespace Fish
{
    public partial class Config
    {
        #region 数据库配置表CfgSdsXianDingGift
        public class CfgSdsXianDingGift
        {
            public class SdsXianDingGiftTable
            {
                public string HeroImageName;              
                public List<float> HeroImagePos;              
            }

            //----------------------------------------------------------------------------------------------
            public static void LoadData()
            {
                //清空数据
                if (_sdsGiftTables == null)
                    _sdsGiftTables = new List<SdsXianDingGiftTable>(1000);

                var dict = LoadRawTable("ct_sds_xianding_gift", "Config");
                foreach (var pair in dict)
                {
                    var row = pair.Value;
                    SdsXianDingGiftTable table = new SdsXianDingGiftTable();
                    table.HeroImageName = row["HeroImageName"];
                    // HeroImagePos must be slash-separated numbers. The list length follows the
                    // cell and is not fixed.
                    table.HeroImagePos = StringToFloatList(row["HeroImagePos"],'/');                    
                    //添加到列表
                    _sdsGiftTables.Add(table);
                }
            }

            /// <summary>
            /// Splits on the given separator and parses every part with the invariant culture;
            /// "120.5/-30" with '/' gives [120.5, -30]. Any empty part, including an empty cell,
            /// throws FormatException.
            /// </summary>
            public static List<float> StringToFloatList(string str, char separator)
            {
                List<float> floatList = new List<float>();
                string[] stringParts = str.Split(separator);
                foreach (string part in stringParts)
                {
                    floatList.Add(float.Parse(part, CultureInfo.InvariantCulture));
                }
                return floatList;
            }

            public static List<SdsXianDingGiftTable> _sdsGiftTables = new List<SdsXianDingGiftTable>(1000);
            /// <summary>
            /// Compares names with case-sensitive string equality and returns the first match. A
            /// miss is logged and returns null.
            /// </summary>
            public static SdsXianDingGiftTable GetSdsGiftTable(string HeroImageName)
            {
                for (int i = 0; i < _sdsGiftTables.Count; i++)
                {
                    var sdsGiftTable = _sdsGiftTables[i];
                    if (sdsGiftTable.HeroImageName == HeroImageName)
                        return sdsGiftTable;
                }

                Debug.LogError("Not found ct_sds_xianding_gift table : " + HeroImageName);
                return null;
            }
        }
        #endregion
    }
}
