// The card games' windows: the prefabs that the lobby, the secondary hall and the classic table load on their way
// open, with the references each hands its reader in list order.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterWindows()
        {
            // DDZ3DTableMgr: the 3D table root and the parent of the table models (the lobby hides the table on opening).
            Engine.Prefabs["DDZ3DTableMgr"] = root => Wire(root, ("m_Table", typeof(GameObject)), ("m_TablePos", typeof(Transform)));
            // UISecondaryHallView: the coin and diamond texts, the tab list and room items, the effects, the bubble tips and the
            // play-mode entries that UISecondaryHallView.InitUi takes.
            Engine.Prefabs["UISecondaryHallView"] = root => Wire(root,
                ("m_txtCoin", typeof(Text)), ("m_txtDiamond", typeof(Text)), ("m_settingRed", typeof(GameObject)),
                ("m_roomTitle", typeof(Text)), ("m_TabListItem", typeof(GameObject)),
                ("m_TabList", typeof(RectTransform)), ("m_ScrollView", typeof(ScrollRect)),
                ("m_SecondaryHallItem", typeof(GameObject)), ("m_centerContent", typeof(RectTransform)),
                ("m_leftTop", typeof(RectTransform)), ("m_SecondaryHallItemFold", typeof(GameObject)),
                ("m_CardTypeCollect", typeof(GameObject)), ("m_btnGameReward", typeof(GameObject)),
                ("m_GameRewardRedPoint", typeof(GameObject)), ("m_Center", typeof(RectTransform)),
                ("m_cardTypeCollectRedPoint", typeof(GameObject)), ("m_infoBtn", typeof(GameObject)),
                ("m_WangzheEff", typeof(GameObject)), ("m_DianfengEff", typeof(GameObject)),
                ("m_XuanzhongEff", typeof(GameObject)), ("m_XuanzhongEffSmall", typeof(GameObject)),
                ("m_ContentRoot", typeof(CanvasGroup)), ("m_BgRoot", typeof(CanvasGroup)),
                ("m_BubbleTips", typeof(RectTransform)), ("m_bubbleTips_text_name", typeof(Text)),
                ("m_bubbleTips_text_des", typeof(Text)), ("m_tips_img_reward", typeof(Image)),
                ("m_textRoot", typeof(RectTransform)), ("m_tip_bg", typeof(RectTransform)),
                ("m_playModeChallengeRedPoint", typeof(GameObject)), ("m_PlayModeChallenge", typeof(GameObject)),
                ("m_btn_welfareLobbyNoGet", typeof(GameObject)), ("m_btn_welfareLobbyCanGet", typeof(GameObject)),
                ("m_DarkCardsKing", typeof(GameObject)), ("m_DarkCardBattlePass", typeof(GameObject)),
                ("m_DarkCardBattlePassRedPoint", typeof(GameObject)), ("m_DarkCardStarTip", typeof(GameObject)));
            // The room item that the hall copies for each room: its references, and its background as the MButton (event 1) that
            // enters the room (hand wiring until the prefab references come from the reader).
            Engine.Prefabs["UISecondaryHallView"] += root =>
            {
                // The hall's own buttons, by their event ids 1 to 14 in list order.
                var buttons = root.GetComponent<DDZ.UIRuntimeComponents>().ButtonList;
                string[] names = { "bgRoom", "_backBtn", "_infoBtn", "btn_cardTypeCollect", "btnGameReward", "_btn_coin", "_btn_diamond",
                    "_btn_setting", "btn_playModeChallenge", "btn_DarkCardBattlePass", "btn_darkCardsKing", "btn_darkCardStar", "btn_welfareLobby", "tip_bg" };
                for (int i = 0; i < names.Length; i++)
                {
                    var button = root.transform.Find(names[i]).gameObject.AddComponent<DDZ.UI.MButton>();
                    button.eventID = i + 1;
                    buttons.Add(button);
                }
                // The tab item that the hall copies for each tab: an MButton with its mask, label and red point.
                GameObject tab = root.transform.Find("m_TabListItem").gameObject;
                tab.AddComponent<DDZ.UI.MButton>();
                Wire(tab, ("m_bg", typeof(GameObject)), ("m_mask", typeof(GameObject)), ("m_text", typeof(Text)), ("m_redPoint", typeof(GameObject)));
                GameObject item = root.transform.Find("m_SecondaryHallItem").gameObject;
                var list = Wire(item, ("m_bgImage", typeof(Image)), ("m_avatarImage", typeof(Image)), ("m_title", typeof(Text)),
                    ("m_peopleNum", typeof(Text)), ("m_peopleRangeNum", typeof(Text)), ("m_EnterRoot", typeof(RectTransform)),
                    ("m_NumRoot", typeof(RectTransform)), ("m_ExtendRoot", typeof(RectTransform)), ("m_board_tab1", typeof(RectTransform)),
                    ("m_board_tab2", typeof(RectTransform)), ("m_board_tab3", typeof(RectTransform)), ("m_TopRoot", typeof(RectTransform)),
                    ("m_board_tab1", typeof(Image)), ("m_board_tab2", typeof(Image)), ("m_board_tab3", typeof(Image)),
                    ("m_Eff", typeof(RectTransform)), ("m_iconPeople", typeof(GameObject)), ("m_imgLock", typeof(Image)), ("m_txtLock", typeof(Text)));
                var enter = item.transform.Find("m_bgImage").gameObject.AddComponent<DDZ.UI.MButton>();
                enter.eventID = 1;
                list.ButtonList.Add(enter);
            };
            // The classic table: each seat's head carries the share bar (UIShareTableCom) with its references; the result's gold
            // fly effect hands TableGoldFly its particle and target point.
            Engine.Prefabs["UITableJD"] = root =>
            {
                foreach (string head in new[] { "OtherHeadParent/LeftPlayer/TableHeadOtherPlayer", "OtherHeadParent/RightPlayer/TableHeadOtherPlayer", "BottomParent/MyPlayer" })
                {
                    GameObject share = root.transform.Find(head + "/UIShareTableCom").gameObject;
                    Wire(share, ("m_pic", typeof(Image)), ("m_shareRoot", typeof(GameObject)), ("m_tip", typeof(Text)),
                        ("m_thankRoot", typeof(GameObject)), ("m_leftTip", typeof(Text)), ("m_rightTip", typeof(Text)),
                        ("m_upTip", typeof(Text)), ("m_myTip", typeof(Text)), ("m_tip_QUICountdown", typeof(DDZ.QUICountdown)));
                    share.AddComponent<DDZ.UI.UIShareTableCom>();
                }
                // The top bar's three base-card slots (hand wiring until the prefab references come from the reader).
                for (int slot = 0; slot < 3; slot++) root.transform.Find("TopParent/TopCenter/DownCards/Cards/card" + slot);
                // The table's effect controller, its table references unset: the table hands itself over (initView).
                var fx = root.AddComponent<DDZ.JDTableFxCtrl>();
                foreach (Component table in new Component[] { fx._uiTableJD, fx._uiTableMatchJD })
                    if (table != null) Object.DestroyImmediate(table.gameObject, true);
                fx._uiTableJD = null;
                fx._uiTableMatchJD = null;
            };
            // The lobby's classic entry carries its own button kind (hand wiring until the prefab references come from the reader).
            Engine.Prefabs["btn_jingdian"] = root => root.AddComponent<DDZ.LobbyEnterBtnJingdian>();
            // The matching view that the table shows as the seats fill: its references, and each seat badge's (hand wiring until
            // the prefab references come from the reader).
            Engine.Prefabs["UIMatchView"] = root =>
            {
                Wire(root, ("m_startRoot", typeof(GameObject)), ("m_timeRoot", typeof(GameObject)), ("m_time", typeof(Text)),
                    ("m_tip", typeof(Text)), ("m_closeBtn", typeof(GameObject)), ("m_RandomTip", typeof(GameObject)), ("m_MaxWin", typeof(Text)),
                    ("m_QXTicket", typeof(Text)), ("m_timeRoot", typeof(Image)), ("m_expectTime", typeof(Text)), ("m_Ticket", typeof(Text)),
                    ("m_playerInfo1", typeof(GameObject)), ("m_playerInfo2", typeof(GameObject)), ("m_playerInfo3", typeof(GameObject)),
                    ("m_playerInfo4", typeof(GameObject)));
                for (int seat = 1; seat <= 4; seat++)
                    Wire(root.transform.Find("m_playerInfo" + seat).gameObject, ("m_head", typeof(DDZ.UI.MImage)), ("m_headFrame", typeof(DDZ.UI.MImage)),
                        ("m_name", typeof(DDZ.UI.MText)), ("m_lv", typeof(DDZ.UI.MText)), ("m_rank", typeof(DDZ.UI.MImage)),
                        ("m_levelBg", typeof(GameObject)), ("m_zhuBoPkTag", typeof(GameObject)), ("m_zhuBoPkTagText", typeof(DDZ.UI.MText)));
            };
            // The settlement's peak-match button and result rows (hand wiring until the prefab references come from the reader).
            Engine.Prefabs["UIJiesuanJD"] = root =>
            {
                root.transform.Find("ContentRoot/BtnsParent/BtnDianFengSai").gameObject.AddComponent<Button>();
                // One result row for each seat.
                for (int row = 1; row <= 3; row++) root.transform.Find("ContentRoot/jiesuanShow/playInfos/PlayInfo" + row);
            };
            Engine.Prefabs["DDZ_jinbi_fly_particle"] = root => Wire(root, ("m_uIParticle", typeof(RectTransform)), ("m_targetpoint", typeof(RectTransform)));
            // The resource manager loads the low-memory version of an effect ("_l") where the device asks for it.
            Engine.Prefabs["DDZ_jinbi_fly_particle_l"] = Engine.Prefabs["DDZ_jinbi_fly_particle"];
        }

        /// <summary>The card games' windows (WindowScenes.cs).</summary>
        static partial void RegisterWindows();
    }
}
