/*
 * Result window shown after a failed attack in the defending-anchor event. Init sets the "escaped"
 * title; when the attack result in DefendingAnchorMgr._attackResult carries win/lose details,
 * InitDetail fills two defender rows and two attacker rows. The continue button sends SendInfo for
 * the stored room and anchor, then resets table state through LeaveTable. The close and OK buttons
 * do the same for a defender. None of these paths closes the window. It closes only in
 * OpenDefendingAnchorMain, which runs on each UI_DEFENDINGANCHOR_INFOUPDATE event while the window
 * is enabled. A non-defender pressing close or OK goes straight back to the lobby instead.
 */
using DG.Tweening;
using Google.Protobuf;

using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorChallengeFailView : UIBaseView
    {
        private GameObject root;

        private Button btnClose;
        private Button continueBtn;
        private Text anchorName;

        private Button okBtn;
        private Transform winLoseDetail;

        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            winLoseDetail = transform.Find("ContentRoot/detail");
            anchorName = root.transform.Find("anchorName").GetComponent<Text>();

            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            // Clearing the listeners before adding keeps a single handler on each button even if
            // initView runs more than once.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(OnClickBack);

            okBtn = root.transform.Find("okBtn").GetComponent<Button>();

            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(OnClickBack);

            continueBtn = root.transform.Find("continueBtn").GetComponent<Button>();

            continueBtn.onClick.RemoveAllListeners();
            continueBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                LeaveTable();
            });
        }

        private void OnClickBack()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");

            // Defenders take the same path as the continue button. Any other player drops the
            // event state: this window closes, the manager is cleared, the table info is nulled
            // and the lobby opens.
            if (Singleton<DefendingAnchorMgr>.Instance.IsDefender())
            {
                Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                LeaveTable();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorChallengeFailView>();
                Singleton<DefendingAnchorMgr>.Instance.Clear();
                MonoSingleton<XLManager>.Instance.tableInfo = null;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The handler is registered on every enable and removed in OnDisable, so info updates
            // reach this window only while it is visible.
            RegisterEventHandler();
            Init();
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, OpenDefendingAnchorMain);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, OpenDefendingAnchorMain);
        }

        private void OpenDefendingAnchorMain()
        {
            // When the info object is missing or isOk is 0, a timeout tip is shown and the method
            // returns without closing this window.
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo == null || Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.isOk == 0)
            {
                GameCommon.ShowTips("等待超时，活动自动关闭");
                return;
            }
             // The result view takes precedence. Otherwise the seven-star variant picks MainView2
             // over MainView. This window is closed only after the next one has been opened.
             if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.RESULT) {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorResultView>();
            }
             else if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
             {
                 MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView2>();
             }
             else {
                  MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorMainView>();
             }
             MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorChallengeFailView>();
        }

        public void Init()
        {
            DefendingAnchorAttackResult result = Singleton<DefendingAnchorMgr>.Instance._attackResult;

            // In seven-star mode the title names the fixed team label instead of result.defender.
            if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
            {
                anchorName.text = string.Format("<color=#65CEFF>很遗憾！</color>【{0}】<color=#65CEFF>成功逃脱了。</color>", "保卫团");
            }
            else
            {
                anchorName.text = string.Format("<color=#65CEFF>很遗憾！</color>【{0}】<color=#65CEFF>成功逃脱了。</color>", result.defender);
            }
            // This method never hides the detail block. With a null or empty detail list, the
            // block keeps whatever active state it already had.
            if (result.winLoseDetail != null && result.winLoseDetail.Count > 0)
            {
                winLoseDetail.gameObject.SetActive(true);
                InitDetail();
            }
        }

        public void InitDetail()
        {
            DefendingAnchorAttackResult result = Singleton<DefendingAnchorMgr>.Instance._attackResult; 
            // Only the first two entries of each side are shown. Fewer than two defenders or fewer
            // than two attackers makes the indexing below throw ArgumentOutOfRangeException; any
            // extra entries are ignored.
            List<ChipDetail> defendList = new List<ChipDetail>();
            List<ChipDetail> attackList = new List<ChipDetail>();
             
            // Entries with isDefender equal to 1 go to the defend list and all others, whatever
            // their value, go to the attack list. Each list keeps the order of winLoseDetail.
            foreach (ChipDetail chipDetail in result.winLoseDetail)
            {
                if (chipDetail.isDefender == 1)
                {
                    defendList.Add(chipDetail);
                }
                else
                {
                    attackList.Add(chipDetail);
                }
            }
            //防守队

            winLoseDetail.Find("defend/userName1").GetComponent<Text>().text = defendList[0].name;
            string deltaStr = "";
            // A positive deltaChip gets a "+" prefix. Zero and negative values both take the else
            // branch with a "-" prefix, and "(破产)" is appended only there, when isBankrupt is 1.
            // Example: deltaChip 0 with isBankrupt 0 shows "-" followed by the display string for
            // 0.
            if (defendList[0].deltaChip > 0) deltaStr = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(defendList[0].deltaChip));
            else
            {
                deltaStr = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(defendList[0].deltaChip));
                if (defendList[0].isBankrupt == 1)
                {
                    deltaStr = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(defendList[0].deltaChip));
                }
            }
            winLoseDetail.Find("defend/chip1").GetComponent<Text>().text = deltaStr;

            winLoseDetail.Find("defend/userName2").GetComponent<Text>().text = defendList[1].name;
            string deltaStr1 = "";
            // The second defender row follows the same sign and bankruptcy rules in its own
            // string.
            if (defendList[1].deltaChip > 0) deltaStr1 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(defendList[1].deltaChip));
            else
            {
                deltaStr1 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(defendList[1].deltaChip));
                if (defendList[1].isBankrupt == 1)
                {
                    deltaStr1 = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(defendList[1].deltaChip));
                }
            }
            winLoseDetail.Find("defend/chip2").GetComponent<Text>().text = deltaStr1;


            //进攻队
            winLoseDetail.Find("attack/userName1").GetComponent<Text>().text = attackList[0].name;
            string deltaStr2 = "";
            if (attackList[0].deltaChip > 0) deltaStr2 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(attackList[0].deltaChip));
            else
            {
                deltaStr2 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(attackList[0].deltaChip));
                if (attackList[0].isBankrupt == 1)
                {
                    deltaStr2 = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(attackList[0].deltaChip));
                }
            }
            winLoseDetail.Find("attack/chip1").GetComponent<Text>().text = deltaStr2;

            winLoseDetail.Find("attack/userName2").GetComponent<Text>().text = attackList[1].name;
            string deltaStr3 = "";
            // The last attacker row, formatted the same way; after it all four rows are set.
            if (attackList[1].deltaChip > 0) deltaStr3 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(attackList[1].deltaChip));
            else
            {
                deltaStr3 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(attackList[1].deltaChip));
                if (attackList[1].isBankrupt == 1)
                {
                    deltaStr3 = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(attackList[1].deltaChip));
                }
            }
            winLoseDetail.Find("attack/chip2").GetComponent<Text>().text = deltaStr3;
        }

        /// <summary>
        /// Resets table-side state. In seven-star mode it broadcasts XL_ClearTable. It closes any
        /// open JD or XL settlement window, flags the lobby as returning from a table, turns off
        /// duo-bao mode and clears the table info. It neither closes this window nor opens another
        /// one; that is left to the caller or to OpenDefendingAnchorMain.
        /// </summary>
        private void LeaveTable()
        {
            if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
            {
                EventCenter.Instance.SendEvent(UIEventType.XL_ClearTable);
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanXL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();
            }

            // These flags are set whether or not the settlement windows were open.
            MonoSingleton<LobbyMgr>.Instance._isBackFromTable = true;
            MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = false;
            MonoSingleton<XLManager>.Instance.tableInfo = null;
        }
    }
}
