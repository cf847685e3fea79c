/*
 * Makes shallow copies of string lists and string-to-int maps, and builds duplicate-free lists
 * that keep the order in which items first appear. The set methods test membership with
 * List.Contains, so their cost grows with the square of the list length.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Copies and set operations on the string card lists of the prompt AI.
    /// </summary>
    public class CopyTool
    {
        public static List<string> CopyStrList(List<string> list)
        {
            return new List<string>(list);
        }

        public static Dictionary<string, int> CopyStrIntDic(Dictionary<string, int> dic)
        {
            return new Dictionary<string, int>(dic);
        }

        /// <summary>
        /// 去重，保留首次出现的顺序
        /// </summary>
        public static List<string> TransStrListToSet(List<string> list)
        {
            List<string> result = new List<string>();
            foreach (string item in list)
            {
                if (!result.Contains(item))
                {
                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// 两个列表都有的元素，按第一个列表的顺序
        /// </summary>
        public static List<string> StrListIntersection(List<string> list1, List<string> list2)
        {
            List<string> result = new List<string>();
            foreach (string item in list1)
            {
                // For list1 a,b,a,c and list2 c,a the result is a,c; an item repeated in list1 is
                // added only once.
                if (list2.Contains(item) && !result.Contains(item))
                {
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
