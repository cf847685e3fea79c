// The gift packs' windows behind the lobby's icons: the prefabs with the parts their readers find by position (the
// infinite-coin packs' reward slots); the references each hands its readers come from the readers (PrefabWiring.cs).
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
        }

        /// <summary>The gift packs' windows and their parts.</summary>
        static partial void RegisterGiftPacks();
    }
}
