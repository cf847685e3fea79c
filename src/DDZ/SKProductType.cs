/*
 * Product kinds: XYNormal is 0 and XYSub is 1.
 */
using DDZ;
using UnityEngine;

namespace DDZ
{
    public enum SKProductType
    {
        XYNormal = 0,
        XYSub = 1
    }
}
