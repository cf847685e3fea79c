/*
 * Converts between 'key=value&key=value' strings and string dictionaries.
 */
using System.Collections.Generic;
using System;

namespace Core
{
    public class QueryStringParser
    {
        public static Dictionary<string, string> Parse(string query)
        {
            var data = new Dictionary<string, string>();
            // Empty segments are skipped and only segments with exactly one '=' are kept, so
            // 'a=1&&b=2&c&d=1=2' yields a=1 and b=2. A repeated key makes Dictionary.Add throw.
            var pairs = query.Split('&');

            foreach (var pair in pairs)
            {
                if (string.IsNullOrEmpty(pair)) continue;
                var keyValue = pair.Split('=');
                if (keyValue.Length == 2)
                {
                    data.Add(keyValue[0], keyValue[1]);
                }
            }
            return data;
        }

        public static string ToQueryString(Dictionary<string, string> dict)
        {
            string ret = "";

            foreach (KeyValuePair<string, string> kv in dict)
            {
                // Each pair is followed by '&', and the trailing one is trimmed; an empty
                // dictionary gives an empty string.
                ret += kv.Key + "=" + kv.Value + "&";
            }

            return ret.TrimEnd('&');
        }
    }
} 
