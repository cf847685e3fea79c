// The prefabs of the lobby's feature entries (LobbyEnterMgr's paths), each with the entry's kind: the matches, the
// friend rooms, the endgame puzzles and their match, the arena's levels and the mode list; and the parts of the windows
// they open that their code counts: the endgame's level list scrolls pages of nine level nodes (CJScrollItem1 and 2)
// and its end page; the fans match's sign-up window has its sign button.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterLobbyEntries()
        {
            Engine.Prefabs["btn_match"] = root => root.AddComponent<DDZ.LobbyEnterBtnMatch>();
            Engine.Prefabs["btn_friend"] = root => root.AddComponent<DDZ.LobbyEnterBtnFriend>();
            Engine.Prefabs["btn_canju"] = root => root.AddComponent<DDZ.LobbyEnterBtnCanju>();
            Engine.Prefabs["btn_canjuMatch"] = root => root.AddComponent<DDZ.LobbyEnterBtnCanjuMatch>();
            Engine.Prefabs["btn_xingtuchuangguan"] = root => root.AddComponent<DDZ.LobbyEnterBtnXingtuchuangguan>();
            Engine.Prefabs["btn_doudizhu"] = root => root.AddComponent<DDZ.LobbyEnterBtnDoudizhu>();
            // The mode list's button, one a mode.
            Engine.Prefabs["mode_btn_common"] = root => root.AddComponent<DDZ.UI.mode_btn_common>();

            Engine.Prefabs["DDZCanjuLevelSel"] = root => EnhancedList(root.transform, "ScrollLevels", 1920, 1080);
            foreach (string page in new[] { "CJScrollItem1", "CJScrollItem2" })
                Engine.Prefabs[page] = root =>
                {
                    for (int node = 0; node < 9; node++) root.transform.Find("PanelRefPoints/CJLevelNode" + node).gameObject.AddComponent<DDZ.UI.CanjuLevelNode>();
                    root.AddComponent<DDZ.UI.CJScrollItemView>();
                };
            Engine.Prefabs["CJScrollItemEnd"] = root => root.AddComponent<DDZ.EnhancedUI.EnhancedScroller.EnhancedScrollerCellView>();
            // The fans match's sign-up window: its sign button stands alone, in no button group.
            Engine.Prefabs["FansMatchSign"] = root => root.transform.Find("_signBtn").gameObject.AddComponent<DDZ.UI.MButton>().mButtonGroup = null;
        }
    }
}
