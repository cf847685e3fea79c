// The card games' feature windows: the prefabs their lists load by path, with the parts each carries (mail, the bag's
// rows); the windows whose readers take their parts by position or by their kind: the glory road's left tabs (rules,
// then ranks) stand in its tab list in that order; the puzzle sign-in's claim and unlock buttons are UI objects
// (RectTransform), which it moves. The references each hands its readers come from the readers (PrefabWiring.cs).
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
            Engine.Prefabs["UIGloryRoadMain"] = root =>
            {
                Transform tabs = root.transform.Find("ContentRoot/LeftTab/Viewport/Content");
                tabs.Find("ruleTab");
                tabs.Find("rankTab");
            };
            // The bag's rows: the row cells its scrollers copy, three decorations or four props a row.
            Engine.Prefabs["UIBagMain"] = root =>
            {
                Transform cell = root.transform.Find("m_haveDecoration_RectTransform/DecorationCell");
                cell.gameObject.AddComponent<DDZ.UI.DecorationInGameListItem>();
                for (int i = 0; i < 3; i++) cell.Find("item" + i);
                for (int i = 0; i < 4; i++) root.transform.Find("m_haveProp_GameObject/propList/item" + i);
            };
            Engine.Prefabs["UIActivityPuzzleView"] = root =>
            {
                foreach (string button in new[] { "objClaimBtn", "objUnlockBtn" })
                    root.transform.Find(button).gameObject.AddComponent<RectTransform>();
            };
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
