// The card games' feature windows (mail, sign-in, tasks, welfare...): the prefabs their lists load by path, with the
// parts each carries; the references each hands its readers come from the readers (PrefabWiring.cs).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterFeatures()
        {
            // The mail list: its scroll view and its cell.
            Engine.Prefabs["Assets/AssetsDDZ/Res/UI/Prefabs/View/email/UIEmail.prefab"] = root => ScrollView(root, "ContentRoot/emailList");
            Engine.Prefabs["Assets/AssetsDDZ/Res/UI/Prefabs/View/email/item.prefab"] = root => root.AddComponent<DDZ.UI.EmailItemView>();
        }

        /// <summary>A list's scroll view: its viewport, with its size.</summary>
        static void ScrollView(GameObject root, string path)
        {
            Transform list = root.transform.Find(path);
            var scroll = list.GetComponent<UnityEngine.UI.ScrollRect>();
            scroll.viewport = (RectTransform)new GameObject("Viewport", typeof(RectTransform)).transform;
            scroll.viewport.SetParent(list, false);
            scroll.viewport.sizeDelta = new Vector2(1200, 700);
        }

        /// <summary>The card games' feature windows (FeatureScenes.cs).</summary>
        static partial void RegisterFeatures();
    }
}
