// The gift packs' windows behind the lobby's icons: the prefabs with the parts their readers find by position (the
// infinite-coin packs' reward slots, the monthly cards' reward cells); the references each hands its readers come from the readers (PrefabWiring.cs).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterGiftPacks()
        {
            // The infinite-coin offer: each of its three packs has its reward slot.
            Engine.Prefabs["UIWXJBGift"] = root =>
            {
                foreach (string pack in new[] { "leftview", "centerView", "rightview" })
                    root.transform.Find("ContentRoot/root/" + pack + "/rewarditemList/item0");
            };
            // The monthly cards: each card's upper row holds its daily rewards' cells and its immediate reward's third.
            Engine.Prefabs["UIYueKaView"] = root =>
            {
                foreach (string row in new[] { "m_rewardUpGObjLeft_RectTransform", "m_rewardUpGObjRight_RectTransform" })
                    for (int i = 0; i < 3; i++)
                        root.transform.Find(row).Find("cell" + i);
            };
        }

        /// <summary>The gift packs' windows and their parts.</summary>
        static partial void RegisterGiftPacks();
    }
}
