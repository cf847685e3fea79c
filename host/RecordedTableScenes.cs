// The prefabs that recorded tables (replays, tutorial tables) open: the five-joker and double-landlord tables carry their effect
// controller with its table references unset, as the table (or the tutorial table) hands itself over (initView), and
// the slots of its base cards; the tutorial table's guide carries its list of speeds and its caption; the
// settlement a result row a seat.
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterRecordedTables()
        {
            foreach (string table in new[] { "UITableWuWangZha", "GuideUITableWuWangZha", "GuideUITableJD_DL" })
                Engine.Prefabs[table] = root =>
                {
                    if (table != "GuideUITableJD_DL")
                    {
                        root.AddComponent<RectTransform>();
                        var fx = root.AddComponent<DDZ.WuWangZhaTableFxCtrl>();
                        foreach (Component view in new Component[] { fx._uiTable, fx._guideUITable })
                            if (view != null) Object.DestroyImmediate(view.gameObject, true);
                        fx._uiTable = null;
                        fx._guideUITable = null;
                    }
                    else
                    {
                        root.AddComponent<RectTransform>();
                        var fx = root.AddComponent<DDZ.DLJDTableFxCtrl>();
                        foreach (Component view in new Component[] { fx._uiTableJD, fx._guideUITableJD })
                            if (view != null) Object.DestroyImmediate(view.gameObject, true);
                        fx._uiTableJD = null;
                        fx._guideUITableJD = null;
                    }
                    // The base cards' slots: three, six at the double-landlord table, which shows them for each landlord.
                    Transform baseCards = root.transform.Find("TopParent/TopCenter/DownCards/Cards");
                    for (int slot = 0; slot < (table == "GuideUITableJD_DL" ? 6 : 3); slot++)
                        baseCards.Find("card" + slot);
                    if (table.StartsWith("Guide")) GuideComment(root);
                };
            // The gandengyan, zhahongyan, qiwangwuersan and dark-cards tutorial tables carry their effect controllers as their live tables do.
            foreach (var (table, fx) in new[] { ("GuideUITableGDY", typeof(DDZ.GDYTableFxCtrl)), ("GuideUITableGDY_XL", typeof(DDZ.GDYTableFxCtrl_XL)), ("GuideUITableTALVARIO", typeof(DDZ.TALVARIOTableFxCtrl)), ("GuideUITableDarkCard", typeof(DDZ.DarkCardTableFxCtrl)) })
                Engine.Prefabs[table] = root =>
                {
                    EffectController(root, fx);
                    GuideComment(root);
                };
            // The super guandan tutorial table, as the live one: its effect controller and its hand's columns, in a UI
            // object the table lays out.
            Engine.Prefabs["GuideUITableSuperGuanEgg"] = root =>
            {
                EffectController(root, typeof(DDZ.GuideDDZSuperGuanEggTableFxCtrl));
                root.transform.Find("MyHandCardVertical").gameObject.AddComponent<RectTransform>();
                for (int value = 1; value <= 16; value++) root.transform.Find("MyHandCardVertical/" + value);
                GuideComment(root);
            };
            // The qiwangwuersan cards' faces are UI objects.
            foreach (string card in new[] { "TALVARIOCardPrefab", "TALVARIOCardOutPrefab" })
                Engine.Prefabs[card] = root => root.transform.Find("Panel/Front").gameObject.AddComponent<RectTransform>();
            // The xueliubabao tutorial table: the live table's parts, its guide, and the click behind the guide's masks. As
            // at the live table, it adds its four operators itself, and no prefab hands the player's its countdown.
            Engine.Prefabs["GuideUITableXueLiu"] = root =>
            {
                Engine.Prefabs["UITableXueLiu"](root);
                GuideComment(root);
                root.transform.Find("BackClick").gameObject.AddComponent<DDZ.UI.XLBackClick>();
            };
            Engine.PlaceholderComponentAdded += c =>
            {
                if (c is DDZ.UI.GuideXLMyOperator op) op._clockCountdown = null;
                if (c is DDZ.UI.GuideUITableXL table)
                    foreach (var field in typeof(DDZ.UI.GuideUITableXL).GetFields().Where(f => typeof(DDZ.UI.GuideXLBaseOperator).IsAssignableFrom(f.FieldType)))
                    {
                        if (field.GetValue(table) is Component blank) Object.DestroyImmediate(blank.gameObject);
                        field.SetValue(table, null);
                    }
            };
            // The xueliubabao mirror tutorial's mirror window: the live one's.
            Engine.Prefabs["GuideUIXLMirrorView"] = root => Engine.Prefabs["UIXLMirrorView"](root);
            // The dark-cards tutorial's settlement: the live one's.
            Engine.Prefabs["GuideUIJiesuanDarkCard"] = root => Engine.Prefabs["UIJiesuanDarkCard"](root);
            // The five-joker and double-landlord settlements (also the tutorials'): one result row for each seat.
            foreach (string settlement in new[] { "UIJiesuanWuWangZha", "UIJiesuanDLJD" })
                Engine.Prefabs[settlement] = root =>
                {
                    for (int row = 1; row <= 3; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
                };
            // The qiwangwuersan settlement (also the tutorial's): a result row for each of its four seats.
            Engine.Prefabs["UIJiesuanTALVARIO"] = root =>
            {
                for (int row = 1; row <= 4; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
            };
        }

        /// <summary>
        /// The tutorial guide's speed list, one option a speed of the guide's (1, 1.5 and 2 times), and its bubble, a UI
        /// object sized to its text.
        /// </summary>
        static void GuideComment(GameObject root)
        {
            foreach (string bubble in new[] { "GuideUIComment/BubbleTip/tip", "GuideUIComment/BubbleTip/tip/content" })
                root.transform.Find(bubble).gameObject.AddComponent<RectTransform>();
            var speeds = root.transform.Find("GuideUIComment/speedOperation").GetComponent<UnityEngine.UI.Dropdown>();
            speeds.options = new System.Collections.Generic.List<UnityEngine.UI.Dropdown.OptionData> { new("x1"), new("x1.5"), new("x2") };
            speeds.captionText = speeds.transform.Find("Label").GetComponent<UnityEngine.UI.Text>();
        }
    }
}
