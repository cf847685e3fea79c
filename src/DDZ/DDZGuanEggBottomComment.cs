/*
 * Drives the bottom bar of a card table view: Init looks up the child objects by path, wires the
 * chat button to open the chat panel and wires the cancel-robot button to send a cancel request.
 * UpdateState then switches the fee and max-win panel, the chat button, the task button and the
 * cancel-robot button on or off by room state. Init must run first, because every looked-up field
 * is null until it does. The room info read in the start and watch states is kept in a field, and
 * the wait state reuses it later.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DDZ;
using QFramework;
using DDZ.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace DDZ
{
    public class DDZGuanEggBottomComment : MonoBehaviour
    {
        /// <summary>
        /// Assigned from outside, not in Init; Init finds its "Ticket" and "MaxWin" children, so it
        /// must be set before Init runs.
        /// </summary>
        public GameObject tiaofuObj;
        Button tuoguanBtn;
        Button chatBtn;
        Text menpiaoTxt;
        Text MaxWinTxt;
        /// <summary>
        /// Set only in the watch and start branches of UpdateState, so it holds the room info from
        /// the last of those calls, or null.
        /// </summary>
        RoomInfo roominfo;
        Transform _btnTaskTrans;


        GameObject _ImgCantAfford;
        /// <summary>
        /// Each Find path must match the hierarchy: a missing child makes Find return null, and the
        /// GetComponent or gameObject access that follows throws a NullReferenceException.
        /// </summary>
        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            _ImgCantAfford = transform.Find("ImgCantAffordBg").gameObject;

            chatBtn = transform.Find("bottomRight/ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn,
                   (Button btn) =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
                }, true, true);
            _btnTaskTrans = transform.Find("bottomRight/BtnTask");

            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            MonoSingleton<TableManager>.Instance.ChangeOperateBtn(tuoguanBtn.GetComponent<Image>(), "blueBig", "");
            // The room, table and seat ids are read from the singletons at click time, so the
            // request uses whatever table is current when pressed.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                //取消托管
                TableMsgSender.Instance.SendMsg_CancelRobot(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<DDZGuanEggManager>.Instance.tableInfo.tableId, MonoSingleton<DDZGuanEggManager>.Instance.mySeatId);
            });
        }

        void OnEnable()
        {
            OnAddListener();
        }

        void OnDisable()
        {
            OnRemoveListener();
        }

        void OnAddListener()
        {

        }

        void OnRemoveListener()
        {
        }

        /// <summary>
        /// 设置这金币是否够的红色遮罩
        /// </summary>
        /// <param name="_state"></param>
        public void SetImgCantAffordState(bool _state)
        {
            _ImgCantAfford.SetActive(_state);
        }

        /// <summary>
        /// 托管的按钮显示
        /// </summary>
        /// <param name="tuoguan"></param>
        public void TuoguanHandler(bool tuoguan)
        {
            // True shows the cancel-robot button and false hides it; the start and watch states
            // always pass false.
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }




        /// <summary>
        /// 状态改变的UI处理
        /// </summary>
        /// <param name="stat"></param>
        public void UpdateState(int stat)
        {
            // Any state value not listed here leaves every element as it was.
            switch (stat)
            {
                case (int)RoomType.TYPE_WATCH:
                case (int)RoomType.TYPE_START:
                    // This is the only place roominfo is refreshed, and the wait branch below
                    // relies on it.
                    roominfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        // The fee uses the Store variant of the number formatter, while the win
                        // limit uses the plain one.
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        // The room's base multiple is copied into the manager, so later multiplier
                        // logic starts from it.
                        MonoSingleton<DDZGuanEggManager>.Instance.multi = roominfo.basemulti;
                    }
                    else
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    chatBtn.gameObject.SetActive(false);
                    SetBtnActive(_btnTaskTrans.gameObject, false);

                    TuoguanHandler(false);
                    break;
                case (int)RoomType.TYPE_WAIT:
                    // If no watch or start state came first, roominfo is still null and the
                    // manager's multiple is left unchanged.
                    if (roominfo != null)
                    {
                        MonoSingleton<DDZGuanEggManager>.Instance.multi = roominfo.basemulti;
                    }

                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);

                    EventCenter.Instance.SendEvent(EventCenterKey.HidePiPei);

                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    break;
                case (int)RoomType.TYPE_NOSTART_QUIT:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);

                    SetBtnActive(_btnTaskTrans.gameObject, false);
                    break;
            }
        }

        /// <summary>
        /// SetActive is called only when the object's own active flag differs from the wanted
        /// value.
        /// </summary>
        private void SetBtnActive(GameObject obj, bool active)
        {
            if (obj.activeSelf != active)
            {
                obj.SetActive(active);
            }
        }

        /// <summary>
        /// 设置倍数上跳
        /// </summary>
        /// <param name="_mult"></param>
        /// <param name="baseMulti"></param>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            GameCommon.DelayExecute(0.65f, (object[] obj) =>
            {
            });
        }
    }
}
