/*
 * Runs the table's bottom HUD: the entry-fee and max-win banner, the multiplier and base score,
 * and the chat, auto-play cancel, new-round, rule, record, task and shark-charge buttons. Init
 * must be called first, because it resolves every child by path, adds the multiplier components
 * and wires the clicks; UpdateState and the other methods use those fields. While the component is
 * enabled, it listens to EventCenter for task and ticket-tip updates. UpdateState sets visibility
 * from a numeric table state code. Multiplier changes go either straight to multiCom, or first
 * through the multiEff animation and then to multiCom.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using EvmeTia;
using UniFramework.Machine;
using DG.Tweening;
using UnityEngine.Events;

// 显示左下角牌桌数倍，底分等信息
namespace DDZ
{
    public class GDYBottomComment : MonoBehaviour
    {
        //左下角信息桌上相关
        public GameObject tiaofuObj;//右边条幅
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;
        private Text tableScoreNum;
        private Button tuoguanBtn;
        private Button newRoundBtn;
        private UIButtonScale recordButton;
        private UIButtonScale ruleButton;
        private Button chatBtn;

        private RoomInfo roominfo;
        private Text menpiaoTxt;
        private Text MaxWinTxt;
        private Transform _btnTaskTrans;
        private UICandyTaskBtn _candyTaskBtn;
        private UITaskBtn _taskBtn;
        private GameObject _ImgCantAfford;
        private GameObject _noPlayTipObj;



        #region ObjectMethod

        /// <summary>
        /// Holds the time in seconds of the last accepted new-round click and is used to throttle
        /// that button.
        /// </summary>
        private long newRoundBtnClickTime = 0L;
        private Button _sharkChargeBtn;
        private bool _isCallSharkBtnInit = false;
        /// <summary>
        /// Any path that is missing from the hierarchy throws when GetComponent or .gameObject is
        /// used on the null result. RoomMgr.Instance.curRoomInfo must be non-null here, because the
        /// base score is read from it once, at init time.
        /// </summary>
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            _ImgCantAfford = transform.Find("ImgCantAfford").gameObject;
            _noPlayTipObj = transform.Find("NoPlayTip").gameObject;

            //对局
            chatBtn = transform.Find("bottomRight/ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, btn =>
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>();
            });
            ruleButton = transform.Find("bottomRight/btn_rule").GetComponent<UIButtonScale>();
            // AddComponent runs on every call, so calling Init twice adds a second UITableMultiCom
            // and UITableMultiEff to the same objects.
            multiCom = transform.Find("bottomRight/TableMulti").gameObject.AddComponent<UITableMultiCom>();
            multiEff =  transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();
            tableScoreNum = transform.Find("bottomRight/TableScore/Bg/scoreNum").gameObject.GetComponent<Text>();
            tableScoreNum.text = GameCommon.ConvertLongNum2DisplayStrStore(RoomMgr.Instance.curRoomInfo.roomMutil);
            // 桌面活动任务按钮
            _btnTaskTrans = transform.Find("bottomRight/BtnTask");
            this.SetBtnActive(_btnTaskTrans.gameObject, false);
            
            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            newRoundBtn = transform.Find("BtnNewRound").GetComponent<Button>();
            newRoundBtn.gameObject.SetActive(false);
            newRoundBtn.onClick.AddListener(delegate ()
            {
                long now = GameCommon.NowTimerSeconds();
                // A click is accepted only if 6 or more seconds have passed since the last
                // accepted one, and rejected clicks do not move the timestamp. For example, a
                // click at t=100 is accepted, one at t=104 is rejected (4 < 6), and one at t=106
                // is accepted.
                if (now - newRoundBtnClickTime < 6)
                {
                    QDebug.LogError("newRoundBtn click error");
                    return;
                }
                QDebug.LogError("newRoundBtn click ok");
                newRoundBtnClickTime = now;

                // The bankrupt-new-round flag is set before LeaveTable, so it is already true when
                // the room-leave message is sent.
                GDYManager.Instance.isBankruptNewRound = true;
                LeaveTable();
            });
            // UpdateRuchangka re-applies the same ticket tip whenever UI_UPDATE_RU_CHANG_KA_TIP
            // fires.
            RuChangKaMgr.Instance.TryAddTicketTip(newRoundBtn.transform);
            GameCommon.RegisterButtonClickEvent(ruleButton, delegate (Button btn)
            {
                OnClickRuleButton();
            });
            recordButton = transform.Find("bottomRight/btn_record").GetComponent<UIButtonScale>();
            GameCommon.RegisterButtonClickEvent(recordButton, delegate (Button btn)
            {
                string[] valuelist = new string[] { "card1","system","card2","coin_jilu"};
                GAManager.Instance.track(GAManager.EventType.game,"matchClick",valuelist);
                OnClickRecordButton();
            });

        }

        /// <summary>
        /// The EventCenter subscriptions follow the component's enabled state, so a disabled HUD
        /// receives no task or ticket-tip events.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_TASK_REFRESH, new EventCenter.EventIntHandler(RefreshTaskBtn));
            EventCenter.Instance.Register(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, new EventCenter.EventNoneHandler(UpdateRuchangka));
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_TASK_REFRESH, new EventCenter.EventIntHandler(RefreshTaskBtn));
            EventCenter.Instance.Unregister(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, new EventCenter.EventNoneHandler(UpdateRuchangka));
        }


        private void UpdateRuchangka()
        {
            RuChangKaMgr.Instance.TryAddTicketTip(newRoundBtn.transform);

        }

        private void OnClickRuleButton()
        {
            DDZUIMgr.Instance.OpenWindow<UIGameRuleView>();
        }

        private void OnClickRecordButton()
        {
            DDZUIMgr.Instance.OpenWindow<UIGDYScoreRecordView>();
        }

        /// <summary>
        /// The steps run in this order: open the two sniper-anchor windows, reset isTableToTable,
        /// clear the sniper result, send the room-leave message, then set the hall's selectModeInit
        /// to 13.
        /// </summary>
        private void LeaveTable()
        {
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            SniperAnchorMgr.Instance.isTableToTable = false;
            GDYManager.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            HallInfo.Instance.roomList.selectModeInit = 13;
        }

        public void ShowNoPlayTip()
        {
            // Alpha is reset to 1 on every call, so a repeat shows the tip fully opaque. Each call
            // then builds a new sequence: a 2 s hold, a 2 s linear fade to 0, and deactivation,
            // about 4 s in all.
            var canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(_noPlayTipObj);
            canvasGroup.alpha = 1;
            _noPlayTipObj.SetActive(true);
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(2f);
            seq.Append(DOTween.To(() => canvasGroup.alpha, x => canvasGroup.alpha = x, 0f, 2f).SetEase(Ease.Linear));
            seq.AppendCallback(() =>
            {
                _noPlayTipObj.SetActive(false);
            });
        }

        public void SetImgCantAffordState(bool _state)
        {
            _ImgCantAfford.SetActive(_state);
        }

        /// <summary>
        /// 托管处理
        /// </summary>
        /// <param name="tuoguan"></param>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Cases 10–11 are the waiting layout, 12–14 and 20 the in-play layout, 199 settlement, and
        /// 198 bankrupt settlement. Any other code leaves the HUD unchanged. Only 198 shows the
        /// new-round button, and only 10–11 hide the auto-play cancel button through
        /// TuoguanHandler.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case 10:
                case 11://牌桌等待：显示桌面倍数，未显示底分
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        // The banner stays hidden while the GDY table guide window is active, even
                        // when room info exists.
                        if (DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>())
                        {
                            tiaofuObj.gameObject.SetActive(false);
                        }
                        else
                        {
                            tiaofuObj.gameObject.SetActive(true);
                        }
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.multiplelimit);
                        if (multiCom) multiCom.ChangeMultiNum(GDYManager.Instance.multi);
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    chatBtn.gameObject.SetActive(false);

                    // The task button is hidden in every handled state, and RefreshTaskBtn has an
                    // empty body, so the button is not shown.
                    this.SetBtnActive(_btnTaskTrans.gameObject, false);
                    ShowSharkChargeIcon();
                    TuoguanHandler(false);
                    newRoundBtn.gameObject.SetActive(false);
                    break;
                case 12:
                case 13:
                case 14:
                case 20://出牌，显示其他倍数
                    // This uses the shared GDYManager multiplier. Unlike the waiting case, it has
                    // no null check on multiCom.
                    multiCom.ChangeMultiNum(GDYManager.Instance.multi);
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);
                    newRoundBtn.gameObject.SetActive(false);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
                    this.SetBtnActive(_btnTaskTrans.gameObject, false);
                    ShowSharkChargeIcon();
                    break;
                case 199://结算，显示底分和倍数

                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    this.SetBtnActive(_btnTaskTrans.gameObject, false);
                    // The shark-charge button is created asynchronously, so it can still be null
                    // here if the load has not completed.
                    if (_sharkChargeBtn != null) this.SetBtnActive(_sharkChargeBtn.gameObject, false);
                    newRoundBtn.gameObject.SetActive(false);
                    break;
                case 198://破产结算
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    this.SetBtnActive(_btnTaskTrans.gameObject, false);
                    if (_sharkChargeBtn != null) this.SetBtnActive(_sharkChargeBtn.gameObject, false);
                    newRoundBtn.gameObject.SetActive(true);
                    break;
            }
        }
     


        private void RefreshTaskBtn(int flag)
        {
        }

        /// <summary>
        /// SetActive is called only when the current activeSelf differs from the requested state.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// Only the load callback assigns _sharkChargeBtn, so the field stays null until the prefab
        /// finishes loading. After that, later calls do nothing. bottomRight is checked again
        /// inside the callback, because the object can be destroyed while the load is pending.
        /// </summary>
        private void ShowSharkChargeIcon()
        {
            if (_sharkChargeBtn == null)
            {
                var bottomRight = transform.Find("bottomRight");
                if (bottomRight == null) return;

                MonoSingleton<ResourceMgr>.Instance.LoadAsync("prefabs/uigdy/sharkChargeButton", typeof(GameObject), (obj) =>
                {
                    if (obj == null || bottomRight == null) return;
                    var sourceBtn = ((GameObject)obj).GetComponent<Button>();
                    _sharkChargeBtn = Instantiate<Button>(sourceBtn, bottomRight);
                    // Sibling index 1 puts the new button second among bottomRight's children.
                    _sharkChargeBtn.transform.SetSiblingIndex(1);
                    // Listeners copied from the prefab are cleared, so a click runs only
                    // SharkChargeBtnFunc.
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    // Exactly one of desc and desc2 is shown, chosen by IsPrivilege. This is set
                    // only once, at creation, so a later privilege change does not update it.
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                });

            }


        }

        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

        #region fly_coin

        /// <summary>
        /// The bright multiplier effect targets the MultiNum label's world position. The label then
        /// changes to baseMulti and runs its own animation 0.65 s later. Each step is skipped if
        /// its component is missing.
        /// </summary>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                multiEff.SetBrightMultipleAni(_mult, transform.Find("bottomRight/TableMulti/Bg/MultiNum").position, false, true);
            }
            GameCommon.DelayExecute(0.65f, (obj) =>
            {
                if (multiCom)
                {
                    multiCom.ChangeMultiNum(baseMulti);
                    multiCom.ChangeMultiNumAni();
                }
            });
        }



        ///刷新房间倍数
        public void RefreshRoomMulti(long roomNowMulti)
        {
            // Sets the number directly, without the effect or delayed animation used by
            // SetBrightMultipleAni.
            multiCom.ChangeMultiNum(roomNowMulti);
        }

        #endregion



        #endregion
    }
}
