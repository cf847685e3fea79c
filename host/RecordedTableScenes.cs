// The prefabs that recorded tables (replays, tutorial tables) open: the five-joker table carries its effect
// controller with its table references unset, as the table (or the tutorial table) hands itself over (initView), and
// the three slots of its base cards; the tutorial table's guide carries its list of speeds and its caption; the
// settlement a result row a seat.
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
                    // The base cards' three slots.
                    Transform baseCards = root.transform.Find("TopParent/TopCenter/DownCards/Cards");
                    for (int slot = 0; slot < 3; slot++)
                        baseCards.Find("card" + slot);
                    // The tutorial's speed list, one option a speed of the guide's (1, 1.5 and 2 times).
                    if (table == "GuideUITableWuWangZha")
                    {
                        var speeds = root.transform.Find("GuideUIComment/speedOperation").GetComponent<UnityEngine.UI.Dropdown>();
                        speeds.options = new System.Collections.Generic.List<UnityEngine.UI.Dropdown.OptionData> { new("x1"), new("x1.5"), new("x2") };
                        speeds.captionText = speeds.transform.Find("Label").GetComponent<UnityEngine.UI.Text>();
                    }
                };
            // The five-joker settlement (also the tutorial's): one result row for each seat.
            Engine.Prefabs["UIJiesuanWuWangZha"] = root =>
            {
                for (int row = 1; row <= 3; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
            };
        }
    }
}
