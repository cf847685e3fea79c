// The prefabs of the tables' side windows and of the streamers' entries, with the parts their code counts: the
// invitational's lobby entry carries its button's script, the new fans matches' list its scroll view's width, its table
// its base-card slots and effect controller. The streamers' records and a streamer's page carry their lists' scroll
// views and their rows: two streamers a row, two game records a row; the page its follow toggle's two graphics and its
// modes' filter list.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterStreamerTable()
        {
            // The new fans matches' list: its scroll view as wide as the list's art, four cells.
            Engine.Prefabs["FansMatchList310"] = root => EnhancedList(root.transform, "lisAnchor", 1180, 400);
            // The new fans match's table: the top bar's base-card slots and its effect controller with its table unset, as
            // the table hands itself over (as the other fans match's table, MatchScenes.cs).
            Engine.Prefabs["UITableJD_FansMatch310"] = root =>
            {
                BaseCardSlots(root);
                var fx = root.AddComponent<DDZ.FansMatchJDTableFxCtrl310>();
                if (fx._uiTableFansMatchJD != null) Object.DestroyImmediate(fx._uiTableFansMatchJD.gameObject, true);
                fx._uiTableFansMatchJD = null;
            };
            // The invitational's lobby entry.
            Engine.Prefabs["btn_arenaOB"] = root => root.AddComponent<DDZ.LobbyEnterBtnArenaOB>();
            RecordList<DDZ.UI.AnchorGameRecordItem, DDZ.UI.AnchorRecordItem>("AnchorGameRecord", "m_lisAnchor_AnchorGameRecordList");
            RecordList<DDZ.UI.AnchorHomepageItem, DDZ.UI.GameRecordItem>("AnchorHomepage", "m_lisAnchor_AnchorHomepageList");
            // A streamer's page: its follow toggle's on and off graphics, and its modes' filter, a list of a row sample.
            Engine.Prefabs["AnchorHomepage"] += root =>
            {
                root.transform.Find("m_favor_Toggle/on");
                root.transform.Find("m_favor_Toggle/off");
                root.transform.Find("m_filter_Toggle/scroll/container").GetComponent<RectTransform>();
                root.transform.Find("m_filter_Toggle/scroll/_filterItem").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 40);
            };
        }

        /// <summary>A window's scrolled list of rows (its row sample itemNode beside the list), each of two cells.</summary>
        static void RecordList<TRow, TCell>(string prefab, string list) where TRow : Component where TCell : Component
        {
            Engine.Prefabs[prefab] = root =>
            {
                EnhancedList(root.transform, list, 1400, 700);
                var row = root.transform.Find("itemNode").GetComponent<RectTransform>();
                row.sizeDelta = new Vector2(1400, 200);
                for (int cell = 0; cell < 2; cell++) row.Find("cell" + cell).gameObject.AddComponent<TCell>();
                row.gameObject.AddComponent<TRow>();
                // The sample row stays hidden; the list shows its copies.
                row.gameObject.SetActive(false);
            };
        }
    }
}
