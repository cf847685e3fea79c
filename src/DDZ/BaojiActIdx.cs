/*
 * Three indexes, 0 to 2, with named comments.
 */
using DDZ;
using UnityEngine;

namespace DDZ
{
    public enum BaojiActIdx
    {
        One = 0,      // zhizun
        Two = 1,      // chuanshuo
        Three = 2     // shishi
    }
}
