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
                // The table's effect controller, its table references unset: the table hands itself over (initView).
                var fx = root.AddComponent<DDZ.JDTableFxCtrl>();
                foreach (Component table in new Component[] { fx._uiTableJD, fx._uiTableMatchJD })
                    if (table != null) Object.DestroyImmediate(table.gameObject, true);
                fx._uiTableJD = null;
                fx._uiTableMatchJD = null;
            };
            Engine.Prefabs["DDZ_jinbi_fly_particle"] = root => Wire(root, ("m_uIParticle", typeof(RectTransform)), ("m_targetpoint", typeof(RectTransform)));
        }

        /// <summary>The card games' windows (WindowScenes.cs).</summary>
        static partial void RegisterWindows();
    }
}
