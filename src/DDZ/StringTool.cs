using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// String forms of card lists and split maps, used by the prompt AI as cache and dedup keys.
    /// </summary>
    public class StringTool
    {
        /// <summary>
        /// "[a, b, c]", in list order.
        /// </summary>
        public static string TransStrListToStr(List<string> strL)
        {
            return "[" + string.Join(", ", strL) + "]";
        }

        /// <summary>
        /// A JSON object of the map, keys in insertion order.
        /// </summary>
        public static string JsonDumpsStrStrDcit(Dictionary<string, string> dict)
        {
            return LitJson.JsonMapper.ToJson(dict);
        }
    }
}
