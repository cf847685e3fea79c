/*
 * Builds every unordered pair from a list, in input order.
 */
using System.Collections.Generic;

namespace DDZ
{
    public static class CardTipUtil
    {
        public static List<List<T>> Get2FromN<T>(List<T> tList)
        {
            List<List<T>> res = new List<List<T>>();
            for (int i = 0; i < tList.Count; i++)
            {
                // j starts past i, so [a,b,c] gives [a,b],[a,c],[b,c]; under two items gives none.
                for (int j = i+1; j < tList.Count; j++)
                {
                    res.Add(new List<T>(){tList[i],tList[j]});
                }
            }
            return res;
        }
    }
}
