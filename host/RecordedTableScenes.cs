// The prefabs that recorded tables (replays, tutorial tables) open: the five-joker table carries its effect
// controller with its table references unset, as the table (or the tutorial table) hands itself over (initView).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterRecordedTables()
        {
            foreach (string table in new[] { "UITableWuWangZha", "GuideUITableWuWangZha" })
                Engine.Prefabs[table] = root =>
                {
                    var fx = root.AddComponent<DDZ.WuWangZhaTableFxCtrl>();
                    foreach (Component view in new Component[] { fx._uiTable, fx._guideUITable })
                        if (view != null) Object.DestroyImmediate(view.gameObject, true);
                    fx._uiTable = null;
                    fx._guideUITable = null;
                };
        }
    }
}
