// The card games' windows: the prefabs that the lobby, the secondary hall and the classic table load on their way
// open, with the parts each carries; the references each hands its readers come from the readers (PrefabWiring.cs).
using System.Linq;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterWindows()
        {
            Engine.PlaceholderComponentAdded = component =>
            {
                // A dark-cards table made blank for a part's reference to its table (an operator's) is not the window,
                // which stands on its layer: it stays asleep.
                if (component is DDZ.UI.UITableDarkCard or DDZ.UI.GuideUITableDarkCard && component.transform.parent?.GetComponents<DDZ.UI.UICanvasLayer>().Length == 0)
                    component.gameObject.SetActive(false);
                HandReferences(component);
                // The mail window loads its cell itself (its field stays empty in its prefab until then, and the list
                // counts no cells without it).
                if (component is DDZ.UI.UIEmailView mail) mail.cellViewPrefab = null;
            };
            // The classic table: each seat's head carries the share bar (UIShareTableCom).
            Engine.Prefabs["UITableJD"] = root =>
            {
                foreach (string head in new[] { "OtherHeadParent/LeftPlayer/TableHeadOtherPlayer", "OtherHeadParent/RightPlayer/TableHeadOtherPlayer", "BottomParent/MyPlayer" })
                    root.transform.Find(head + "/UIShareTableCom").gameObject.AddComponent<DDZ.UI.UIShareTableCom>();
                // The top bar's three base-card slots.
                for (int slot = 0; slot < 3; slot++) root.transform.Find("TopParent/TopCenter/DownCards/Cards/card" + slot);
                TableFx(root);
            };
            // The lobby's classic entry carries its own button kind.
            Engine.Prefabs["btn_jingdian"] = root => root.AddComponent<DDZ.LobbyEnterBtnJingdian>();
            Engine.Prefabs["btn_pdk"] = root => root.AddComponent<DDZ.LobbyEnterBtnPdk>();
            // The landlord modes' entries carry theirs.
            Engine.Prefabs["btn_bxp"] = root => root.AddComponent<DDZ.LobbyEnterBtnBxp>();
            Engine.Prefabs["btn_gogogonew"] = root => root.AddComponent<DDZ.LobbyEnterBtnGoGoGo>();
            Engine.Prefabs["btn_gogogonewImg"] = root => root.AddComponent<DDZ.LobbyEnterBtnGoGoGoImg>();
            Engine.Prefabs["btn_shuangdizhu"] = root => root.AddComponent<DDZ.LobbyEnterBtnShuangDiZhu>();
            Engine.Prefabs["btn_LongWangDou"] = root => root.AddComponent<DDZ.LobbyEnterBtnLongWangDou>();
            Engine.Prefabs["btn_LongWangDouImg"] = root => root.AddComponent<DDZ.LobbyEnterBtnLongWangDouImg>();
            // The four-seat tables' entries carry theirs.
            Engine.Prefabs["btn_guanegg_spine"] = root => root.AddComponent<DDZ.LobbyEnterBtnGuanEggSpine>();
            Engine.Prefabs["btn_bxpguanegg_spine"] = root => root.AddComponent<DDZ.LobbyEnterBtnBxpGuanEggSpine>();
            // The four-seat table's effect controller, its table reference unset: the table hands itself over (initView).
            Engine.Prefabs["UITableGuanEgg"] = root =>
            {
                root.AddComponent<RectTransform>();
                var fx = root.AddComponent<DDZ.DDZGuanEggTableFxCtrl>();
                if (fx._uiTable != null) Object.DestroyImmediate(fx._uiTable.gameObject, true);
                fx._uiTable = null;
                // The hand's columns, one for each card value as the table sorts them (EggCardInfo's sorted numbers).
                for (int value = 1; value <= 16; value++) root.transform.Find("MyHandCardVertical/" + value);
            };
            // The super guandan entry and table, as the guandan ones.
            Engine.Prefabs["btn_superguandan"] = root => root.AddComponent<DDZ.LobbyEnterBtnSuperGuanEgg>();
            Engine.Prefabs["UITableSuperGuanEgg"] = root =>
            {
                EffectController(root, typeof(DDZ.DDZSuperGuanEggTableFxCtrl));
                for (int value = 1; value <= 16; value++) root.transform.Find("MyHandCardVertical/" + value);
            };
            // A column's row of the super guandan hand: five card places, UI objects with their card's face; a place carries
            // no pointer listener, the table adds it.
            Engine.Prefabs["SuperGuanEggCardGroup"] = root =>
            {
                root.AddComponent<RectTransform>();
                for (int card = 0; card < 5; card++)
                {
                    Transform place = new GameObject("card" + card, typeof(RectTransform)).transform;
                    place.SetParent(root.transform, false);
                    root.transform.Find("faces/" + card + "/Panel/Front").parent.SetParent(place, false);
                }
                Object.DestroyImmediate(root.transform.Find("faces").gameObject, true);
            };
            // Its settlement: the peak-match button and a result row for each of the four seats.
            Engine.Prefabs["UIJiesuanGuanEgg"] = root =>
            {
                root.transform.Find("ContentRoot/BtnsParent/BtnDianFengSai").gameObject.AddComponent<UnityEngine.UI.Button>();
                for (int row = 1; row <= 4; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
            };
            Engine.Prefabs["UIJiesuanSuperGuanEgg"] = Engine.Prefabs["UIJiesuanGuanEgg"];
            // The dark-cards entry, and its table with its effect controller.
            Engine.Prefabs["btn_darkcard"] = root => root.AddComponent<DDZ.LobbyEnterBtnDarkCard>();
            Engine.Prefabs["UITableDarkCard"] = root => EffectController(root, typeof(DDZ.DarkCardTableFxCtrl));
            Engine.Prefabs["UIJiesuanDarkCard"] = Engine.Prefabs["UIJiesuanGuanEgg"];
            // The settlement's peak-match button and one result row for each seat.
            Engine.Prefabs["UIJiesuanJD"] = root =>
            {
                root.transform.Find("ContentRoot/BtnsParent/BtnDianFengSai").gameObject.AddComponent<UnityEngine.UI.Button>();
                for (int row = 1; row <= 3; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
            };
            foreach (string settlement in new[] { "UIJiesuanPDK", "UIJiesuanWuWangZha", "UIJiesuanDLJD", "UIJiesuanLWD", "UIJiesuanErDou", "UIJiesuanTDLZ" })
                Engine.Prefabs[settlement] = Engine.Prefabs["UIJiesuanJD"];
            // The four-seat settlement's fourth row.
            Engine.Prefabs["UIJiesuanNormal4"] = root =>
            {
                Engine.Prefabs["UIJiesuanJD"](root);
                root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo4");
            };
            Engine.Prefabs["UIJiesuanBigbang"] = Engine.Prefabs["UIJiesuanNormal4"];
        }

        /// <summary>The other landlord tables' top bars: a slot for each base card (normal4's eight), as on the classic table, and the wild-card table's two wild cards, beside the parts registered before.</summary>
        static void RegisterLandlordTables()
        {
            foreach (string table in new[] { "UITableWuWangZha", "UITableJD_DoubleLandlord", "UITableErdou", "UITableTDLZ", "UITableLongWangDou", "UITableBigBang", "UITableNormal4" })
            {
                Engine.Prefabs.TryGetValue(table, out System.Action<GameObject> before);
                Engine.Prefabs[table] = root =>
                {
                    before?.Invoke(root);
                    if (TableFxOf.TryGetValue(table, out System.Type fxType)) TableFxWithoutTables(root, fxType);
                    string slots = table == "UITableNormal4" ? "TopParent/DownCards/Cards/card" : "TopParent/TopCenter/DownCards/Cards/card";
                    // The double-landlord table's three more slots hold the second landlord's copy.
                    for (int i = 0; i < (table == "UITableNormal4" ? 8 : table == "UITableJD_DoubleLandlord" ? 6 : 3); i++) root.transform.Find(slots + i);
                    // The wild-card table's top bar: its sky and ground wild cards, which turn gray when all four of a kind are played.
                    if (table == "UITableTDLZ")
                        for (int i = 0; i < 2; i++) root.transform.Find("TopParent/TopCenter/LZCards/card" + i).gameObject.AddComponent<DDZ.UI.TDLZCardEndComponent>();
                };
            }
        }

        /// <summary>The landlord tables whose effect controller the table looks up rather than adds.</summary>
        static readonly System.Collections.Generic.Dictionary<string, System.Type> TableFxOf = new System.Collections.Generic.Dictionary<string, System.Type>
        {
            ["UITableErdou"] = typeof(DDZ.JDTableFxCtrl), ["UITableJD_DoubleLandlord"] = typeof(DDZ.DLJDTableFxCtrl),
            ["UITableLongWangDou"] = typeof(DDZ.LWDTableFxCtrl), ["UITableBigBang"] = typeof(DDZ.DDZBigBangTableFxCtrl),
        };

        /// <summary>An effect controller with its table references unset (as TableFx), on the table's UI object: the table hands itself over.</summary>
        static void TableFxWithoutTables(GameObject root, System.Type fxType)
        {
            root.AddComponent<RectTransform>();
            Component fx = root.AddComponent(fxType);
            foreach (var field in fxType.GetFields().Where(field => typeof(DDZ.UI.UIBaseView).IsAssignableFrom(field.FieldType)))
            {
                if (field.GetValue(fx) is Component view && view != null) Object.DestroyImmediate(view.gameObject, true);
                field.SetValue(fx, null);
            }
        }

        /// <summary>The table's effect controller on the table's UI object, its table references unset: the table hands itself over (initView).</summary>
        static void TableFx(GameObject root)
        {
            root.AddComponent<RectTransform>();
            var fx = root.AddComponent<DDZ.JDTableFxCtrl>();
            foreach (Component table in new Component[] { fx._uiTableJD, fx._uiTableMatchJD })
                if (table != null) Object.DestroyImmediate(table.gameObject, true);
            fx._uiTableJD = null;
            fx._uiTableMatchJD = null;
        }

        /// <summary>The card games' windows (WindowScenes.cs).</summary>
        static partial void RegisterWindows();
    }
}
