/*
 * Static UI helpers: a recursive child lookup by name, a builder that wraps a JSON string in a
 * TMsgBody as if it came from the server, and a formatter that shortens large numbers with the
 * units 万 (10,000) and 亿 (100,000,000).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public static class UITools
    {
        /// <summary>
        /// Tries parent.Find first, then searches each child's subtree depth-first in index order;
        /// returns the first match, or null if there is none.
        /// </summary>
        public static Transform GetChild(string name, Transform parent)
        {
            Transform trans = parent.Find(name);
            if (trans == null)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    Transform child = parent.GetChild(i);
                    trans = GetChild(name, child);
                    if (trans != null)
                    {
                        return trans;
                    }
                }
            }
            return trans;
        }

        public static TMsgBody SimulateServerMsgFromJsonStr(string msgstr, Type pType, string actionName)
        {
            TMsgBody tBody = new TMsgBody();
            tBody.ActionName = actionName;

            // The JSON is deserialized with LitJson into a BaseNetReadPackage, which is attached
            // as registerObj.
            BaseNetReadPackage netPackage = LitJson.JsonMapper.ToObject<BaseNetReadPackage>(msgstr);
            tBody.registerObj = netPackage;
            return tBody;
        }

        /// <summary>
        /// Only values above 10000 are shortened: 150000000 gives 15000万, 123000 gives 12.3万,
        /// 123456789 gives 1.23亿, 12345 gives 1.23万, and 10000 stays 10000.
        /// </summary>
        public static string ConvertNumberToFormatString(long num)
        {
            string numStr = num.ToString();
            if (num > 10000)
            {
                if (num % 100000000 == 0)
                {
                    numStr = string.Format("{0}亿", num / 100000000);
                }
                else if (num % 10000 == 0)
                {
                    numStr = string.Format("{0}万", num / 10000);
                }
                else if (num % 1000 == 0)
                {
                    numStr = string.Format("{0:f1}万", num / 10000f);
                }
                else if (num > 100000000)
                {
                    numStr = string.Format("{0:f2}亿", num / 100000000f);
                }
                else
                {
                    numStr = string.Format("{0:f2}万", num / 10000f);
                }
            }
            return numStr;
        }
    }
}
