/*
 * Three action indexes, 0 to 2, with named comments.
 */
using DDZ;
using UnityEngine;

namespace DDZ
{
    public enum KillActIdx
    {
        JiBai = 0,  // 击败
        QuanBuJiBai = 1,  // 全部击败
        KaiHu = 2   // 开胡
    }
}
