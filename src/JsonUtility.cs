using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UniFramework.Utility;

public static class JsonUtility
{
    /// <summary>
    /// 返回string
    /// </summary>
    public static string ToString(JObject jsonObj, string key, string defaultValue = "")
    {
        // The indexer gives C# null only for a missing key. A key that is present with any value
        // goes on to ToString.
        if (jsonObj[key] == null)
            return defaultValue;
        else
            return jsonObj.GetValue(key).ToString();
    }

    /// <summary>
    /// 返回bool
    /// </summary>
    public static bool ToBool(JObject jsonObj, string key, bool defaultValue = false)
    {
        if (jsonObj[key] == null)
            return defaultValue;
        
        JToken t = jsonObj.GetValue(key);
        // Integers are read as flags: 0 gives false and 5 gives true. Any other type goes straight
        // to the bool cast. Only a missing key returns the default here.
        if (t.Type == JTokenType.Integer)
            return (int)t != 0;
        else
            return (bool)t;
    }

    /// <summary>
    /// 返回int
    /// </summary>
    public static int ToInt(JObject jsonObj, string key, int defaultValue = 0)
    {
        if (jsonObj[key] == null)
            return defaultValue;

        JToken t = jsonObj.GetValue(key);
        // A key that is present with a JSON null value is caught here, so {"n":null} returns
        // defaultValue and not a cast error.
        if (t.Type == JTokenType.Null)
            return defaultValue;
        else
            return (int)t;
    }
    
    /// <summary>
    /// 返回long
    /// </summary>
    public static long ToLong(JObject jsonObj, string key, long defaultValue = 0)
    {
        if (jsonObj[key] == null || jsonObj[key].Type == JTokenType.Null)
            return defaultValue;
        return (long)jsonObj.GetValue(key);
    }
    
    /// <summary>
    /// 返回float
    /// </summary>
    public static float ToFloat(JObject jsonObj, string key, float defaultValue = 0)
    {
        if (jsonObj[key] == null || jsonObj[key].Type == JTokenType.Null)
            return defaultValue;
        return (float)jsonObj.GetValue(key);
    }
    
    /// <summary>
    /// 返回double
    /// </summary>
    public static double ToDouble(JObject jsonObj, string key, float defaultValue = 0)
    {
        // The default is declared as float and widened to double when it is returned.
        if (jsonObj[key] == null || jsonObj[key].Type == JTokenType.Null)
            return defaultValue;
        return (double)jsonObj.GetValue(key);
    }

    /// <summary>
    /// JSON列表转换为C#列表
    /// </summary>
    /// <typeparam name="T">列表元素类型</typeparam>
    /// <param name="jsonArray">JSON列表</param>
    /// <returns>返回C#列表</returns>
    public static List<T> ToList<T>(JArray jsonArray) where T : System.IConvertible
    {
        // A null array gives an empty list, not null.
        List<T> list = new List<T>();
        if (jsonArray != null)
        {
            for (int i = 0; i < jsonArray.Count; i++)
            {
                // Each element is cast to string first and then passed to StringToValue, so the
                // target type T is reached through its string form.
                T value = StringConvert.StringToValue<T>((string)jsonArray[i]);
                list.Add(value);
            }
        }
        return list;
    }
}
