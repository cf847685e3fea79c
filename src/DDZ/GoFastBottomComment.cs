/*
 * Drives the bottom bar of the run-fast table. Awake finds its children by path and wires the chat
 * button to open the chat panel. UpdateStat then refreshes the ticket and max-win texts and the
 * chat button's visibility as the table state changes. After a game set, or while waiting to
 * recover, it also raises a rank-tag effect event.
 */
using DDZ;
using DDZ.UI;
using QFramework;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GoFastBottomComment : MonoBehaviour
    {
        public GameObject tiaofuObj;
        private Text menpiaoTxt;
        private Text MaxWinTxt;
        public Button chatBtn;
        public Button recordBtn;

        private void Awake()
        {
            // Each path must exist under this transform: Find returns null for a missing child,
            // and the lookups that follow would then throw.
            tiaofuObj = transform.Find("TiaoFu").gameObject;
            tiaofuObj.gameObject.SetActive(false);
            menpiaoTxt = transform.Find("TiaoFu/Ticket").GetComponent<Text>();
            MaxWinTxt = transform.Find("TiaoFu/MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, btn =>
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>();
            }, true, true);
        }

        /// <summary>
        /// stat is compared with TableState's run-fast states, and values with no case below leave the bar unchanged.
        /// </summary>
        public void UpdateStat(int stat)
        {
            RoomInfo info = null;
            switch (stat)
            {
                case Table.TableState.READY:
                    info = RoomMgr.Instance.curRoomInfo;
                    // Without current room info, the texts keep their previous values, but the
                    // chat button is still hidden below.
                    if (info != null)
                    {
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(info.roomFee);
                        // Max win shows multiplelimit while the UITableGoFastChip window is
                        // active, and winCoinLimit otherwise. The ticket fee uses the store
                        // formatter instead.
                        if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
                        {
                            MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(info.multiplelimit);
                        }
                        else
                        {
                            MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(info.winCoinLimit);
                        }
                    }

                    // Chat stays hidden from READY through GAMING and comes back only in the later
                    // states.
                    chatBtn.gameObject.SetActive(false);
                    break;
                // GAMING repeats the READY refresh, so the texts are correct even if READY was
                // never received.
                case Table.TableState.GAMING:
                    info = RoomMgr.Instance.curRoomInfo;
                    if (info != null)
                    {
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(info.roomFee);
                        if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
                        {
                            MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(info.multiplelimit);
                        }
                        else
                        {
                            MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(info.winCoinLimit);
                        }
                    }
                    chatBtn.gameObject.SetActive(false);
                    break;
                case Table.TableState.GAMESET:
                // Both end states share this branch: they show chat and notify listeners of the
                // rank-tag effect.
                case Table.TableState.WAITING_RECOVER:
                    chatBtn.gameObject.SetActive(true);
                    EventCenter.Instance.SendEvent(GoFastEvent.COMMONT_BOTTOM_SHOW_RANK_TAG_EFFFECT);
                    break;
            }
        }
    }
}
