/*
 * Extension methods for reading LitJson JsonData trees in two styles. The strict family (getX,
 * getXOn, TryGetX) addresses a node by a dot-separated path resolved through
 * splitPathThenGetJsonData. It accepts only matching JSON types, with limited numeric widening,
 * and on a mismatch either throws InvalidOperationException or logs an error. The lenient family
 * (Get and the GetX overloads taking params keys) walks one key per argument and converts whatever
 * it finds, falling back to 0, false, an empty string or a default value instead of failing.
 * ToJsonTrue and WriteJsonPublic serialize a tree recursively with a non-validating writer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Linq;
using System.Resources;
using System.IO;
using LitJson;
using UnityEngine;
using DDZ.Bridge;

namespace DDZ.Bridge
{
    public static class LitJsonEX
    {
        /// <summary>
        /// A missing key gives false and a null out value instead of an exception, which lets both
        /// path walkers stop quietly at the first absent key.
        /// </summary>
        public static bool TryGetValue(this JsonData jsonData, string key_, out JsonData jsonDataOut_)
        {
            if (jsonData.ContainsKey(key_))
            {
                jsonDataOut_ = jsonData[key_];
                return true;
            }
            else
            {
                jsonDataOut_ = null;
                return false;
            }
        }

        #region Json 读取 指定 类型 的 数据 / 出错 自动打印
        /// <summary>
        /// Feeds the error messages of the getXOn methods; "NULL" means the path did not resolve,
        /// which differs from a node whose type is None.
        /// </summary>
        public static string GetJsonTypeStrOn(this JsonData jsonData, string path_)
        {
            JsonData tempJsonData = splitPathThenGetJsonData(jsonData, path_);
            if (tempJsonData == null)
            {
                return "NULL";
            }
            return tempJsonData.GetJsonTypeStr();
        }

        public static string GetJsonTypeStr(this JsonData jsonData)
        {
            if (jsonData.GetJsonType() == JsonType.Object) { return "Object"; }
            else if (jsonData.GetJsonType() == JsonType.Array) { return "Array"; }
            else if (jsonData.GetJsonType() == JsonType.String) { return "String"; }
            else if (jsonData.GetJsonType() == JsonType.Int) { return "Int"; }
            else if (jsonData.GetJsonType() == JsonType.Long) { return "Long"; }
            else if (jsonData.GetJsonType() == JsonType.Double) { return "Double"; }
            else if (jsonData.GetJsonType() == JsonType.Boolean) { return "Boolean"; }
            // Reached for JsonType.None and any type not listed above.
            return "NONE";
        }

        /// <summary>
        /// Resolves a path such as "user.coin" to root["user"]["coin"], one object key per segment.
        /// A key containing a dot cannot be addressed, and segments are used as property names, not
        /// array indexes. Any missing segment gives null.
        /// </summary>
        public static JsonData splitPathThenGetJsonData(this JsonData jsonData, string path_)
        {
            string[] pathArr;
            if (path_.Contains("."))
            {
                pathArr = path_.Split('.');
            }
            else
            {
                pathArr = new string[] { path_ };
            }

            JsonData tempData = jsonData;
            JsonData tempData2;
            string tempKey;
            for (int i = 0; i < pathArr.Length; i++)
            {
                tempKey = pathArr[i];
                // The null check covers a key whose stored value is null, so a deeper segment
                // under it returns null rather than being looked up on nothing.
                if (tempData != null && tempData.TryGetValue(tempKey, out tempData2))
                {
                    tempData = tempData2; tempData2 = null;
                }
                else
                {
                    return null;
                }
            }
            return tempData;
        }

        /// <summary>
        /// Strict conversion of a node already in hand: Double is returned as is and Int and Long
        /// are widened. Every other type, numeric text included, throws with the actual type in the
        /// message.
        /// </summary>
        public static double getDouble(this JsonData jsonData)
        {
            JsonType tType = jsonData.GetJsonType();
            if (tType == JsonType.Double) return jsonData.GetDouble();
            else if (tType == JsonType.Int) return jsonData.GetInt();
            else if (tType == JsonType.Long) return ((IJsonWrapper)jsonData).GetLong();
            throw new System.InvalidOperationException("ERROR : getDouble 不是 数值 类型 " + jsonData.GetJsonTypeStr());
        }

        /// <summary>
        /// Accepts Long and Int only; a Double such as 3.0 throws even though it holds a whole
        /// number.
        /// </summary>
        public static long getLong(this JsonData jsonData)
        {
            JsonType tType = jsonData.GetJsonType();
            if (tType == JsonType.Long) return ((IJsonWrapper)jsonData).GetLong();
            else if (tType == JsonType.Int) return jsonData.GetInt();
            throw new System.InvalidOperationException("ERROR : getLong 不是 整数 类型 " + jsonData.GetJsonTypeStr());
        }

        /// <summary>
        /// Accepts only Int, so a Long node throws even when its value would fit in an int.
        /// </summary>
        public static int getInt(this JsonData jsonData)
        {
            if (jsonData.GetJsonType() == JsonType.Int) return jsonData.GetInt();
            throw new System.InvalidOperationException("ERROR : getInt 不是 整数 类型 " + jsonData.GetJsonTypeStr());
        }

        public static bool getBool(this JsonData jsonData)
        {
            if (jsonData.GetJsonType() == JsonType.Boolean) return ((IJsonWrapper)jsonData).GetBoolean();
            throw new System.InvalidOperationException("ERROR : getBool 不是 布尔 类型 " + jsonData.GetJsonTypeStr());
        }

        public static string getString(this JsonData jsonData)
        {
            if (jsonData.GetJsonType() == JsonType.String) return jsonData.GetString();
            throw new System.InvalidOperationException("ERROR : getString 不是 字符串类型 类型 " + jsonData.GetJsonTypeStr());
        }

        /// <summary>
        /// Throws when TryGetBoolean fails; the message names the path and either the node's actual
        /// type or "NULL" when the path is missing. The other getXOn methods, except getStringOn,
        /// follow the same pattern.
        /// </summary>
        public static bool getBoolOn(this JsonData jsonData, string path_)
        {
            bool tempBool;
            if (jsonData.TryGetBoolean(path_, out tempBool))
            {
                return tempBool;
            }
            else
            {
                throw new System.InvalidOperationException("ERROR : getBoolOn " + path_ + " 不是 bool 类型 " + jsonData.GetJsonTypeStrOn(path_));
            }
        }

        /// <summary>
        /// Returns false without logging when the path is missing, but logs an error with the
        /// node's JSON text when the node exists with another type; a string "true" is not
        /// accepted.
        /// </summary>
        public static bool TryGetBoolean(this JsonData jsonData, string path_, out bool bool_)
        {
            JsonData tempData = jsonData.splitPathThenGetJsonData(path_);
            if (tempData == null)
            {
                bool_ = false;
                return false;
            }
            if (tempData.GetJsonType() != JsonType.Boolean)
            {
                Debug.LogError("TryGetInt Not Boolean ->  " + path_ + " : " + tempData.ToJson() + "[" + tempData.GetJsonTypeStr() + "]");
                bool_ = false;
                return false;
            }
            bool_ = ((IJsonWrapper)tempData).GetBoolean();
            return true;
        }

        public static int getIntOn(this JsonData jsonData, string path_)
        {
            int tempInt;
            if (jsonData.TryGetInt(path_, out tempInt))
            {
                return tempInt;
            }
            else
            {
                throw new System.InvalidOperationException("ERROR : getIntOn " + path_ + " 不是 int 类型 " + jsonData.GetJsonTypeStrOn(path_));
            }
        }

        /// <summary>
        /// Same contract as TryGetBoolean, accepting only JsonType.Int nodes.
        /// </summary>
        public static bool TryGetInt(this JsonData jsonData, string path_, out int int_)
        {
            JsonData tempData = jsonData.splitPathThenGetJsonData(path_);
            if (tempData == null)
            {
                int_ = 0;
                return false;
            }
            if (tempData.GetJsonType() != JsonType.Int)
            {
                Debug.LogError("TryGetInt Not Int ->  " + path_ + " : " + tempData.ToJson() + "[" + tempData.GetJsonTypeStr() + "]");
                int_ = 0;
                return false;
            }
            int_ = tempData.GetInt();
            return true;
        }

        public static double getDoubleOn(this JsonData jsonData, string path_)
        {
            double tempDouble;
            if (jsonData.TryGetDouble(path_, out tempDouble))
            {
                return tempDouble;
            }
            else
            {
                throw new System.InvalidOperationException("ERROR : getDoubleOn " + path_ + " 不是 Double 类型 " + jsonData.GetJsonTypeStrOn(path_));
            }
        }

        /// <summary>
        /// Accepts Double, Long and Int nodes and widens the integer types, so {"v": 5} yields 5.0;
        /// strings are rejected and logged.
        /// </summary>
        public static bool TryGetDouble(this JsonData jsonData, string path_, out double double_)
        {
            JsonData tempData = jsonData.splitPathThenGetJsonData(path_);
            if (tempData == null)
            {
                double_ = 0;
                return false;
            }
            var tType = tempData.GetJsonType();
            if (tType == JsonType.Double)
            {
                double_ = tempData.GetDouble();
                return true;
            }
            else if (tType == JsonType.Long)
            {
                double_ = ((IJsonWrapper)tempData).GetLong();
                return true;
            }
            else if (tType == JsonType.Int)
            {
                double_ = tempData.GetInt();
                return true;
            }
            Debug.LogError("TryGetInt Not Double ->  " + path_ + " : " + tempData.ToJson() + "[" + tempData.GetJsonTypeStr() + "]");
            double_ = 0;
            return false;
        }

        public static long getLongOn(this JsonData jsonData, string path_)
        {
            long tempLong;
            if (jsonData.TryGetLong(path_, out tempLong))
            {
                return tempLong;
            }
            else
            {
                throw new System.InvalidOperationException("ERROR : getLongOn " + path_ + " 不是 Long 类型 " + jsonData.GetJsonTypeStrOn(path_));
            }
        }

        /// <summary>
        /// Accepts Long and Int nodes; a Double node is rejected and logged rather than truncated.
        /// </summary>
        public static bool TryGetLong(this JsonData jsonData, string path_, out long long_)
        {
            JsonData tempData = jsonData.splitPathThenGetJsonData(path_);
            if (tempData == null)
            {
                long_ = 0;
                return false;
            }
            var tType = tempData.GetJsonType();
            if (tType == JsonType.Long)
            {
                long_ = ((IJsonWrapper)tempData).GetLong();
                return true;
            }
            else if (tType == JsonType.Int)
            {
                long_ = tempData.GetInt();
                return true;
            }
            Debug.LogError("TryGetInt Not Long ->  " + path_ + " : " + tempData.ToJson() + "[" + tempData.GetJsonTypeStr() + "]");
            long_ = 0;
            return false;

        }

        /// <summary>
        /// Unlike the other getXOn methods, returns null instead of throwing when the path is
        /// missing or not a string, so callers must check for null.
        /// </summary>
        public static string getStringOn(this JsonData jsonData, string path_)
        {
            string tempString;
            if (jsonData.TryGetString(path_, out tempString))
            {
                return tempString;
            }
            else
            {
                return null;
            }
        }

        public static bool TryGetString(this JsonData jsonData, string path_, out string string_)
        {
            JsonData tempData = jsonData.splitPathThenGetJsonData(path_);
            if (tempData == null)
            {
                string_ = null;
                return false;
            }
            if (tempData.GetJsonType() != JsonType.String)
            {
                Debug.LogError("TryGetInt Not String ->  " + path_ + " : " + tempData.ToJson() + "[" + tempData.GetJsonTypeStr() + "]");
                string_ = null;
                return false;
            }
            string_ = tempData.GetString();
            return true;
        }
        #endregion

        /// <summary>
        /// Serializes the whole tree through WriteJsonPublic with the writer's validation off, so
        /// the writer does not check the order of its start, end and property-name calls. The
        /// JsonData itself is passed as the root node.
        /// </summary>
        public static string ToJsonTrue(this JsonData jsonData)
        {
            StringWriter sw = new StringWriter();

            jsonData.WriteJsonPublic(jsonData, new JsonWriter(sw) { Validate = false });

            string json = sw.ToString();
            sw.Close();
            sw.Dispose();
            return json;
        }
        /// <summary>
        /// Writes a node recursively; the receiver is only used to make the recursive calls, and
        /// obj is the node written. The type tests run in a fixed order and the first match
        /// returns, so a node that is none of these (type None) writes nothing at all.
        /// </summary>
        public static void WriteJsonPublic(this JsonData jsonData, IJsonWrapper obj, JsonWriter writer)
        {
            if (obj == null)
            {
                writer.Write(null);
                return;
            }

            if (obj.IsString)
            {
                writer.Write(obj.GetString());
                return;
            }

            if (obj.IsBoolean)
            {
                writer.Write(obj.GetBoolean());
                return;
            }

            if (obj.IsDouble)
            {
                writer.Write(obj.GetDouble());
                return;
            }

            if (obj.IsInt)
            {
                writer.Write(obj.GetInt());
                return;
            }
            if (obj.IsLong)
            {
                writer.Write(obj.GetLong());
                return;
            }

            if (obj.IsArray)
            {
                writer.WriteArrayStart();
                // Relies on JsonData enumerating its array elements; each element goes through
                // this same method, so nested arrays and objects recurse to any depth.
                foreach (IJsonWrapper fInst in obj as IEnumerable)
                {
                    jsonData.WriteJsonPublic(fInst, writer);
                }
                writer.WriteArrayEnd();
                return;
            }

            if (obj.IsObject)
            {
                writer.WriteObjectStart();

                // Object members are read through IDictionary and written key first, then value,
                // in the dictionary's enumeration order.
                foreach (DictionaryEntry entry in obj as IDictionary)
                {
                    writer.WritePropertyName((string)entry.Key);
                    jsonData.WriteJsonPublic((IJsonWrapper)entry.Value, writer);
                }
                writer.WriteObjectEnd();
                return;
            }
        }




        /// <summary>
        /// json数据快速取数据
        /// </summary>
        public static JsonData Get(this JsonData json, params string[] pathorkey)
        {
            JsonData jsonData = json;
            // Unlike splitPathThenGetJsonData, each argument is one key and is not split on dots.
            // Get(root, "a", "b") matches root["a"]["b"], while Get(root, "a.b") looks for a key
            // literally named "a.b". A null root or no keys gives null.
            if (json == null || pathorkey == null || pathorkey.Length == 0)
            {
                return null;
            }
            int length = pathorkey.Length;
            for (int i = 0; i < length; i++)
            {
                string texts = pathorkey[i];

                // The out argument reuses jsonData, so each successful lookup steps one level
                // down; a missing key or a null intermediate value ends the walk with null.
                if (jsonData == null || !jsonData.TryGetValue(texts, out jsonData))
                {
                    return null;
                }
            }
            if (jsonData == null)
            {
                return null;
            }
            return jsonData;
        }

        /// <summary>
        /// Returns the element when the node is an array whose Count exceeds index; a non-array
        /// node gives null. A null json is dereferenced when IsArray is read.
        /// </summary>
        public static JsonData GetByArry(this JsonData json, int index)
        {
            if (json.IsArray)
            {
                if (json.Count > index)
                {
                    return json[index];
                }
            }
            return null;
        }

        /// <summary>
        /// json数据快速取枚举
        /// </summary>
        public static TEnum GetEnum<TEnum>(this JsonData json, bool ignorCase = true, params string[] pathorkey) where TEnum : struct, IConvertible
        {
            // A missing path reaches the single-node overload as null and so yields
            // default(TEnum).
            return Get(json, pathorkey).GetEnum<TEnum>(ignorCase);
        }

        /// <summary>
        /// Parses only string nodes, case-insensitively by default; a missing node, a numeric node
        /// or text Enum.TryParse rejects gives default(TEnum). Enum.TryParse also accepts numeric
        /// text such as "3", even if no member has that value.
        /// </summary>
        public static TEnum GetEnum<TEnum>(this JsonData jd, bool ignorCase = true) where TEnum : struct, IConvertible
        {
            if (jd != null && jd.IsString)
            {
                if (!Enum.TryParse<TEnum>(jd.GetString(), ignorCase, out TEnum result))
                {
                    return default(TEnum);
                }
                return result;
            }
            return default(TEnum);
        }

        /// <summary>
        /// json数据快速取int类型
        /// </summary>
        public static int GetInt(this JsonData json, params string[] pathorkey)
        {
            // A missing key passes null down, so an absent value reads as 0 rather than throwing.
            return Get(json, pathorkey).GetInt();
        }
        /// <summary>
        /// Lenient conversion: Int is returned directly, and a Double is cast and so truncated
        /// toward zero (2.9 gives 2, -2.9 gives -2). A Long is cast down to int. A string goes
        /// through int.TryParse, so "2.5", "abc" or "" give 0, as do booleans, objects and arrays.
        /// </summary>
        public static int GetInt(this JsonData jd)
        {
            if (jd != null)
            {
                if (jd.IsInt)
                {
                    return (int)jd;
                }
                else if (jd.IsDouble)
                {
                    return (int)(double)jd;
                }
                else if (jd.IsLong)
                {
                    return (int)(long)jd;
                }
                else if (jd.IsDouble)
                {
                    return (int)(double)jd;
                }
                else if (jd.IsString)
                {
                    // The parse result is ignored; on failure TryParse leaves v at 0, which is
                    // then returned.
                    int.TryParse((string)jd, out int v);
                    return v;
                }
            }
            return 0;
        }

        /// <summary>
        /// json数据快速取long类型
        /// </summary>
        public static long Getlong(this JsonData json, params string[] pathorkey)
        {
            return Get(json, pathorkey).Getlong();
        }
        /// <summary>
        /// Same rules as GetInt but into a long: Int widens, Double truncates toward zero, numeric
        /// text goes through long.TryParse and anything unreadable gives 0.
        /// </summary>
        public static long Getlong(this JsonData jd)
        {
            if (jd != null)
            {
                if (jd.IsInt)
                {
                    return (int)jd;
                }
                else if (jd.IsDouble)
                {
                    return (long)((double)jd);
                }
                else if (jd.IsLong)
                {
                    return (long)jd;
                }
                else if (jd.IsDouble)
                {
                    return (long)((double)jd);
                }
                else if (jd.IsString)
                {
                    long.TryParse((string)jd, out long v);
                    return v;
                }

            }
            return 0L;
        }

        /// <summary>
        /// json数据快速取doub类型
        /// </summary>
        public static double GetDouble(this JsonData json, params string[] pathorkey)
        {
            return Get(json, pathorkey).GetDouble();
        }
        /// <summary>
        /// Converts Int and Long to double and parses strings with double.TryParse under the
        /// current culture, unlike the invariant parse in InPackageConst. "1.5" may therefore not
        /// read as 1.5 on a device whose decimal separator is a comma. Unreadable text gives 0.0.
        /// </summary>
        public static double GetDouble(this JsonData jd)
        {
            if (jd != null)
            {
                if (jd.IsInt)
                {
                    return (int)jd;
                }
                else if (jd.IsDouble)
                {
                    return (double)((double)jd);
                }
                else if (jd.IsLong)
                {
                    return (long)jd;
                }
                else if (jd.IsString)
                {
                    double.TryParse((string)jd, out double v);
                    return v;
                }

            }
            return 0.0;
        }

        /// <summary>
        /// json数据快速取string类型
        /// </summary>
        public static string GetString(this JsonData json, params string[] pathorkey)
        {
            return Get(json, pathorkey).GetString();
        }
        /// <summary>
        /// Returns "" for a missing node and otherwise the node's ToString, so non-string nodes
        /// still come back as text instead of failing.
        /// </summary>
        public static string GetString(this JsonData jd)
        {
            if (jd == null)
            {
                return "";
            }
            return jd.ToString();
        }

        /// <summary>
        /// json数据快速取bool类型
        /// </summary>
        public static bool GetBool(this JsonData json, params string[] pathorkey)
        {
            return Get(json, pathorkey).GetBool();
        }
        /// <summary>
        /// True only for a Boolean true node or text that bool.TryParse reads as true, such as
        /// "true" or "True". The number 1, the text "1" and a missing node all give false.
        /// </summary>
        public static bool GetBool(this JsonData jd)
        {
            if (jd == null)
            {
                return false;
            }
            else
            {
                if (jd.IsBoolean)
                {
                    return (bool)jd;
                }
                else if (jd.IsString)
                {
                    bool.TryParse((string)jd, out bool ret);
                    return ret;
                }
            }
            return false;
        }

        /// <summary>
        /// json数据快速取Float类型
        /// </summary>
        public static float GetFloat(this JsonData json, params string[] pathorkey)
        {
            return Get(json, pathorkey).GetFloat();
        }
        /// <summary>
        /// Same lenient rules as GetDouble, narrowed to float, so large Long or double values lose
        /// precision; strings go through float.TryParse under the current culture.
        /// </summary>
        public static float GetFloat(this JsonData jd)
        {
            if (jd != null)
            {
                if (jd.IsInt)
                {
                    return (int)jd;
                }
                else if (jd.IsDouble)
                {
                    return (float)((double)jd);
                }
                else if (jd.IsLong)
                {
                    return (long)jd;
                }
                else if (jd.IsString)
                {
                    float.TryParse((string)jd, out float v);
                    return v;
                }
            }
            return 0f;
        }

        /// <summary>
        /// json数据快速取int数组
        /// </summary>
        public static int[] GetIntArray(this JsonData jsData, params string[] keyArr)
        {
            // Resolves keyArr with Get, one key per argument; a missing or non-array node gives an
            // empty array rather than null.
            JsonData jsonData = jsData.Get(keyArr);
            if (jsonData != null && jsonData.IsArray)
            {
                var arrInt = new int[jsonData.Count];
                for (int i = 0; i < jsonData.Count; i++)
                {
                    // Each element goes through the lenient GetInt, so a non-numeric entry becomes
                    // 0 instead of failing the whole array; [1, "2", "x"] gives {1, 2, 0}.
                    arrInt[i] = jsonData[i].GetInt();
                }
                return arrInt;
            }
            return new int[0];
        }
    }
}
