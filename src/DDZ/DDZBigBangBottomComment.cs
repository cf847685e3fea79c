/*
 * Drives the bottom bar of a DDZ table screen. Init looks up child nodes by path, wires the chat
 * and cancel-robot buttons, and attaches the multiplier display and multiplier effect components,
 * so it must run before any other method here. UpdateState is then called with a numeric table
 * state and shows or hides the ticket/max-win panel, the chat button, the task button and the
 * monthly-card button to match it. The monthly-card button is loaded asynchronously the first time
 * its manager says it should show, and is only toggled after that.
 */
using QFramework;
using DDZ;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class DDZBigBangBottomComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the Ticket and MaxWin texts; it is shown only in states 10 and 99, and only
        /// when room info exists.
        /// </summary>
        public GameObject tiaofuObj;

        /// <summary>
        /// Any inspector value is replaced in Init by a newly added component, and likewise for
        /// multiEff.
        /// </summary>
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;

        private Button tuoguanBtn;
        private Button chatBtn;

        Text menpiaoTxt;
        Text MaxWinTxt;
        private RoomInfo roominfo;

        private Transform _btnTaskTrans;

        // 余额不足按钮
        GameObject _ImgCantAfford;

        //鲨鱼月卡按钮
        private Button _sharkChargeBtn;
        /// <summary>
        /// Set as soon as the load request is issued, so repeated calls made while the load is
        /// pending do not start a second load; it stays true even if the load returns nothing.
        /// </summary>
        private bool _isCallSharkBtnInit;

        public void Init()
        {
            // All Find paths are relative to tiaofuObj or to this transform, so renaming a child
            // node breaks the lookup.
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            _ImgCantAfford = transform.Find("ImgCantAfford").gameObject;
            chatBtn = transform.Find("bottomRight/ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
            });

            multiCom = transform.Find("bottomRight/TableMulti").gameObject.AddComponent<UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();
            _btnTaskTrans = transform.Find("bottomRight/BtnTask");
            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(tuoguanBtn.GetComponent<Image>(), "blueBig", "");
            tuoguanBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                // Room id, table id and seat id are read when the button is clicked, not when Init
                // runs.
                TableMsgSender.Instance.SendMsg_CancelRobot(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.tableId, MonoSingleton<DDZBigBangManager>.Instance.mySeatId);
            });
        }
        /// <summary>
        /// Registration is paired with OnDisable so the handler is only subscribed while the bar is
        /// active.
        /// </summary>
        private void OnEnable()
        {
            OnAddListener();
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_TABLE_TASK_REFRESH, RefreshTaskBtn);
        }

        void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_TASK_REFRESH, RefreshTaskBtn);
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
        /// Handles states 10, 99, 11, 12, 13, 20 and 199; any other value changes nothing.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case 10:
                case 99:
                    // roominfo is cached here, and states 11 to 20 reuse it without re-reading
                    // RoomMgr, so if neither 10 nor 99 ran first, the multiplier sync there is
                    // skipped.
                    roominfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);

                        //DDZBigBangManager 获取最新倍数 同步
                        MonoSingleton<DDZBigBangManager>.Instance.multi = roominfo.basemulti;
                        if (multiCom)
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti);
                        }
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }


                    chatBtn.gameObject.SetActive(false);

                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    ShowSharkChargeIcon();
                    // Also hides the cancel-robot button, which is otherwise shown only through
                    // TuoguanHandler.
                    TuoguanHandler(false);
                    break;

                case 11:
                case 12:
                case 13:
                case 20:
                    if (roominfo != null)
                    {
                        //DDZBigBangManager 获取最新倍数 同步
                        MonoSingleton<DDZBigBangManager>.Instance.multi = roominfo.basemulti;
                        multiCom.ChangeMultiNum(roominfo.basemulti);
                    }
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);

                    // Tells other listeners that the chat button has just become visible.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);

                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    ShowSharkChargeIcon();
                    break;


                case 199:

                    // State 199 hides the panel, chat, task and monthly-card buttons but leaves
                    // the cancel-robot button as it is.
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);

                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    
                    if (_sharkChargeBtn != null)
                    {
                        SetBtnActive(_sharkChargeBtn.gameObject, false);
                    }

                    break;
            }
        }

        private void RefreshTaskBtn(int flag)
        {
        }

        private void SetBtnActive(GameObject obj, bool active)
        {
            // SetActive is called only when the state really changes, so repeated calls with the
            // same value do nothing.
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }


        #region 鲨鱼月卡按钮
        private void ShowSharkChargeIcon()
        {
            bool isActive = MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon;
            QDebug.Log("[dyd charge] show icon " + isActive);

            // With the flag true and no button yet, the load is still pending, so the else branch
            // finds no button and does nothing until the callback runs.
            if (isActive && _sharkChargeBtn == null && !_isCallSharkBtnInit)
            {
                var path = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";

                // A channel check picks a different prefab for the listed channel; every other
                // channel uses the common one.
                if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel(new string[] { "DOUYINZB" }))
                {
                    path = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }

                // The parent is looked up before the load starts; the callback stops without
                // creating a button if either the parent or the loaded asset is null.
                var parent = transform.Find("bottomRight");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), (obj) =>
                 {
                     if (obj == null)
                     {
                         return;
                     }

                     if (parent == null)
                     {
                         return;
                     }

                     var tempBtn = (obj as GameObject).GetComponent<Button>();

                     _sharkChargeBtn = Instantiate(tempBtn, parent);

                     // Index 1 puts the new button second among the bottomRight children.
                     _sharkChargeBtn.transform.SetSiblingIndex(1);

                     // Clears any listeners carried over from the prefab, so a click runs only
                     // SharkChargeBtnFunc.
                     _sharkChargeBtn.onClick.RemoveAllListeners();
                     _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);

                     // desc and desc2 are mutually exclusive on IsPrivilege, which is read only
                     // once, when the button is created.
                     _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                     _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                 }
                );

                _isCallSharkBtnInit = true;
            }
            else
            {
                if (_sharkChargeBtn != null)
                {
                    _sharkChargeBtn.gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon);
                }
            }
        }

        private void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

        #endregion


        #region 倍数动效 
        //刷新底部倍数特效
        public void SetBrightMultipleAni(string _mult,long baseMulti)
        {
            if (multiEff)
            {
                multiEff.SetBrightMultipleAni(_mult, transform.Find("bottomRight/TableMulti/Bg/MultiNum").position);
            }

            GameCommon.DelayExecute(0.65f, obj => {
                // Checked again inside the delayed callback because the component may have been
                // destroyed during the delay.
                if (multiCom)
                {
                    multiCom.ChangeMultiNum(baseMulti);
                    multiCom.ChangeMultiNumAni();
                }
            }, null);
        }
        #endregion
    }
}
