/*
 * Drives the bottom bar of the table screen. Init looks up the child widgets and wires the chat,
 * rule, record and new-round buttons. After that, UpdateState is fed each table state and shows or
 * hides the ticket/max-win panel and the chat, task, shark-charge and new-round buttons to match.
 * OnEnable and OnDisable pair the event-center subscriptions for task tips and entry-card updates,
 * so both listeners are attached only while the component is active. Init must run before
 * UpdateState, ShowNoPlayTip or the entry-card handler, since all three read the fields it fills.
 */
using DDZ.UI;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 神机妙算场下行
    /// </summary>
    public class TALVARIOBottomComment : MonoBehaviour
    {
        /// <summary>
        /// Panel holding the Ticket and MaxWin texts; it is shown only in the idle and
        /// waiting-to-start states, and only when the current room info is not null.
        /// </summary>
        public GameObject tiaofuObj;
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;
        Button tuoguanBtn;
        Button newRoundBtn;
        UIButtonScale recordButton;
        UIButtonScale ruleButton;
        Button chatBtn;
        Text menpiaoTxt;
        Text MaxWinTxt;

        RoomInfo roominfo;
        private Transform _btnTaskTrans;
        private UICandyTaskBtn _candyTaskBtn;
        private UITaskBtn _taskBtn;
        private GameObject _ImgCantAfford;
        private GameObject _noPlayTipObj;
        private Text _noPlayTipText;
        ///<summary>
        ///新一局点击时间
        ///</summary>
        long newRoundBtnClickTime;
        /// <summary>
        /// Stays null until the shark-charge prefab callback instantiates it, which is why the
        /// TABLE_STATE_FINAL and TABLE_STATE_RENSHU branches check it before hiding it.
        /// </summary>
        private Button _sharkChargeBtn;
        /// <summary>
        /// Set on the first ShowSharkChargeIcon call, so the prefab callback is subscribed and the
        /// prefab requested only once per component.
        /// </summary>
        private bool _isCallSharkBtnInit = false;

        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            _ImgCantAfford = transform.Find("ImgCantAfford").gameObject;
            _noPlayTipObj = transform.Find("NoPlayTip").gameObject;
            _noPlayTipText = transform.Find("NoPlayTip/Text").GetComponent<Text>();
            chatBtn = transform.Find("bottomRight/ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (Button btn) =>
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>();
            }, true, true);

            ruleButton = transform.Find("bottomRight/btn_rule").GetComponent<UIButtonScale>();
            _btnTaskTrans = transform.Find("bottomRight/BtnTask");

            //关闭toggle
            SetBtnActive(_btnTaskTrans.gameObject, false);

            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();

            newRoundBtn = transform.Find("BtnNewRound").GetComponent<Button>();
            // Hidden at start; only the TABLE_STATE_RENSHU branch of UpdateState shows it again.
            newRoundBtn.gameObject.SetActive(false);
            newRoundBtn.onClick.AddListener(() =>
            {
                //防止多次触发
                long newRoundBtNowClickTime = GameCommon.NowTimerSeconds();
                // Debounce: newRoundBtnClickTime starts at 0, so the first click passes. Any click
                // less than 6 on the NowTimerSeconds clock after the last accepted one is dropped
                // and logs an error.
                if (newRoundBtNowClickTime - newRoundBtnClickTime < 6)
                {
                    QDebug.LogError("newRoundBtn click error");
                    return;
                }
                QDebug.LogError("newRoundBtn click ok");
                newRoundBtnClickTime = newRoundBtNowClickTime;
                // Queued actions are cleared and the bankrupt-new-round flag is set before
                // LeaveTable sends the room-leave message.
                TALVARIOManager.Instance.actionList.Clear();
                TALVARIOManager.Instance.isBankruptNewRound = true;
                LeaveTable();
            });
            //检查入场卡判断是否需要付费
            RuChangKaMgr.Instance.TryAddTicketTip(newRoundBtn.transform);

            GameCommon.RegisterButtonClickEvent(ruleButton, (Button btn) =>
            {
                OnClickRuleButton();
            }, true, true);
            recordButton = transform.Find("bottomRight/btn_record").GetComponent<UIButtonScale>();

            GameCommon.RegisterButtonClickEvent(recordButton, (Button btn) =>
            {
                // These four strings go out as the parameters of the matchClick tracking event
                // before the record window opens.
                string[] param = new string[] { "card1", "system", "card2", "coin_jilu" };
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", param);
                OnClickRecordButton();
            }, true, true);
        }
        /// <summary>
        /// 注册事件监听
        /// </summary>
        void OnEnable()
        {
            OnAddListener();
        }

        /// <summary>
        /// 取消事件监听
        /// </summary>
        void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(EVENT.EVT_SHOW_TASK_TIPS, RefreshTaskBtn);
            // RUCHANGKA_UPDATE reruns the same ticket-tip check on the new-round button that Init
            // performs, so newRoundBtn must already be assigned when the event arrives.
            EventCenter.Instance.Register(EVENT.RUCHANGKA_UPDATE, UpdateRuchangka);
        }

        void OnRemoveListener()
        {
            // Unregister must mirror OnAddListener with the same method groups, or a handler stays
            // attached after the component is disabled.
            EventCenter.Instance.Unregister(EVENT.EVT_SHOW_TASK_TIPS, RefreshTaskBtn);
            EventCenter.Instance.Unregister(EVENT.RUCHANGKA_UPDATE, UpdateRuchangka);
        }

        /// <summary>
        /// 入场卡状态更新
        /// </summary>
        private void UpdateRuchangka()
        {
            //检查入场卡判断是否需要付费
            RuChangKaMgr.Instance.TryAddTicketTip(newRoundBtn.transform);
        }

        void OnClickRuleButton()
        {
            DDZUIMgr.Instance.OpenWindow<UIGameRuleView>();
        }

        void OnClickRecordButton()
        {
            DDZUIMgr.Instance.OpenWindow<UISJTScoreRecordView>();
        }

        //解散房间
        void LeaveTable()
        {
            // Leaving opens the anchor pop and barrage windows, resets the table-to-table flag and
            // clears the stored result, all before the room-leave message is sent.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            SniperAnchorMgr.Instance.isTableToTable = false;
            //调谐器退出需清空结算数据
            TALVARIOManager.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();

            //调谐器退出返回最近选择
            HallInfo.Instance.roomList.selectModeInit = RoomModeLaizi.RoomModeLaizi_Qiwangwuersan;
        }

        /// <summary>
        /// 显示无牌可用提示
        /// </summary>
        public void ShowNoPlayTip(string desc = "")
        {
            // Alpha is forced back to 1 because a previous call's fade leaves the CanvasGroup at
            // 0.
            var canvasGroup = _noPlayTipObj.GetOrAddComponent<CanvasGroup>();
            canvasGroup.alpha = 1;
            _noPlayTipObj.SetActive(true);
            // A null or empty desc falls back to the default not-yet-played text.
            if (string.IsNullOrEmpty(desc))
            {
                _noPlayTipText.text = "目前尚未出过牌";
            }
            else
            {
                _noPlayTipText.text = desc;
            }
            // Timeline: fully visible for 2 seconds, then a linear fade of alpha to 0 over the
            // next 2 seconds, then the object is deactivated, about 4 seconds in all.
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(2f);
            seq.Append(DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0, 2f).SetEase(Ease.Linear));
            seq.AppendCallback(() =>
            {
                _noPlayTipObj.SetActive(false);
            });
        }

        public void SetImgCantAffordState(bool _state)
        {
            _ImgCantAfford.SetActive(_state);
        }

        /// <param name="tuoguan">是否托管</param>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public void UpdateState(int stat)
        {
             
            // Each listed state resets the whole bar. Start states show room fees, play states
            // show chat, and the two end states hide the panel, chat, task and shark buttons;
            // TABLE_STATE_RENSHU also shows the new-round button. Any state not listed leaves the
            // bar unchanged.
            switch (stat)
            {
                //开局
                case TALVARIOManager.TABLE_STATE_IDLE:
                case TALVARIOManager.TABLE_STATE_WAITING_START:
                    // roominfo is re-read from RoomMgr on every start-state update. When it is
                    // null the ticket panel is hidden rather than showing old values.
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if(roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = roominfo.roomFee.ConvertLongNum2DisplayStrStore();
                        MaxWinTxt.text = roominfo.multiplelimit.ConvertLongNum2DisplayStr();
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    chatBtn.gameObject.SetActive(false);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    ShowSharkChargeIcon();
                    // Start states also hide the cancel-robot button, which is otherwise toggled
                    // only through TuoguanHandler.
                    TuoguanHandler(false);
                    newRoundBtn.gameObject.SetActive(false);
                    break;
                //叫分
                case TALVARIOManager.TABLE_STATE_READY:
                case TALVARIOManager.TABLE_STATE_USER_SELECT_CARDS://亮牌
                case TALVARIOManager.TABLE_STATE_USER_DISCARD_CARDS:
                case TALVARIOManager.TABLE_STATE_PLAYING:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);
                    newRoundBtn.gameObject.SetActive(false);
                    EventCenter.Instance.SendEvent(EVENT.EVT_STOP_DOUBLE_GIFT_COUNT);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    ShowSharkChargeIcon();
                    break;
                //结算
                case TALVARIOManager.TABLE_STATE_FINAL://游戏结束 结算
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    if (_sharkChargeBtn != null)
                    {
                        SetBtnActive(_sharkChargeBtn.gameObject, false);
                    }
                    newRoundBtn.gameObject.SetActive(false);
                    break;
                //破产送金币结算
                case TALVARIOManager.TABLE_STATE_RENSHU:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    if (_sharkChargeBtn != null)
                    {
                        SetBtnActive(_sharkChargeBtn.gameObject, false);
                    }
                    newRoundBtn.gameObject.SetActive(true);
                    break;
            }
        }

        private void RefreshTaskBtn(int flag)
        {
        }


        void SetBtnActive(GameObject obj, bool active)
        {
            // Comparing activeSelf first skips the SetActive call when nothing would change.
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// 显示左下角的高倍鲨鱼机按钮
        /// </summary>
        private void ShowSharkChargeIcon()
        {
            if (_isCallSharkBtnInit)
            {
                return;
            }

            _isCallSharkBtnInit = true;
            Transform bottomRight = transform.Find("bottomRight");
            // The handler is added to the static event before GetPrefab is called, so a callback
            // raised during GetPrefab is still received. It ignores a null prefab or a missing
            // bottomRight.
            TALVARIOSharkChargeMgr.OnGetAnchorBtn += (prefab) =>
            {
                if (prefab == null || bottomRight == null)
                {
                    return;
                }
                var temp = ((GameObject)prefab).GetComponent<Button>();
                // The copy becomes the second child of bottomRight. Its prefab listeners are
                // removed so that a click reaches only SharkChargeBtnFunc.
                _sharkChargeBtn = Instantiate(temp, bottomRight);  //预设可能要摇动 方向不一致
                _sharkChargeBtn.transform.SetSiblingIndex(1);
                _sharkChargeBtn.onClick.RemoveAllListeners();
                _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                // desc and desc2 are mutually exclusive: desc2 shows when IsPrivilege is true,
                // desc otherwise.
                _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!SharkChargeMgr.Instance.IsPrivilege);
                _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(SharkChargeMgr.Instance.IsPrivilege);
            };
            TALVARIOSharkChargeMgr.Instance.GetPrefab();
        }

        private void SharkChargeBtnFunc()
        {
            DDZ.UI.SharkChargeMgr.Instance.OnClickShakeBtn(2);
        }
    }
}
