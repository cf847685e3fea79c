/*
 * Displays a successful-defence outcome from DefendingAnchorMgr's last attack result and ends with
 * the player leaving the table, triggered by a button or by a five-second countdown that Init
 * starts on every enable. OnEnable registers for the info-update event and OnDisable removes it.
 * Between those points an update can replace this view with the result view or a main view. Init
 * fills two defender rows and two attacker rows when the result lists win/lose entries. LeaveTable
 * resets the table state shared with XLManager and LobbyMgr, and each call to it is paired with
 * SendInfo for the stored room and anchor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorDefendSuccessView : UIBaseView
    {
        private GameObject root;

        private Button btnClose;

        private Button okBtn;
        private Button returnBtn;
        /// <summary>
        /// Kept so that any button click can stop the countdown before Over runs its own exit.
        /// </summary>
        private Coroutine coroutime;

        private Transform winLoseDetail;

        /// <summary>
        /// Resolves the content root, the detail panel and the three buttons by fixed child paths.
        /// Every click handler plays a sound and stops the countdown, whatever branch it takes.
        /// </summary>
        public override void initView()
        {
            root = transform.Find("ContentRoot").gameObject;
            winLoseDetail = transform.Find("ContentRoot/detail");
            btnClose = root.transform.Find("btn_close").GetComponent<Button>();
            // Clears existing listeners so a repeated initView leaves exactly one handler on the
            // button.
            btnClose.onClick.RemoveAllListeners();
            btnClose.onClick.AddListener(
                () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_negative");
                    // Defenders send SendInfo and leave the table. For other players the click
                    // only closes this view.
                    if (DefendingAnchorMgr.Instance.IsDefender())
                    {                       
                        DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                        LeaveTable();
                    }
                    else
                    {
                        DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendSuccessView>();
                    }
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                });

            // Mirrors the close button exactly.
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
                        DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendSuccessView>();
                    }
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                });
            returnBtn = root.transform.Find("returnBtn").GetComponent<Button>();
            returnBtn.onClick.RemoveAllListeners();
            // Leaves unconditionally, without the IsDefender check, and plays the same sound as
            // the other two buttons.
            returnBtn.onClick.AddListener(
                () =>
                {
                    SoundMgr.Instance.PlayVoice("btn_click_negative");
                    DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
                    if (coroutime != null)
                    {
                        StopCoroutine(coroutime);
                    }
                    LeaveTable();
                });
        }

        /// <summary>
        /// Init runs on every enable, so the countdown restarts from five and the rows are refilled
        /// each time the view is shown.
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
            // Equal to the registered delegate under C# delegate equality, since it wraps the same
            // method on the same instance.
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, new EventCenter.EventNoneHandler(OpenDefendingAnchorMain));
        }

        /// <summary>
        /// Does not check _defendingAnchorInfo or matchState for null, so both must exist when the
        /// info-update event arrives while this view is enabled.
        /// </summary>
        private void OpenDefendingAnchorMain()
        {
            // A finished match in the RESULT state opens the result view. Otherwise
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
            // Closes this view after the replacement window is open.
            DDZUIMgr.Instance.CloseWindow<UIDefendingAnchorDefendSuccessView>();
        }

        public void Init()
        {
            // Five one-second waits mean Over runs about five seconds after enabling, unless a
            // button stops the coroutine first.
            coroutime = StartCoroutine(TimeCountDown(5));

            var attackResult = DefendingAnchorMgr.Instance._attackResult;
            // With a null or empty list, InitDetail is not called and the detail panel keeps its
            // current state.
            if (attackResult.winLoseDetail != null && attackResult.winLoseDetail.Count > 0)
            {
                winLoseDetail.gameObject.SetActive(true);
                InitDetail();
            }
        }
        /// <summary>
        /// Separates defenders from attackers and writes the names and chip changes of the first
        /// two of each side. Indexes 0 and 1 are read from both lists, so each side needs at least
        /// two entries.
        /// </summary>
        public void InitDetail()
        {
            DefendingAnchorAttackResult result = DefendingAnchorMgr.Instance._attackResult;

            List<ChipDetail> defender = new List<ChipDetail>();
            List<ChipDetail> attacker = new List<ChipDetail>();

            // Only an isDefender of 1 counts as a defender, and everything else goes to the
            // attacker list, each in winLoseDetail order.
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
            // Values above zero get "+". Zero and negative values both get "-", so a delta of 0 is
            // displayed as "-" followed by the converted 0.
            if (defender[0].deltaChip > 0)
            {
                chip2 = string.Format("+{0}", GameCommon.ConvertLongNum2DisplayStr(defender[0].deltaChip));
            }
            else
            {
                chip2 = string.Format("-{0}", GameCommon.ConvertLongNum2DisplayStr(defender[0].deltaChip));
                // The bankrupt marker (破产) is appended only on the non-positive branch and only
                // when isBankrupt is exactly 1.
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

            // The attacker rows repeat the defender formatting for attacker[0] and attacker[1].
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
        /// Each pass waits one second and then decrements. Starting from 5, there are five passes
        /// and then Over; a start of 0 or less calls Over at once.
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
        /// Leaves the table before calling SendInfo, the opposite order from the button handlers.
        /// It runs for defenders and non-defenders alike.
        /// </summary>
        private void Over()
        {         
            LeaveTable();
            DefendingAnchorMgr.Instance.SendInfo(DefendingAnchorMgr.Instance.roomId, DefendingAnchorMgr.Instance.anchorId);
        }

        /// <summary>
        /// Broadcasts XL_ClearTable, closes any open settlement window, sets the lobby's
        /// back-from-table flag, and clears the XLManager mode and table info. It does not close
        /// this view.
        /// </summary>
        private void LeaveTable()
        {
            EventCenter.Instance.SendEvent(UIEventType.XL_ClearTable);
            // Each settlement window is closed only if GetWindowActive reports it open.
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD>())
            {
                DDZUIMgr.Instance.CloseWindow<UIJiesuanJD>();
            }
            if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL>())
            {
                DDZUIMgr.Instance.CloseWindow<UIJiesuanXL>();
            }
            // Set to true on every leave. Nothing in this view resets it.
            LobbyMgr.Instance._isBackFromTable = true;

            //离开桌子时置空
            XLManager.Instance.isDuoBaoPlayMode = false;
            XLManager.Instance.tableInfo = null;
        }
    }
}
