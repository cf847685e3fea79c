// The prefabs of the tables' side windows and of the streamers' entries, with the parts their code counts: the carefree
// card's window (the card recorder's item) carries the three reward slots of each card's upper row (its two daily rewards
// and the immediate one), whose reference lists the window reads as it fills them.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterStreamerTable()
        {
            Engine.Prefabs["UIYueKaView"] = root =>
            {
                foreach (string row in new[] { "m_rewardUpGObjLeft_RectTransform", "m_rewardUpGObjRight_RectTransform" })
                    for (int slot = 0; slot < 3; slot++)
                        root.transform.Find(row).Find("slot" + slot);
            };
        }
    }
}
