/*
 * Drives the bottom bar of a four-player table: Init finds the ticket and max-win labels, the chat
 * button and the multiplier widget, and UpdateState shows or hides them by table state. Init must
 * run before UpdateState, which uses those fields without null checks. In idle or waiting states,
 * the current room info fills the labels and sets the base multiplier on both the manager and the
 * widget.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class Normal4BottomComment : MonoBehaviour
    {
        /// <summary>
        /// Must have children named Ticket and MaxWin that carry Text components.
        /// </summary>
        public GameObject tiaofuObj;
        public UITableMultiCom multiCom;
        Button chatBtn;
        Text menpiaoTxt;
        Text MaxWinTxt;
        RoomInfo roominfo;

        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
            }, true, true);

            // Replaces any multiCom set in the inspector, and a second Init call adds a second
            // component.
            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
        }
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case Normal4Manager.TABLE_STATE_IDLE:
                case Normal4Manager.TABLE_STATE_WAITING_START:
                    roominfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        MonoSingleton<Normal4Manager>.Instance.multi = roominfo.basemulti;
                        multiCom.ChangeMultiNum(roominfo.basemulti);
                    }
                    else
                    {
                        // With no room info, the labels and multiplier keep their earlier values
                        // while hidden.
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    chatBtn.gameObject.SetActive(false);
                    break;
                case Normal4Manager.TABLE_STATE_USER_JIABEI:
                case Normal4Manager.TABLE_STATE_PLAYING:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);
                    // This sound fires on entering both the doubling and the playing state.
                    EventCenter.Instance.SendEvent(EventType.Sound3092);
                    break;
                case Normal4Manager.TABLE_STATE_FINAL:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
                // Any other state leaves the bar's visibility unchanged.
                default:
                    break;
            }
        }
    }
}
