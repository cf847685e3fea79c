// The prefabs of the tables without the landlord bidding, with the parts their code needs: each lobby entry carries its
// own button kind; each table carries its effect controller with its table references unset, as the table hands
// itself over (initView): a blank table there would wake and set up a table of its own; the target task the tables
// place in their top bar is a UI object.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterPlayTables()
        {
            Engine.Prefabs["btn_zdy"] = root => root.AddComponent<DDZ.LobbyEnterBtnGDY>();
            Engine.Prefabs["btn_zhahongYanNew"] = root => root.AddComponent<DDZ.LobbyEnterBtnZhaHongYanSpine>();
            Engine.Prefabs["btn_bdk"] = root => root.AddComponent<DDZ.LobbyEnterBtnBiaodekuai>();
            Engine.Prefabs["btn_bigbang"] = root => root.AddComponent<DDZ.LobbyEnterBtnBigbang>();
            Engine.Prefabs["UITableGDY"] = root => EffectController(root, typeof(DDZ.GDYTableFxCtrl));
            Engine.Prefabs["UITableGDY_XL"] = root => EffectController(root, typeof(DDZ.GDYTableFxCtrl_XL));
            Engine.Prefabs["btn_qiwangwuersan"] = root => root.AddComponent<DDZ.LobbyEnterBtnQiwangwuersan>();
            Engine.Prefabs["btn_babaopai_spine"] = root => root.AddComponent<DDZ.LobbyEnterBtnBabaopaiSpine>();
            Engine.Prefabs["btn_babaopai_jingxiang"] = root => root.AddComponent<DDZ.LobbyEnterBtnBabaopaiJingXiangSpine>();
            Engine.Prefabs["btn_babaopai_zhulu_spine"] = root => root.AddComponent<DDZ.LobbyEnterBtnBabaopaiZhuLuSpine>();
            Engine.Prefabs["btn_xueliubabaoBaihua"] = root => root.AddComponent<DDZ.LobbyEnterBtnXueliubabaoBaihua>();
            // The table is a UI object, its parts too (each seat's layout groups: its hand, its discards, its zhulu scores).
            // The player's operator is added by the table, so no prefab hands it a countdown (it takes the lingji button's
            // when it sets up); the table adds its four operators itself, so the prefab holds none.
            // The mirror's cards beside the hand have two places, as the mirror's window has in each of its rows.
            Engine.Prefabs["UITableXueLiu"] = root =>
            {
                root.AddComponent<RectTransform>();
                for (int i = 0; i < 2; i++) root.transform.Find("mirrorCardNode/cardNode/card" + i);
                // The treasure cards' show and their places at the top, three each.
                for (int i = 0; i < 3; i++)
                {
                    foreach (string part in new[] { "Back", "Front/CardNum", "Front/ColorS" }) root.transform.Find($"nodeDuobao/cards/card{i}/{part}");
                    foreach (string part in new[] { "num", "type" }) root.transform.Find($"topDuobao/cards/card{i}/{part}");
                }
            };
            Engine.Prefabs["UIXLMirrorView"] = root =>
            {
                for (int i = 0; i < 2; i++) { root.transform.Find("ContentRoot/upNode/card" + i); root.transform.Find("ContentRoot/downNode/card" + i); }
            };
            Engine.PlaceholderComponentAdded += c =>
            {
                if (c is DDZ.UI.XLMyOperator op) op._clockCountdown = null;
                if (c is DDZ.UI.UITableXL table)
                    foreach (FieldInfo field in typeof(DDZ.UI.UITableXL).GetFields().Where(f => typeof(DDZ.UI.XLBaseOperator).IsAssignableFrom(f.FieldType)))
                    {
                        if (field.GetValue(table) is Component blank) UnityEngine.Object.DestroyImmediate(blank.gameObject);
                        field.SetValue(table, null);
                    }
            };
            Engine.Prefabs["UITableTALVARIO"] = root => EffectController(root, typeof(DDZ.TALVARIOTableFxCtrl));
            Engine.Prefabs["UITableGoFast"] = root => { EffectController(root, typeof(DDZ.GoFastTableFxCtrl)); OperationBarsHidden(root); };
            Engine.Prefabs["UITableGoFastChip"] = root => { EffectController(root, typeof(DDZ.GoFastChipTableFxCtrl)); OperationBarsHidden(root); };
            // Its cards' faces are UI objects.
            foreach (string card in new[] { "GDYCardPrefab", "GDYCardOutPrefab", "TALVARIOCardPrefab", "TALVARIOCardOutPrefab", "GoFastCardPrefab" })
                Engine.Prefabs[card] = root => root.transform.Find("Panel/Front").gameObject.AddComponent<RectTransform>();
            // The settlement's result row for each seat.
            Engine.Prefabs["UIJiesuanGDY"] = root =>
            {
                for (int row = 1; row <= 4; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
            };
            Engine.Prefabs["UIJiesuanGDY_XL"] = Engine.Prefabs["UIJiesuanGDY"];
            Engine.Prefabs["UIJiesuanXL"] = Engine.Prefabs["UIJiesuanGDY"];
            Engine.Prefabs["UIJiesuanTALVARIO"] = Engine.Prefabs["UIJiesuanGDY"];
            Engine.Prefabs["UIJiesuanGoFastChip"] = Engine.Prefabs["UIJiesuanGDY"];
            Engine.Prefabs["targettask"] = root => root.AddComponent<RectTransform>();
            // The mode guide's next button is a push button of no group: it is pressed once a page. The image template
            // lies hidden in the content, and the image clones follow it there.
            Engine.Prefabs["UITableGameGuidelView"] = root =>
            {
                root.transform.Find("NextButton").gameObject.AddComponent<DDZ.UI.MButton>().mButtonGroup = null;
                Transform template = root.transform.Find("m_ImageClone_Image");
                template.SetParent(root.transform.Find("m_Content_RectTransform"), false);
                template.gameObject.SetActive(false);
            };
        }

        /// <summary>The player's operation bars, hidden until a turn shows one (the table's room queue shows none).</summary>
        static void OperationBarsHidden(GameObject root)
        {
            foreach (string op in new[] { "PlayCardCanNotPassOp", "CantAffordOp", "PlayCardCanPassOp" })
                root.transform.Find("Operatings/MyPlayer/OpParent/" + op).gameObject.SetActive(false);
        }

        /// <summary>Adds the table's effect controller with no table views of its own, on the table's UI object.</summary>
        static void EffectController(GameObject root, Type controller)
        {
            root.AddComponent<RectTransform>();
            Component fx = root.AddComponent(controller);
            foreach (FieldInfo field in controller.GetFields())
                if (typeof(DDZ.UI.UIBaseView).IsAssignableFrom(field.FieldType) && field.GetValue(fx) is Component table)
                {
                    UnityEngine.Object.DestroyImmediate(table.gameObject, true);
                    field.SetValue(fx, null);
                }
        }
    }
}
