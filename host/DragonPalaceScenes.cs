// The dragon palace's supply screen: its level list is the content of its scroll view, which scrolls to the level due.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterDragonPalace()
        {
            var palace = Engine.Prefabs["UIDragonPalaceView"];
            Engine.Prefabs["UIDragonPalaceView"] = root =>
            {
                palace(root);
                var levels = root.transform.Find("m_list_ScrollRect").gameObject.AddComponent<ScrollRect>();
                levels.content = levels.transform.Find("m_reward_RectTransform").gameObject.AddComponent<RectTransform>();
            };
        }

        /// <summary>The dragon palace's supply screen (DragonPalaceScenes.cs), on the palace's prefab (ActivityScenes.cs).</summary>
        static partial void RegisterDragonPalace();
    }
}
