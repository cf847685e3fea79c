// The prefabs of the matches', friend rooms', fans matches' and villages' windows, with the parts their code counts: the friend
// room's join pad carries the six slots of a room number (num0 to num5); the fans match list's scroll view has its
// width; the match's reward window has its reward slots, the fans match's settlement a result row a seat, the village list's page cell its five village slots; the match table, the friend table and the fans match's table
// carry the top bar's base-card slots and their effect controllers with the table references unset, as each table
// hands itself over (initView): blank tables there would wake and close the table mid-setup.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterMatchWindows()
        {
            Engine.Prefabs["UIJoinRoom"] = root =>
            {
                Transform slots = root.transform.Find("ContentRoot/View/number/roomnumber");
                for (int i = 0; i < 6; i++)
                    slots.Find("num" + i);
            };
            foreach (string table in new[] { "UITableMatch", "UIFriendTableJD" })
                Engine.Prefabs[table] = root =>
                {
                    BaseCardSlots(root);
                    TableFx(root);
                };
            // The fans match list's scroll view is as wide as the list's art, four cells (FansMatchList.cellItemWidth).
            Engine.Prefabs["FansMatchList"] = root => EnhancedList(root.transform, "m_list_EnhancedScroller", 1180, 400);
            // The match's reward window: a slot for each reward it shows.
            Engine.Prefabs["DDZArenaReward"] = root =>
            {
                for (int slot = 0; slot < 3; slot++) root.transform.Find("ContentRoot/Node/RewardContent/reward" + slot);
            };
            // The fans match's settlement: one result row for each seat.
            Engine.Prefabs["UIJiesuanJD_FansMatch"] = root =>
            {
                for (int row = 1; row <= 3; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
            };
            // The streamers' villages: the list's scroll view, and its page cell with the five village slots it shows.
            Engine.Prefabs["VillageOfAnchorList"] = root =>
            {
                Transform list = root.transform.Find("ContentRoot/Right/listContainer/ListView");
                EnhancedList(list, "list", 1400, 700);
                Transform page = list.Find("ItemNode");
                page.gameObject.AddComponent<DDZ.UI.VillageOfAnchorListItem>();
                for (int slot = 0; slot < 5; slot++) page.Find("item" + slot);
            };
            Engine.Prefabs["UITableJD_FansMatch"] = root =>
            {
                BaseCardSlots(root);
                root.AddComponent<RectTransform>();
                var fx = root.AddComponent<DDZ.FansMatchJDTableFxCtrl>();
                if (fx._uiTableFansMatchJD != null) Object.DestroyImmediate(fx._uiTableFansMatchJD.gameObject, true);
                fx._uiTableFansMatchJD = null;
            };
        }

        /// <summary>A list of cells (EnhancedScroller) at path under parent, with its viewport of that size and the viewport's content.</summary>
        static void EnhancedList(Transform parent, string path, float width, float height)
        {
            var list = parent.Find(path).gameObject.AddComponent<DDZ.EnhancedUI.EnhancedScroller.EnhancedScroller>();
            var viewport = new GameObject("Viewport", typeof(RectTransform)).GetComponent<RectTransform>();
            viewport.SetParent(list.transform, false);
            viewport.sizeDelta = new Vector2(width, height);
            list.ScrollRect.viewport = viewport;
            list.ScrollRect.content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
            list.ScrollRect.content.SetParent(viewport, false);
        }

        /// <summary>The top bar's three base-card slots, which the landlord's base cards are shown in.</summary>
        static void BaseCardSlots(GameObject root)
        {
            for (int slot = 0; slot < 3; slot++) root.transform.Find("TopParent/TopCenter/DownCards/Cards/card" + slot);
        }
    }
}
