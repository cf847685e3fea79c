// The feed-the-monkey house's prefab (UIFuHaoBaoBaoWuView), with the parts its draw walks by position: its pond's
// slots, each an item (its references: the item's image) holding its looks, one a kind of prize (the fish 0-4, the
// gourd, the ginseng), then its icon. The references each hands its readers come from the readers (PrefabWiring.cs).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The pond's slots, one a prize a draw shows (the stand-in's coins and gourd).</summary>
        const int FeedMonkeyPondSlots = 2;

        static partial void RegisterFeedMonkey()
        {
            Engine.Prefabs["UIFuHaoBaoBaoWuView"] = root =>
            {
                Transform pond = root.transform.Find("m_FishPondRoot_RectTransform").gameObject.AddComponent<RectTransform>();
                for (int i = 0; i < FeedMonkeyPondSlots; i++)
                {
                    Transform item = pond.Find("slot" + i + "/item");
                    for (int kind = 0; kind < 7; kind++) item.Find("looks/look" + kind);
                    Parts(item, ("icon/ItemImg", typeof(Image)));
                }
            };
        }

        /// <summary>The feed-the-monkey house's prefab (FeedMonkeyScenes.cs).</summary>
        static partial void RegisterFeedMonkey();
    }
}
