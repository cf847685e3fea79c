/*
 * View data holding a reward list and a count; ClearData resets them to a new empty list and a
 * count of 1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class DDZ_JiJiaMangHeData : UIBaseViewData
    {
        public List<JiJiaRewards> rewards;
        public int count;

        public override void ClearData()
        {
            rewards = new List<JiJiaRewards>();
            count = 1;
        }
    }
}
