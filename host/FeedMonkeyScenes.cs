// The feed-the-monkey house's prefabs, with the parts their code walks by position: the house's (UIFuHaoBaoBaoWuView)
// pond's slots, each an item (its references: the item's image) holding its looks, one a kind of prize (the fish 0-4,
// the gourd, the ginseng), then its icon; the gourd's (UIFuHaoBaoBaoProgressView) reward rows (SeaShellRewarditem) and
// their counts' labels, one a reward of the stand-in's gourd. The references each hands its readers come from the
// readers (PrefabWiring.cs).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>The pond's slots, one a prize a draw shows (the stand-in's coins and gourd).</summary>
        const int FeedMonkeyPondSlots = 2;

        /// <summary>The gourd's reward rows, one a reward of the stand-in's gourd.</summary>
        const int FeedMonkeyGourdRows = 3;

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
            Engine.Prefabs["UIFuHaoBaoBaoProgressView"] = root =>
            {
                Transform rows = root.transform.Find("m_seaShellReward_RectTransform").gameObject.AddComponent<RectTransform>();
                Transform labels = root.transform.Find("m_seaShellImg_RectTransform").gameObject.AddComponent<RectTransform>();
                for (int i = 0; i < FeedMonkeyGourdRows; i++)
                {
                    rows.Find("row" + i).gameObject.AddComponent<DDZ.UI.SeaShellRewarditem>();
                    labels.Find("label" + i).gameObject.AddComponent<Text>();
                }
            };
        }

        /// <summary>The feed-the-monkey house's prefabs (FeedMonkeyScenes.cs).</summary>
        static partial void RegisterFeedMonkey();
    }
}
