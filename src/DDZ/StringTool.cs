using System.Collections.Generic;
using System.Text;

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
            StringBuilder sb = new StringBuilder("{");
            foreach (var kvp in dict)
            {
                if (sb.Length > 1)
                {
                    sb.Append(", ");
                }
                sb.Append(LitJson.JsonMapper.ToJson(kvp.Key)).Append(": ").Append(LitJson.JsonMapper.ToJson(kvp.Value));
            }
            return sb.Append('}').ToString();
        }
    }
}
