/*
 * Shows the result of a defending-anchor attack, fills a per-player chip summary from
 * DefendingAnchorMgr's last attack result, and takes the player off the table either through a
 * button or after a three-second countdown. OnEnable subscribes to the info-update event and calls
 * Init. Init starts the countdown and, when the result carries win/lose entries, fills the detail
 * panel through InitDetail. Leaving the table goes through LeaveTable, which resets table state
 * held by XLManager and LobbyMgr and closes any open settlement window; every call to it here
 * comes right after a SendInfo for the current room and anchor. If the info-update event arrives
 * with usable data, the view replaces itself with the matching main or result window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorDefendFailOutView : UIBaseView
    {
        private GameObject root;

        private Button btnClose;

        private Button okBtn;
        private Button returnBtn;
        /// <summary>
        /// Handle of the running countdown. Every button handler stops it, so Over cannot start a
        /// second exit after the user has already clicked.
        /// </summary>
        private Coroutine coroutime;

        /// <summary>
        /// Panel named detail under ContentRoot. Init activates it only when the attack result has
        /// entries, and InitDetail writes the defend and attack labels beneath it.
        /// </summary>
        private Transform winLoseDetail;

        /// <summary>
        /// Finds child objects by fixed paths and wires the three buttons. The paths must match the
        /// prefab hierarchy: Find returns null for a missing child, and the chained GetComponent or
        /// gameObject access then throws.
        /// </summary>
        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            winLoseDetail = transform.Find("ContentRoot/detail");
            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            // Clearing first means a repeated initView does not stack a second copy of the handler
            // on the button.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(
                () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_negative");
                    // A defender reports through SendInfo and then leaves the table. Anyone else
                    // only closes this window, without SendInfo or LeaveTable.
                    if (DefendingAnchorMgr.Instance.IsDefender())
                    {
                        DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                        LeaveTable();
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendFailOutView>();
                    }
                    // The countdown is stopped in both branches, so a non-defender who closes the
                    // view is not taken off the table when the three seconds run out.
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                });

            // Behaves exactly like the close button, including the sound it plays.
            okBtn = root.transform.Find("okBtn").GetComponent<Button>();
            okBtn.onClick.RemoveAllListeners();
            okBtn.onClick.AddListener(
                () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_negative");
                    if (DefendingAnchorMgr.Instance.IsDefender())
                    {
                        DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                        LeaveTable();
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendFailOutView>();
                    }
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                });

            // Unlike the other two buttons, this one always sends and leaves, whatever IsDefender
            // returns.
            returnBtn = root.transform.Find("returnBtn").GetComponent<Button>();
            returnBtn.onClick.RemoveAllListeners();
            returnBtn.onClick.AddListener(
                () =>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                    LeaveTable();
                });
        }

        /// <summary>
        /// Each enable registers again and calls Init, so reopening the view restarts the countdown
        /// from three and refills the detail panel.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            Init();
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, new EventCenter.EventNoneHandler(OpenDefendingAnchorMain));
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void UnRegisterEventHandler()
        {
            // Under C# delegate equality, a new delegate for the same method on the same instance
            // equals the one added in RegisterEventHandler.
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, new EventCenter.EventNoneHandler(OpenDefendingAnchorMain));
        }

        /// <summary>
        /// Handler for the info-update event. It picks the next window from the manager's current
        /// info, opens it, and then closes this view.
        /// </summary>
        private void OpenDefendingAnchorMain()
        {
            var info = DefendingAnchorMgr.Instance._defendingAnchorInfo;
            // If there is no info, or isOk is 0, nothing opens and this view stays up, so the
            // countdown can still end it.
            if (info == null || info.isOk == 0)
            {
                return;
            }
            // A match already in the RESULT state goes to the result view. Otherwise
            // IsSevenStarDefendingAnchor decides which of the two main views opens.
            if (DefendingAnchorMgr.Instance._defendingAnchorInfo.matchState.state == MatchStateEnum.RESULT)
            {
                DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorResultView>();
            }
            else if (DefendingAnchorMgr.Instance.IsSevenStarDefendingAnchor())
            {
                DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorMainView2>();
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UIDefendingAnchorMainView>();
            }
            // Runs only after the replacement window has been opened.
            DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendFailOutView>();
        }

        public void Init()
        {
            // Started before the detail check, so the countdown runs even when there is nothing to
            // list.
            coroutime = StartCoroutine(TimeCountDown(3));

            var attackResult = DefendingAnchorMgr.Instance._attackResult;
            // With a null or empty list, the detail panel is left as it is and InitDetail is not
            // called.
            if (attackResult.winLoseDetail != null && attackResult.winLoseDetail.Count > 0)
            {
                winLoseDetail.gameObject.SetActive(true);
                InitDetail();
            }
        }
        /// <summary>
        /// Splits the entries into the two sides and fills the name and chip labels for the first
        /// two of each. Because it reads indexes 0 and 1 of both lists, the result must hold at
        /// least two defender entries and at least two other entries.
        /// </summary>
        public void InitDetail()
        {
            DefendingAnchorAttackResult result = DefendingAnchorMgr.Instance._attackResult;

            List<ChipDetail> defender = new List<ChipDetail>();
            List<ChipDetail> attacker = new List<ChipDetail>();

            // An isDefender of 1 marks a defender. Any other value, including 0, puts the entry on
            // the attack side. Order within each side follows winLoseDetail.
            foreach (var item in result.winLoseDetail)
            {
                if (item.isDefender == 1)
                {
                    defender.Add(item);
                }
                else
                {
                    attacker.Add(item);
                }
            }

            winLoseDetail.Find("defend/userName1").GetComponent<Text>().text = defender[0].name;
            string chip2 = "";
            // Only a strictly positive delta gets a plus sign. A delta of 0 falls into the else
            // branch, so it is shown as "-" followed by the converted 0.
            if (defender[0].deltaChip > 0)
            {
                chip2 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(defender[0].deltaChip));
            }
            else
            {
                chip2 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(defender[0].deltaChip));
                // For a non-positive delta of a bankrupt player, the plain minus text is replaced
                // with the same text plus the (破产) marker.
                if (defender[0].isBankrupt == 1)
                {
                    chip2 = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(defender[0].deltaChip));
                }
            }
            winLoseDetail.Find("defend/chip1").GetComponent<Text>().text = chip2;

            winLoseDetail.Find("defend/userName2").GetComponent<Text>().text = defender[1].name;
            string chip3 = "";
            if (defender[1].deltaChip > 0)
            {
                chip3 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(defender[1].deltaChip));
            }
            else
            {
                chip3 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(defender[1].deltaChip));
                if (defender[1].isBankrupt == 1)
                {
                    chip3 = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(defender[1].deltaChip));
                }
            }
            winLoseDetail.Find("defend/chip2").GetComponent<Text>().text = chip3;

            // The attack rows follow the same sign and bankrupt rules as the defend rows.
            winLoseDetail.Find("attack/userName1").GetComponent<Text>().text = attacker[0].name;
            string chip4 = "";
            if (attacker[0].deltaChip > 0)
            {
                chip4 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(attacker[0].deltaChip));
            }
            else
            {
                chip4 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(attacker[0].deltaChip));
                if (attacker[0].isBankrupt == 1)
                {
                    chip4 = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(attacker[0].deltaChip));
                }
            }
            winLoseDetail.Find("attack/chip1").GetComponent<Text>().text = chip4;

            winLoseDetail.Find("attack/userName2").GetComponent<Text>().text = attacker[1].name;
            string chip5 = "";
            if (attacker[1].deltaChip > 0)
            {
                chip5 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(attacker[1].deltaChip));
            }
            else
            {
                chip5 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(attacker[1].deltaChip));
                if (attacker[1].isBankrupt == 1)
                {
                    chip5 = string.Format("-{0}(破产)", GameCommon.ConvertLongNum2DisplayStr(attacker[1].deltaChip));
                }
            }
            winLoseDetail.Find("attack/chip2").GetComponent<Text>().text = chip5;
        }

        /// <summary>
        /// Counts whole seconds. With time 3 the loop yields three one-second waits, then Over runs
        /// about three seconds after Init. A value of 0 or less skips the loop, so Over would run
        /// inside the StartCoroutine call itself.
        /// </summary>
        IEnumerator TimeCountDown(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1.0f);
                time--;
            }
            
            Over();
        }

        /// <summary>
        /// Timeout exit. It runs SendInfo before LeaveTable, the same order as the button handlers,
        /// and it does so for defenders and non-defenders alike.
        /// </summary>
        private void Over()
        {
            DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
            LeaveTable();
        }

        /// <summary>
        /// Broadcasts XL_ClearTable, closes the settlement windows, marks the lobby as returning
        /// from a table, and resets XLManager's mode and table info. It does not close this view
        /// itself.
        /// </summary>
        private void LeaveTable()
        {
            EventCenter.Instance.SendEvent(UIEventType.XL_ClearTable);

            // Each settlement window is closed only when GetWindowActive reports it as open.
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>())
            {
                DDZUIMgr.Instance.CloseWindow<UIJiesuanJD>();
            }
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL>())
            {
                DDZUIMgr.Instance.CloseWindow<UIJiesuanXL>();
            }
            // Set to true here. Nothing in this view sets it back.
            LobbyMgr.Instance._isBackFromTable = true;

            //离开桌子时置空
            XLManager.Instance.isDuoBaoPlayMode = false;
            XLManager.Instance.tableInfo = null;
        }
    }
}
