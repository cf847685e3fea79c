// Stand-in for UniFramework.Utility.StringConvert: parses config strings into values and separated lists.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UniFramework.Utility
{
    public static class StringConvert
    {
        public static T StringToValue<T>(this string str)
        {
            if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), str);
            return (T)Convert.ChangeType(str, typeof(T), CultureInfo.InvariantCulture);
        }

        public static List<T> StringToValueList<T>(this string str, char separator)
        {
            var result = new List<T>();
            if (string.IsNullOrEmpty(str)) return result;
            foreach (string part in str.Split(separator))
                if (part.Length > 0) result.Add(StringToValue<T>(part));
            return result;
        }
    }
}
