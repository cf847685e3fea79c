// The card games' feature windows: the prefabs their lists load by path, with the parts each carries (mail, the bag's
// rows); the windows whose readers take their parts by position or by their kind: the glory road's left tabs (rules,
// then ranks) stand in its tab list in that order; the puzzle sign-in's claim and unlock buttons are UI objects
// (RectTransform), which it moves; the fortune wheel's privilege row has its parts (the third, its text, read by
// position) and the Bajie wheel its ring of cells (UI objects), the four-beasts wheel its plate's slots and its
// formulas' cells; the game manual's tier item and scroll view have their sizes; the store's tab panels sleep until
// their tab shows them; each store carries its top bar. The references each hands its readers come from the readers
// (PrefabWiring.cs).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterFeatures()
        {
            // The peak race's rank list: its tab scroll's content holds a tab a day of the race.
            Engine.Prefabs["UIPeakRaceRankingList"] = root =>
            {
                for (int day = 0; day < GameServer.CardGameServer.PeakRaceDays; day++)
                    root.transform.Find("ContentRoot/lisTab/content/day" + day);
            };
            // The mail list: its scroll view and its cell.
            Engine.Prefabs["Assets/AssetsDDZ/Res/UI/Prefabs/View/email/UIEmail.prefab"] = root => ScrollView(root, "ContentRoot/emailList");
            Engine.Prefabs["Assets/AssetsDDZ/Res/UI/Prefabs/View/email/item.prefab"] = root => root.AddComponent<DDZ.UI.EmailItemView>();
            Engine.Prefabs["UIGloryRoadMain"] = root =>
            {
                Transform tabs = root.transform.Find("ContentRoot/LeftTab/Viewport/Content");
                tabs.Find("ruleTab");
                tabs.Find("rankTab");
            };
            // The store's tab panels, asleep until their tab shows them (each loads its item as it wakes), and its top bar.
            Engine.Prefabs["UIStore"] = root =>
            {
                TopBar<DDZ.UI.UIStoreTop>(root);
                foreach (System.Type panel in new[] { typeof(DDZ.UI.UIStoreDiamond), typeof(DDZ.UI.UIStoreCoin), typeof(DDZ.UI.UIStoreSubscribe), typeof(DDZ.UI.UIStoreGem) })
                {
                    GameObject tab = root.transform.Find("ContentRoot/Right/node_right/pre_" + panel.Name).gameObject;
                    tab.SetActive(false);
                    tab.AddComponent(panel);
                }
            };
            // The decoration store's top bar.
            Engine.Prefabs["UIStoreDecoration"] = root => TopBar<DDZ.UI.UIStoreDecorationTop>(root);
            // The bag's rows: the row cells its scrollers copy, three decorations or four props a row.
            Engine.Prefabs["UIBagMain"] = root =>
            {
                Transform cell = root.transform.Find("m_haveDecoration_RectTransform/DecorationCell");
                cell.gameObject.AddComponent<DDZ.UI.DecorationInGameListItem>();
                for (int i = 0; i < 3; i++) cell.Find("item" + i);
                for (int i = 0; i < 4; i++) root.transform.Find("m_haveProp_GameObject/propList/item" + i);
            };
            // The fortune wheel's privilege row: its third child is the row's bonus text.
            Engine.Prefabs["UITurntableGame"] = root =>
            {
                Transform row = root.transform.Find("m_VipItem_GameObject");
                foreach (string part in new[] { "LineImg", "ImgHighLight", "RewardTxt" })
                    row.Find(part);
            };
            // The Bajie wheel's ring: its twelve cells, UI objects read by position.
            Engine.Prefabs["UIBajieTurnTableView"] = root =>
            {
                Transform ring = root.transform.Find("m_gacha_rewards_panel_RectTransform");
                for (int i = 0; i < 12; i++)
                    ring.Find("cell" + i).gameObject.AddComponent<RectTransform>();
            };
            // The four-beasts wheel: its plate's eight slots and its formulas' cells, each with its beasts, read by position.
            Engine.Prefabs["UISIXiangMain"] = root =>
            {
                Transform plate = root.transform.Find("m_gift_RectTransform"), formulas = root.transform.Find("m_content_RectTransform");
                for (int i = 0; i < 8; i++)
                    plate.Find("slot" + i);
                for (int i = 0; i < 5; i++)
                {
                    Transform beasts = formulas.Find("formula" + i).Find("m_itemContent_RectTransform").gameObject.AddComponent<RectTransform>();
                    for (int j = 0; j < 6; j++)
                        beasts.Find("beast" + j);
                }
            };
            // The game manual: its tier item and its scroll view with their sizes, as the prefab sizes them.
            Engine.Prefabs["AnPaiBattlePassView"] = root =>
            {
                foreach (var (part, size) in new[] { ("m_AnPaiBattlePassItem_GameObject", new Vector2(200, 400)), ("m_MScrollView_RectTransform", new Vector2(1400, 400)) })
                    root.transform.Find(part).gameObject.AddComponent<RectTransform>().sizeDelta = size;
            };
            // The task window: its achievement page on the right, the content of its achievement tab; the page's first
            // task list holds its row sample and the rows made from it, which it walks by name to the first gap.
            Engine.Prefabs["UITaskView"] = root =>
            {
                Transform page = root.transform.Find("ContentRoot/Right/Achievement"), list = page.Find("panel_tasks/panel_task1");
                Transform content = new GameObject("Content").transform;
                content.SetParent(list, false);
                list.Find("taskItemSample").SetParent(content, false);
                page.gameObject.AddComponent<DDZ.UI.UITaskAchievement>();
            };
            Engine.Prefabs["UIActivityPuzzleView"] = root =>
            {
                foreach (string button in new[] { "objClaimBtn", "objUnlockBtn" })
                    root.transform.Find(button).gameObject.AddComponent<RectTransform>();
            };
        }

        /// <summary>A store's top bar, at the top its view shows (BgRoot/Top); the bar finds its parts by their paths as it wakes.</summary>
        static void TopBar<T>(GameObject root) where T : Component
        {
            Transform top = root.transform.Find("BgRoot/Top");
            top.gameObject.AddComponent<T>();
            // The blank parts its fields were given stand beside those: they go.
            while (top.childCount > 0) Object.DestroyImmediate(top.GetChild(0).gameObject, true);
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
