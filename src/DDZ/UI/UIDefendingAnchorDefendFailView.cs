/*
 * Displays a failed-defence outcome built from DefendingAnchorMgr's last attack result, then takes
 * the player off the table, either through one of three buttons or when a five-second countdown
 * started by Init runs out. OnEnable subscribes to the info-update event and runs Init; OnDisable
 * unsubscribes. Init lists two defender rows and two attacker rows whenever the result has
 * win/lose entries. Leaving always goes through LeaveTable, which resets table state in XLManager
 * and LobbyMgr and closes open settlement windows, and each call to it is paired with a SendInfo
 * for the current room and anchor. An info update instead swaps this view for the result view or
 * one of the main views.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorDefendFailView : UIBaseView
    {
        private GameObject root;

        private Button btnClose;

        private Button okBtn;
        private Button returnBtn;
        /// <summary>
        /// Countdown handle. Every button handler stops it, so Over never runs a second exit after
        /// a click.
        /// </summary>
        private Coroutine coroutime;

        private Transform winLoseDetail;

        /// <summary>
        /// Caches ContentRoot and its detail child and attaches the click handlers. Each handler
        /// plays a sound and stops the countdown, whichever branch it takes.
        /// </summary>
        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            winLoseDetail = transform.Find("ContentRoot/detail");
            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            // Removing old listeners first means calling initView again does not attach the
            // handler twice.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(
                () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_negative");
                    // A defender sends SendInfo for the stored room and anchor and then leaves the
                    // table. For anyone else the click only closes this window.
                    if (DefendingAnchorMgr.Instance.IsDefender())
                    {
                        DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                        LeaveTable();
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendFailView>();
                    }
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                });

            // Same logic as the close button.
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
                        DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendFailView>();
                    }
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                });

            returnBtn = root.transform.Find("returnBtn").GetComponent<Button>();
            returnBtn.onClick.RemoveAllListeners();
            // This button leaves the table without checking IsDefender, and it plays a different
            // sound from the other two.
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
        /// Because Init runs on every enable, each reopening starts a new five-second countdown and
        /// repopulates the detail rows.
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
            // A new delegate for the same method on the same instance equals the registered one
            // under C# delegate equality.
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, new EventCenter.EventNoneHandler(OpenDefendingAnchorMain));
        }

        /// <summary>
        /// Reads _defendingAnchorInfo and its matchState without a null check, so both must be set
        /// whenever UI_DEFENDINGANCHOR_INFOUPDATE fires while this view is enabled.
        /// </summary>
        private void OpenDefendingAnchorMain()
        {
            // The RESULT state leads to the result view. Otherwise IsSevenStarDefendingAnchor
            // chooses between MainView2 and MainView.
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
            // This view is closed only after the next window has been opened.
            DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendFailView>();
        }

        public void Init()
        {
            // TimeCountDown(5) gives five one-second waits, so Over fires about five seconds after
            // the view is enabled unless a button stops it.
            coroutime = StartCoroutine(TimeCountDown(5));

            var attackResult = DefendingAnchorMgr.Instance._attackResult;
            // When the list is null or empty, the panel is left untouched and InitDetail is
            // skipped.
            if (attackResult.winLoseDetail != null && attackResult.winLoseDetail.Count > 0)
            {
                winLoseDetail.gameObject.SetActive(true);
                InitDetail();
            }
        }
        /// <summary>
        /// Splits the entries into a defender list and an attacker list, then fills two labelled
        /// rows for each side. It indexes 0 and 1 of both lists, so the result needs at least two
        /// entries per side.
        /// </summary>
        public void InitDetail()
        {
            DefendingAnchorAttackResult result = DefendingAnchorMgr.Instance._attackResult;

            List<ChipDetail> defender = new List<ChipDetail>();
            List<ChipDetail> attacker = new List<ChipDetail>();

            // Entries keep their incoming order. An isDefender of exactly 1 makes an entry a
            // defender; every other value makes it an attacker.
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
            // The sign is chosen from deltaChip alone. For example, 500 takes the "+" branch,
            // while 0 or -500 takes the "-" branch.
            if (defender[0].deltaChip > 0)
            {
                chip2 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(defender[0].deltaChip));
            }
            else
            {
                chip2 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(defender[0].deltaChip));
                // For a non-positive delta, a bankrupt flag of 1 replaces the text with the minus
                // form followed by (破产).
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

            // The attacker rows use the same formatting rules as the defender rows.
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
        /// Decrements once per second of waiting. Starting at 5, it yields five times before Over
        /// runs, and a start of 0 or less reaches Over without waiting.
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
        /// Leaves first and only then calls SendInfo, the reverse of the button handlers' order.
        /// Both steps run whatever IsDefender returns.
        /// </summary>
        private void Over()
        {
            LeaveTable();
            DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
        }

        /// <summary>
        /// Resets table state: it broadcasts XL_ClearTable, closes whichever settlement windows are
        /// open, sets the lobby's back-from-table flag, and clears XLManager's mode and table info.
        /// This view stays open unless something else closes it.
        /// </summary>
        private void LeaveTable()
        {
            EventCenter.Instance.SendEvent(UIEventType.XL_ClearTable);

            // Checked before closing, so a settlement window that is not showing is left alone.
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>())
            {
                DDZUIMgr.Instance.CloseWindow<UIJiesuanJD>();
            }
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL>())
            {
                DDZUIMgr.Instance.CloseWindow<UIJiesuanXL>();
            }
            LobbyMgr.Instance._isBackFromTable = true;

            //离开桌子时置空
            XLManager.Instance.isDuoBaoPlayMode = false;
            XLManager.Instance.tableInfo = null;
        }
    }
}
