/*
 * Drives the bottom bar of a table view: the ticket and max-win labels, the multiplier display and
 * its effect, the chat, rule and record buttons, the cancel-auto-play button, a new-round button,
 * and a charge button loaded at runtime. Init must run before the other public methods, because it
 * looks up every child object and adds the multiplier components. UpdateState then shows or hides
 * these pieces according to the table state code it receives. Event listeners are held only while
 * the object is enabled, and the new-round button leaves the table through LeaveTable.
 */
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EvmeTia;
using UnityEngine.Events;

namespace DDZ
{
    public class GDYBottomComment_XL : MonoBehaviour
    {
        /// <summary>
        /// Needs to be assigned beforehand with "Ticket" and "MaxWin" children; Init reads both
        /// labels from it.
        /// </summary>
        public GameObject tiaofuObj;
        /// <summary>
        /// Public, but Init replaces both multiplier references with newly added components.
        /// </summary>
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;

        private Text tableScoreNum;
        private Button tuoguanBtn;
        private Button newRoundBtn;
        private UIButtonScale recordButton; //战绩按钮
        private UIButtonScale ruleButton; //规则按钮

        private Button chatBtn; //聊天按钮

        private Text menpiaoTxt; //门票
        private Text MaxWinTxt; //最大赢取

        private RoomInfo roominfo;

        private Transform _btnTaskTrans;
        private UICandyTaskBtn _candyTaskBtn;
        private UITaskBtn _taskBtn;

        private GameObject _ImgCantAfford;
        private GameObject _noPlayTipObj;
        /// <summary>
        /// Time of the last accepted new-round click, in the units of GameCommon.NowTimerSeconds;
        /// starts at 0.
        /// </summary>
        private long newRoundBtnClickTime = 0;

        private Button _sharkChargeBtn = null;
        /// <summary>
        /// Never read or written in the code shown.
        /// </summary>
        private bool _isCallSharkBtnInit = false;

        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();

            _ImgCantAfford = transform.Find("ImgCantAfford").gameObject;
            _noPlayTipObj = transform.Find("NoPlayTip").gameObject;

            chatBtn = transform.Find("bottomRight/ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
            });

            ruleButton = transform.Find("bottomRight/btn_rule").GetComponent<UIButtonScale>();

            // AddComponent runs on every call, so calling Init twice puts a second component on
            // the same object.
            multiCom = transform.Find("bottomRight/TableMulti").gameObject.AddComponent<UITableMultiCom>();

            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();

            tableScoreNum = transform.Find("bottomRight/TableScore/Bg/scoreNum").gameObject.GetComponent<Text>();
            // The room base value is read once here from the current room; later updates only
            // touch the multiplier display.
            tableScoreNum.text =
                GameCommon.ConvertLongNum2DisplayStrStore(RoomMgr.Instance.curRoomInfo.roomMutil); //房间底分（倍率）

            _btnTaskTrans = transform.Find("bottomRight/BtnTask");
            // The task button is hidden here, and every branch of UpdateState that touches it
            // keeps it hidden.
            SetBtnActive(_btnTaskTrans.gameObject, false);

            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            newRoundBtn = transform.Find("BtnNewRound").GetComponent<Button>();
            newRoundBtn.gameObject.SetActive(false);
            newRoundBtn.onClick.AddListener(() =>
            {
                long nowtime = GameCommon.NowTimerSeconds();
                // Ignores clicks within 6 seconds of the last accepted one. For example, with an
                // accepted click at 100, a click at 105 gives 5 < 6 and is dropped, while one at
                // 106 passes.
                if (nowtime - newRoundBtnClickTime < 6L)
                {
                    QDebug.LogError("newRoundBtn click error");
                    return;
                }

                QDebug.LogError("newRoundBtn click ok");
                newRoundBtnClickTime = nowtime;

                // The queued actions are cleared and the bankrupt-new-round flag is set before
                // leaving the table.
                GDYManager_XL.Instance.actionList.Clear();
                GDYManager_XL.Instance.isBankruptNewRound = true;
                this.LeaveTable();
            });

            // The ticket tip is attached once here and re-applied whenever
            // UI_UPDATE_RU_CHANG_KA_TIP fires.
            RuChangKaMgr.Instance.TryAddTicketTip(this.newRoundBtn.transform, 0);

            GameCommon.RegisterButtonClickEvent(ruleButton, (btn) => { this.OnClickRuleButton(); });

            recordButton = transform.Find("bottomRight/btn_record").GetComponent<UIButtonScale>();

            GameCommon.RegisterButtonClickEvent(recordButton, (btn) =>
            {
                string[] mergeParam4 = new string[] {"card1", "system", "card2", "coin_jilu"};
                GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "matchClick", mergeParam4);
                this.OnClickRecordButton();
            });
        }

        /// <summary>
        /// Registration and removal are paired across enable and disable, so a disabled bar
        /// receives neither event.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }


        /// <summary>
        /// 视图添加侦听
        /// </summary>
        void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_TASK_REFRESH, RefreshTaskBtn);
            EventCenter.Instance.Register(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
        }

        /// <summary>
        /// 视图移除侦听
        /// </summary>
        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_TASK_REFRESH, RefreshTaskBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
        }

        /// <summary>
        /// 刷新入场卡提示
        /// </summary>
        private void UpdateRuchangka()
        {
            RuChangKaMgr.Instance.TryAddTicketTip(this.newRoundBtn.transform, 0);
        }

        void OnClickRuleButton()
        {
            DDZUIMgr.Instance.OpenWindow<UIGameRuleView>();
        }

        void OnClickRecordButton()
        {
            DDZUIMgr.Instance.OpenWindow<UIGDYScoreRecordView_XL>();
        }

        void LeaveTable()
        {
            // Opens the two popup windows and resets the table-to-table flag and sniper result
            // before sending the leave request. Only after that does it broadcast
            // GDY_XL_TABLE_LEAVE.
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            SniperAnchorMgr.Instance.isTableToTable = false;
            GDYManager_XL.Instance.ClearSniperResult();

            TableMsgSender.Instance.SendMsg_RoomLeave();
            HallInfo.Instance.roomList.selectModeInit = 13;
            //欢乐斗地主请求跳转金币场
            EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_LEAVE);
        }

        /// <summary>
        /// 余额不足提示 
        /// </summary>
        public void ShowNoPlayTip()
        {
            // Alpha is reset to 1 so that a repeat call starts fully visible. The tip holds for 2
            // s, fades linearly to 0 over 2 s, and is then deactivated, 4 s in total.
            var cg = CommonTools.GetOrAddComponent<CanvasGroup>(this._noPlayTipObj);
            cg.alpha = 1;
            this._noPlayTipObj.SetActive(true);

            var s = DOTween.Sequence();
            s.AppendInterval(2f);
            s.Append(DOTween.To(() => cg.alpha, x => cg.alpha = x, 0f, 2f).SetEase(Ease.Linear));
            s.AppendCallback(() => { this._noPlayTipObj.SetActive(false); });
        }

        /// <summary>
        ///     设置提示无法继续游戏（破产状态）的图片显示状态
        /// </summary>
        /// <param name="_state">是否显示</param>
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
        /// Cases 10 and 11 fill the ticket and max-win labels and hide chat, auto-play and new
        /// round. Cases 12, 13, 14 and 20 show chat and hide the ticket panel. Case 199 hides the
        /// bar's buttons, 198 does the same but shows new round, and 200 only shows new round. Any
        /// other code changes nothing.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case 10:
                case 11:
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        // The ticket panel stays hidden while the guide window is open, even with
                        // a valid room.
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
                            tiaofuObj.gameObject.SetActive(false);
                        else
                            tiaofuObj.gameObject.SetActive(true);
                        // The fee uses the Store variant of the number formatter, while the max
                        // win uses the plain one.
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.multiplelimit);
                        if (multiCom)
                        {
                            multiCom.ChangeMultiNum(GDYManager_XL.Instance.multi);
                        }
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }

                    chatBtn.gameObject.SetActive(false);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    // Each call starts a fresh asynchronous load, and the button appears only when
                    // that load completes.
                    ShowSharkChargeIcon();

                    TuoguanHandler(false);
                    newRoundBtn.gameObject.SetActive(false);
                    break;
                case 12:
                case 13:
                case 14:
                case 20:
                    multiCom.ChangeMultiNum(GDYManager_XL.Instance.multi);
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);

                    newRoundBtn.gameObject.SetActive(false);
                    // Besides showing its own chat button, the bar announces it so that other
                    // views can react.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    ShowSharkChargeIcon();
                    break;

                case 199: //token
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    // The charge button may not exist yet, because it is created only when its
                    // asynchronous load finishes.
                    if (_sharkChargeBtn != null)
                        SetBtnActive(_sharkChargeBtn.gameObject, false);

                    newRoundBtn.gameObject.SetActive(false);
                    break;
                case 198: //前三免-第一真人-免费匹配
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    if (_sharkChargeBtn != null)
                        SetBtnActive(_sharkChargeBtn.gameObject, false);

                    newRoundBtn.gameObject.SetActive(true);
                    break;
                case 200: //金币场-前三免
                    newRoundBtn.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        private void RefreshTaskBtn(int flag)
        {
        }

        /// <summary>
        /// SetActive is called only when the state would actually change.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
                obj.SetActive(active);
        }

        private void ShowSharkChargeIcon()
        {
            Transform bottomRight = transform.Find("bottomRight");
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab", typeof(GameObject), (obj) =>
            {
                // If the load failed or the bottom bar is gone, nothing happens.
                if (obj == null || bottomRight == null)
                    return;

                Button source = ((GameObject) obj).GetComponent<Button>();

                // One copy is made on the first load and reused on later calls.
                if (_sharkChargeBtn == null)
                {
                    _sharkChargeBtn = Instantiate(source, bottomRight);
                    // Sibling index 1 places the copy second among the bottom bar's children.
                    _sharkChargeBtn.transform.SetSiblingIndex(1);
                }
                else
                    SetBtnActive(_sharkChargeBtn.gameObject, true);

                // Old listeners are cleared first, so repeated loads leave exactly one click
                // handler.
                _sharkChargeBtn.onClick.RemoveAllListeners();
                _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);

                // Exactly one of the two descriptions is shown, chosen by the privilege flag.
                _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!SharkChargeMgr.Instance.IsPrivilege);
                _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(SharkChargeMgr.Instance.IsPrivilege);
            });
        }

        private void SharkChargeBtnFunc()
        {
            SharkChargeMgr.Instance.OnClickShakeBtn(2);
        }

        /// <summary>
        /// Plays the multiplier effect starting from the multiplier label's position. After 0.65 s
        /// it sets baseMulti on the display and animates it, so the number changes after the effect
        /// has started.
        /// </summary>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                multiEff.SetBrightMultipleAni(_mult, transform.Find("bottomRight/TableMulti/Bg/MultiNum").position);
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

        /// <summary>
        /// Unlike the other multiplier updates, this call does not check that multiCom exists.
        /// </summary>
        public void RefreshRoomMulti(long roomNowMulti)
        {
            multiCom.ChangeMultiNum(roomNowMulti);
        }
    }
}
