/*
 * Scene-wide singleton that only holds one push-window item reference.
 */
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class BuyuHallActMgr:MonoSingleton<BuyuHallActMgr>
    {
        
        public PushWindowItem buyuPopwndItem;



    }
}
