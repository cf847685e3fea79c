
/*
 * Drives the table's bottom bar. Init finds child objects by path, wires the chat and cancel-robot
 * buttons, and attaches the multiplier display and effect components. UpdateState switches the
 * bar's layout by a numeric state. In states 10 and 99 it also reads the current room's fee, win
 * cap and base multiplier, and writes that base multiplier into the shared manager. The room info
 * read there is cached and reused by state 20. SetBrightMultipleAni plays the multiplier effect
 * and updates the shown number after a delay.
 */
using DDZ.UI;
using DDZ.Table;
using DDZ;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;
using QFramework;

namespace DDZ
{
    public class DDZSuperGuanEggBottomComment : MonoBehaviour
    {
        public GameObject tiaofuObj;
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;

        private Button tuoguanBtn;

        private Button chatBtn;
        private Text menpiaoTxt;
        private Text MaxWinTxt;
        /// <summary>
        /// Set by states 10 and 99 and read again by state 20. It stays null until one of those
        /// states runs.
        /// </summary>
        private RoomInfo roominfo;
        private GameObject _ImgCantAfford; //余额不足抽奖按钮-贴图

        /// <summary>
        /// Must run before any other public method, since every lookup and listener is set up here.
        /// AddComponent and AddListener would add second copies if it ran twice.
        /// </summary>
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            _ImgCantAfford = transform.Find("ImgCantAfford").gameObject;
            chatBtn = transform.Find("bottomRight/ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (Button btn) =>
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>();
            });

            multiCom = transform.Find("bottomRight/TableMulti").gameObject.AddComponent<UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();

            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            TableManager.Instance.ChangeOperateBtn(tuoguanBtn.GetComponent<Image>(), "blueBig");
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Sends the current room id, table id and own seat id. The button stays visible
                // until TuoguanHandler(false) runs, for example on a state 10 or 99 update.
                TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, DDZSuperGuanEggManager.Instance.tableInfo.tableId, DDZSuperGuanEggManager.Instance.mySeatId);
            });
        }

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

        }

        private void OnRemoveListener()
        {

        }
        public void SetImgCantAffordState(bool _state)
        {
            _ImgCantAfford.SetActive(_state);
        }
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }
        /// <summary>
        /// When tableStat is given, its bombMulti is added to the base for display. For example,
        /// base 15 plus bombMulti 4 shows 19. States not listed change nothing.
        /// </summary>
        public void UpdateState(int stat, TableStat tableStat = null)
        {
            switch (stat)
            {
                case 10:
                case 99:
                    roominfo = RoomMgr.Instance.curRoomInfo;

                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        // 赢金块上限
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        // 底倍的取值
                        DDZSuperGuanEggManager.Instance.multi = roominfo.basemulti;
                        // The manager's multi always holds the bare base multiplier, even when the
                        // display includes bomb multiples.
                        if (multiCom)
                        {
                            if (tableStat != null)
                            {
                                multiCom.ChangeMultiNum(roominfo.basemulti + tableStat.bombMulti);
                            }
                            else
                            {
                                multiCom.ChangeMultiNum(roominfo.basemulti);
                            }
                        }
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    chatBtn.gameObject.SetActive(false);
                    TuoguanHandler(false);

                    break;
                case 20:
                    // Uses the room info cached by an earlier 10 or 99 update. If none has run
                    // yet, the multiplier is left unchanged.
                    if (roominfo != null)
                    {
                        DDZSuperGuanEggManager.Instance.multi = roominfo.basemulti;
                        if (tableStat != null)
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti + tableStat.bombMulti);
                        }
                        else
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti);
                        }
                    }

                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);

                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
                    break;
                case 199:

                    //桌面要隐藏的东西
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);

                    // The charge button exists only after its asynchronous load has finished.
                    if (_sharkChargeBtn != null)
                    {
                        SetBtnActive(_sharkChargeBtn.gameObject, false);
                    }
                    break;
            }
        }

        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf == active) return;
            obj.SetActive(active);
        }

        private Button _sharkChargeBtn;
        /// <summary>
        /// Set when the load is requested, not when it completes, so calls made during a pending
        /// load do not start a second one.
        /// </summary>
        private bool _isCallSharkBtnInit;
        /// <summary>
        /// On the first call with the icon enabled, loads the channel's prefab and adds it as the
        /// last child of bottomRight. Later calls only toggle the existing button to match the
        /// manager flag.
        /// </summary>
        private void ShowSharkChargeIcon()
        {
            bool show = SharkChargeMgr.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + show.ToString());
            if (show && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                string path = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                if (AppInfoManager.Instance.isNeededChannel("DOUYINZB"))
                {
                    path = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }
                Transform bottomRight = transform.Find("bottomRight");
                ResourceMgr.Instance.LoadAsync(path, typeof(GameObject), (obj) =>
                {
                    // bottomRight was looked up before the load started. The callback stops if
                    // either the asset or that parent is missing.
                    if (obj == null || bottomRight == null) return;
                    Button prefab = ((GameObject)obj).GetComponent<Button>();
                    _sharkChargeBtn = Instantiate(prefab, bottomRight);
                    _sharkChargeBtn.transform.SetAsLastSibling();
                    _sharkChargeBtn.onClick.RemoveAllListeners();
                    _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                    // Exactly one of the two descriptions is shown, chosen by IsPrivilege when the
                    // button is created.
                    _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!SharkChargeMgr.Instance.IsPrivilege);
                    _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(SharkChargeMgr.Instance.IsPrivilege);
                });
                _isCallSharkBtnInit = true;
            }
            else if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActive(SharkChargeMgr.Instance.ShowSharkChargeIcon);
            }
        }
        private void SharkChargeBtnFunc()
        {
            SharkChargeMgr.Instance.OnClickShakeBtn(2);
        }
        /// <summary>
        /// _mult goes only to the effect, which plays at the MultiNum world position. The number
        /// itself becomes baseMulti 0.65 seconds later.
        /// </summary>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                multiEff.SetBrightMultipleAni(_mult, transform.Find("bottomRight/TableMulti/Bg/MultiNum").position, true);
            }




            // multiCom is checked again inside the callback because Unity objects can be destroyed
            // during the wait.
            GameCommon.DelayExecute(0.65f, (obj) =>
            {
                if (multiCom)
                {
                    multiCom.ChangeMultiNum(baseMulti);
                    multiCom.ChangeMultiNumAni();
                }

            }, null);
        }
    }
}
