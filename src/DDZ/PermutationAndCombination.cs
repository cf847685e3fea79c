/*
 * Builds combinations and permutations of array elements by recursion. Combinations come from
 * choosing indices through backtracking into a shared index buffer. Permutations come from
 * swapping elements in place, saving a copy at each leaf, and swapping them back.
 * GetPermutation(t, n) joins the two steps, permuting each n-element combination, which gives
 * C(length, n) × n! arrays.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
     public class PermutationAndCombination<T>
    {
        //交换位置
        public static void Swap(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }

        //求数组中n中选m中不同方式
        //每次求出一个组合都会调用，这些方法如果不用递归会非常难实现
        private static void GetCombination(ref List<T[]> list, T[] t, int n, int m, int[] b, int M)
        {
            // The loop walks the slot for position m-1 downward from the highest free index, and
            // the recursion fills the lower slots. For {a,b,c} with m=2 this yields [b,c], [a,c],
            // [a,b].
            for (int i = n; i >= m; i--)
            {//回溯
                b[m - 1] = i - 1;
                if (m > 1)
                    GetCombination(ref list, t, i - 1, m - 1, b, M);

                else
                {
                    if (list == null)
                    {
                        list = new List<T[]>();
                    }

                    //通过CopyTo方法也行
                    T[] tArr = new T[M];//一定要new，不然None或者0会被跳过
                    // b is sized M and holds indices in ascending order for each result, so every
                    // array lists elements in their source order.
                    for (int j = 0; j < b.Length; j++)
                    {
                        tArr[j] = t[b[j]];
                    }
                    list.Add(tArr);                    
                }
            }
        }

        //递归算法求数组的组合（从n个元素中抽取m个元素）
        public static List<T[]> GetCombination(T[] t, int n)
        {
            // Returns null when more elements are asked for than the array holds.
            if (t.Length < n)
            {
                return null;
            }
            int[] temp = new int[n];
            List<T[]> list = new List<T[]>();
            GetCombination(ref list, t, t.Length, n, temp, n);
            return list;
        }

        //求数组中元素的不同排列情况，并且把全部情况保存到list中
        //每次求出一个排列都会调用，如果不用递归，代码会非常难写
        //startIndex是数组的起始下标索引，
        //endIndex是数组的末尾下标索引
        //第一次输入0 t.Length-1，求全部
        private static void GetPermutation(ref List<T[]> list, T[] t, int startIndex, int endIndex)
        {
            //数组的起始位置是否等于数组的结束位置，如果相等，保存排列。如果不相等,数组索引往后移
            //这块是说，【抽出来的区间内的第一位】，替换为【区间内，现在移动到的某位数】，然后求剩下的几位
            //排列，目的是为了把【此区间内的每个数都做一次起始位，然后回溯】
            //最后一步回溯完之后，再把抽出来的第一位换回去，继续遍历前面的索引，区间向后移
            if (startIndex == endIndex)
            {
                if (list == null)
                {
                    list = new List<T[]>();
                }
                T[] tArr = new T[t.Length];
                t.CopyTo(tArr, 0);//这里必须拷贝一份传递过去，因为T是引用类型，传递过去的就是内存地址，最后回溯之后，输出都是同一个
                list.Add(tArr);
            }
            else
            {
                for (int i = startIndex; i <= endIndex; i++)
                {
                    // Each element of the range is swapped into startIndex in turn, the rest are
                    // permuted, and the swap is undone so that t is back in order after the call.
                    Swap(ref t[startIndex], ref t[i]);

                    GetPermutation(ref list, t, startIndex + 1, endIndex);

                    Swap(ref t[startIndex], ref t[i]);
                }
            }
        }
        //取数组t中下标从startIndex到endIndex的数的全排列
        //比方一个数组有5位，我们求后两位的排列
        public static List<T[]> GetPermutation(T[] t, int startIndex, int endIndex)
        {
            // Returns null for a range outside the array; elements outside startIndex..endIndex
            // stay fixed in every result.
            if (startIndex < 0 || endIndex > t.Length - 1)
            {
                return null;
            }
            List<T[]> list = new List<T[]>();
            GetPermutation(ref list, t, startIndex, endIndex);
            return list;
        }

        //取数组t的全排列
        public static List<T[]> GetPermutation(T[] t)
        {
            return GetPermutation(t, 0, t.Length - 1);
        }

        //取出数组t中n个数的全部排列
        public static List<T[]> GetPermutation(T[] t, int n)
        {
            if (n > t.Length)
            {
                return null;
            }
            List<T[]> list = new List<T[]>();
            List<T[]> aa = GetCombination(t, n);//取得组合，并保存

            for (int i = 0; i < aa.Count; i++)
            {
                List<T[]> bbb = new List<T[]>();
                // The combination arrays from GetCombination are permuted in place; every result
                // is still a fresh copy.
                GetPermutation(ref bbb, aa[i], 0, n - 1);//取这个组合的全排列

                list.AddRange(bbb);//加到最终缓存
            }
            return list;
        }

        public static List<T[]> GetCombinationWithOrder(T[] oriList, int retLength)
        {
            return null;
        }
    }
}
