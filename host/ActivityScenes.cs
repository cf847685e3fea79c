// The prefabs of the activities behind the lobby's icons and bottom bar, with the parts their code walks: the board's
// notice bar; the carnival's lists of cells, its tabs' rewards, its exchange's row and its slots, and its daily box's
// prize slots with the cell they copy (its references);
// the exclusive sign-in's days; the daily treasure hunt's prize cells and stand-alone draw buttons; the dragon palace's
// stand-alone draw buttons; the guide books' point rewards, day tabs and task lists; the collection's tab list and its
// role panel's shelf and tab lists, scroll views with their content, the tab lists' content a button group (its
// buttons' selection). The references each hands its readers come from the readers (PrefabWiring.cs): a part named here
// is the one a reader's entry of that name takes.
using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterActivities()
        {
            // The board's scrolling notice bar is a UI object, which it sizes.
            Engine.Prefabs["UIBulletinActivity"] = root => root.transform.Find("ContentRoot/ledBg").gameObject.AddComponent<RectTransform>();
            // The carnival's lists: the sign-in's rows (free and supreme) and the challenges'.
            Engine.Prefabs["UICommonActivity"] = root =>
            {
                Transform contents = root.transform.Find("ContentRoot/contents");
                CellList<UICarnivalSignInItem>(contents, "signin/rewards/normal", "signin_item");
                CellList<UICarnivalSignInSupremeItem>(contents, "signin/rewards/supreme", "signin_supreme_item");
                CellList<UICarnivalChallengeItem>(contents, "challenge/rewards/normal", "challenge_item");
                // The tabs' rewards, which slide in, are UI objects, as is the gift packs' row that their list copies.
                foreach (string tab in new[] { "signin", "challenge", "gift" }) contents.Find(tab + "/rewards").gameObject.AddComponent<RectTransform>();
                contents.Find("gift/rewards/gift_item").gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
                // The exchange's row, which its list copies, with its rewards' slots, read by position.
                Transform row = contents.Find("exchange/m_itemNode").gameObject.AddComponent<RectTransform>();
                row.gameObject.AddComponent<UICarnivalExchangeItem>();
                for (int i = 0; i < 3; i++) row.Find("m_rewards/slot" + i);
                // The daily box's prize slots, read by position.
                Transform slots = contents.Find("dailyBox/m_rewardsContent").gameObject.AddComponent<RectTransform>();
                for (int i = 0; i < 4; i++) slots.Find("slot" + i);
                // The prize cell the slots copy: its picture, its count and its two effects (stop, flicker).
                Parts(contents.Find("dailyBox/m_rewardItem"), ("pic", typeof(URLRawImage)), ("num", typeof(Text)), ("stop", typeof(Animator)), ("flicker", typeof(Animator)));
            };
            // The exclusive sign-in's days, each with its parts (its mark for today, its taken mark, three rewards, its text).
            Engine.Prefabs["UIDaldalinSignInView"] = root =>
            {
                Transform days = root.transform.Find("m_ui_content_RectTransform").gameObject.AddComponent<RectTransform>();
                for (int i = 0; i < 3; i++)
                {
                    Transform day = days.Find("day" + i);
                    day.gameObject.AddComponent<CanvasGroup>();
                    Parts(day, ("unChecked", typeof(GameObject)), ("select", typeof(GameObject)), ("item1", typeof(Image)), ("item2", typeof(Image)), ("item3", typeof(Image)), ("btnText", typeof(Text)));
                }
            };
            // The daily treasure hunt's machine: its eight prize cells (UI objects) with their parts, read by position, and its
            // draw buttons.
            Engine.Prefabs["UIDailyTreasureHuntView"] = root =>
            {
                Transform cells = root.transform.Find("m_gacha_rewards_panel").gameObject.AddComponent<RectTransform>();
                for (int i = 0; i < 8; i++)
                {
                    Transform cell = cells.Find("cell" + i).gameObject.AddComponent<RectTransform>();
                    foreach (string part in new[] { "shadow", "selected_frame", "content_img", "Text" }) cell.Find(part);
                }
                // Its draw buttons stand alone: no button group.
                foreach (string draw in new[] { "_hunt1_btn", "_hunt5_btn" })
                    root.transform.Find(draw).gameObject.AddComponent<MButton>().mButtonGroup = null;
            };
            // The dragon palace's draw buttons stand alone: no button group.
            Engine.Prefabs["UIDragonPalaceView"] = root =>
            {
                foreach (string draw in new[] { "_huntBtn1", "_huntBtn10" })
                    root.transform.Find(draw).gameObject.AddComponent<MButton>().mButtonGroup = null;
            };
            // The marbles' cannons, muzzles and targets each carry their high-mode look or flash as their first child.
            Engine.Prefabs["majiang_balinko"] = root =>
            {
                for (int i = 1; i <= 9; i++)
                {
                    root.transform.Find($"bg/anchor/normal/bottom/ui_image_{i}_1/ui_image_h");
                    root.transform.Find($"bg/anchor/normal/bottom/ui_image_{i}/ui_image_h");
                }
                for (int i = 1; i <= 38; i++)
                    root.transform.Find($"bg/anchor/normal/ui_center/ui_ball_{i}/glow_flash");
            };
            // The guide books: their point rewards and day tabs, read by position, and their task lists.
            Engine.Prefabs["UINewcomerGuideAct"] = root => GuideBook(root.transform, "pointReward", "dayTab", "lisTask", "taskItem");
            foreach (string book in new[] { "NewPlayerBookFuXingView", "NewPlayerBookDalleLorView" })
                Engine.Prefabs[book] = root => GuideBook(root.transform, "m_pointReward_GameObject", "m_days_GameObject", "m_lisTask_EnhancedScroller", "m_taskItem_NewPlayerActTaskItem");
            Engine.Prefabs["UICollectionView"] = root =>
            {
                ScrollContent(root.transform, "m_tabBtnList_MScrollView", true);
                Transform role = root.transform.Find("m_role_GameObject");
                ScrollContent(role, "MScrollView0", false);
                ScrollContent(role, "MScrollView2", true);
            };
        }

        /// <summary>A list of cells (EnhancedScroller) at path under root, with its viewport and its template cell of that kind, sized.</summary>
        static void CellList<T>(Transform root, string path, string cell) where T : Component
        {
            Transform list = root.Find(path);
            var scroll = list.GetComponent<UnityEngine.UI.ScrollRect>() ?? list.gameObject.AddComponent<UnityEngine.UI.ScrollRect>();
            scroll.viewport = (RectTransform)new GameObject("Viewport", typeof(RectTransform)).transform;
            scroll.viewport.SetParent(list, false);
            scroll.viewport.sizeDelta = new Vector2(600, 700);
            Transform template = list.Find(cell);
            (template.GetComponent<RectTransform>() ?? template.gameObject.AddComponent<RectTransform>()).sizeDelta = new Vector2(600, 100);
            if (template.GetComponent<T>() == null) template.gameObject.AddComponent<T>();
        }

        /// <summary>A guide book: its five point rewards, its seven day tabs, its task list with its viewport and its task cell, sized.</summary>
        static void GuideBook(Transform root, string rewards, string days, string tasks, string task)
        {
            for (int i = 0; i < 5; i++) root.Find(rewards).Find("reward" + i);
            for (int i = 0; i < 7; i++) root.Find(days).Find("day" + i);
            var scroll = root.Find(tasks).gameObject.AddComponent<RectTransform>().gameObject.AddComponent<UnityEngine.UI.ScrollRect>();
            scroll.viewport = (RectTransform)new GameObject("Viewport", typeof(RectTransform)).transform;
            scroll.viewport.SetParent(scroll.transform, false);
            scroll.viewport.sizeDelta = new Vector2(750, 437);
            root.Find(task).gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(750, 120);
        }

        /// <summary>A prefab's part that reads its own references (UIRuntimeComponents) from where its copies are used: its children of those names and kinds, in order.</summary>
        static void Parts(Transform part, params (string name, System.Type type)[] children)
        {
            part.gameObject.AddComponent<UIRuntimeComponents>().m_objects = children.Select(c => c.type == typeof(GameObject)
                ? (Object)part.Find(c.name).gameObject : part.Find(c.name).gameObject.AddComponent(c.type)).ToArray();
        }

        /// <summary>A scroll view of that name under parent, with its content (a button group where its cells are tabs).</summary>
        static void ScrollContent(Transform parent, string name, bool group)
        {
            Transform list = parent.Find(name);
            var scroll = list.GetComponent<MScrollView>() ?? list.gameObject.AddComponent<MScrollView>();
            scroll.content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
            scroll.content.SetParent(list, false);
            if (group) scroll.content.gameObject.AddComponent<MButtonGroup>().buttonGroup = new System.Collections.Generic.List<MButton>();
        }

        /// <summary>The activities' windows (ActivityScenes.cs).</summary>
        static partial void RegisterActivities();
    }
}
