/*
 * Result window shown after a successful attack in the defending-anchor event. Init writes a
 * "defeated" title. If the attack result in DefendingAnchorMgr._attackResult has win/lose details,
 * InitDetail fills two rows per side from them. The continue button, and for a defender also the
 * close and OK buttons, call SendInfo for the stored room and anchor and then LeaveTable, which
 * clears table state but keeps this window open. The window closes in OpenDefendingAnchorMain, the
 * handler for UI_DEFENDINGANCHOR_INFOUPDATE while enabled, which opens the result or a main view
 * first. Non-defenders pressing close or OK return directly to the lobby.
 */
using DG.Tweening;
using Google.Protobuf;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorChallengeSuccessView : UIBaseView
    {
        private GameObject root;
        private Button btnClose;
        private Button continueBtn;
        private Button okBtn;

        private Text anchorName;

        private Transform winLoseDetail;


        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            winLoseDetail = transform.Find("ContentRoot/detail");
            anchorName = root.transform.Find("anchorName").GetComponent<Text>();

            btnClose = root.transform.Find("btn_close").GetComponent<Button>();

            // Removing existing listeners first means repeated initView calls still leave one
            // handler per button.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(OnClickBack);

            okBtn = root.transform.Find("okBtn").GetComponent<Button>();

            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(OnClickBack);

            continueBtn = root.transform.Find("continueBtn").GetComponent<Button>();

            continueBtn.onClick.RemoveAllListeners();
            // This path does not check the defender role: anyone pressing continue sends the info
            // request and leaves the table while the window stays up.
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

            // A defender goes through SendInfo and LeaveTable like the continue button. Anyone
            // else closes this window, clears the manager and the table info, and opens the lobby.
            if (Singleton<DefendingAnchorMgr>.Instance.IsDefender())
            {
                Singleton<DefendingAnchorMgr>.Instance.SendInfo(Singleton<DefendingAnchorMgr>.Instance.roomId, Singleton<DefendingAnchorMgr>.Instance.anchorId);
                LeaveTable();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorChallengeSuccessView>();
                Singleton<DefendingAnchorMgr>.Instance.Clear();
                MonoSingleton<XLManager>.Instance.tableInfo = null;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILobbyView>();
            }
        }


        protected override void OnEnable()
        {
            base.OnEnable();
            // The info-update handler is added on each enable and removed in OnDisable, so at most
            // one registration from this window is active at a time.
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
            // A null info object or an isOk of 0 produces a timeout tip and an early return,
            // leaving this window open.
            if (Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo == null || Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.isOk == 0)
            {
                GameCommon.ShowTips("等待超时，活动自动关闭");
                return;
            }
             // The window choice is the result view first, then MainView2 for the seven-star
             // variant, and MainView otherwise. This window is closed last.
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
             MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorChallengeSuccessView>();
        }

        public void Init()
        {
            DefendingAnchorAttackResult result = Singleton<DefendingAnchorMgr>.Instance._attackResult;

            // The seven-star variant shows the fixed team label rather than the defender name from
            // the result.
            if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
            {
                anchorName.text = string.Format("成功击败了【{0}】", "保卫团");
            }
            else
            {
                anchorName.text = string.Format("成功击败了【{0}】", result.defender);
            }
            // The detail block is only switched on here. A null or empty detail list leaves its
            // active state unchanged.
            if (result.winLoseDetail != null && result.winLoseDetail.Count > 0)
            {
                winLoseDetail.gameObject.SetActive(true);
                InitDetail();
            }
        }

        public void InitDetail()
        {
            DefendingAnchorAttackResult result = Singleton<DefendingAnchorMgr>.Instance._attackResult;
                // Two entries per side are read by index below. A side with fewer than two entries
                // throws ArgumentOutOfRangeException, and entries after the second are not shown.
                List<ChipDetail> defendList = new List<ChipDetail>();
                List<ChipDetail> attackList = new List<ChipDetail>();

                // isDefender == 1 sends an entry to the defend list, and any other value sends it
                // to the attack list, keeping the order of winLoseDetail.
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
                // Only a deltaChip above zero is prefixed with "+". Zero or less gets "-", plus
                // "(破产)" when isBankrupt is 1. Example: deltaChip 0 with isBankrupt 1 shows "-",
                // then the display string for 0, then "(破产)".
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
                // The second defender row uses the same rules with its own string.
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
                // The final attacker row follows the same formatting, completing all four rows.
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
        /// Clears table state before leaving. In seven-star mode it sends XL_ClearTable. It closes
        /// the JD or XL settlement window if active, marks the lobby as returning from a table,
        /// turns off duo-bao mode and nulls the table info. This window and the next view are left
        /// to OpenDefendingAnchorMain.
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
            // These three fields are reset unconditionally, after any settlement windows are
            // closed.
            MonoSingleton<LobbyMgr>.Instance._isBackFromTable = true;
            MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode = false;
            MonoSingleton<XLManager>.Instance.tableInfo = null;
        }
    }
}
