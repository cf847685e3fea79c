/*
 * Drives the bottom bar of the card table: Awake finds child widgets by path and wires the chat
 * button to open the chat panel, and UpdateStat switches which parts show for each table state.
 * tableMulti holds the displayed base score. States 10 and 40 reset it from the current room info,
 * and DifenMulti later multiplies it, so a reset has to happen before any multiplying or the
 * product builds on a stale value.
 */
using DDZ.UI;
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class PDKBottomComment : MonoBehaviour
    {
        GameObject myCardsNumObj;
        public GameObject diFenObj;
        public GameObject tiaofuObj;
        Text diFenTxt;
        Text myCardsnumTxt;
        Text menpiaoTxt;

        Text MaxWinTxt;
        public Button chatBtn;
        public long tableMulti;

        void Awake()
        {
            // Every lookup is by child path; if a child is renamed, Find returns null and the
            // access throws here, leaving the later fields unset.
            myCardsNumObj = transform.Find("MyLeftCards").gameObject;
            diFenObj = transform.Find("Difen").gameObject;
            tiaofuObj = transform.Find("TiaoFu").gameObject;

            diFenTxt = transform.Find("Difen/Score").GetComponent<Text>();
            myCardsnumTxt = transform.Find("MyLeftCards/Count").GetComponent<Text>();
            menpiaoTxt = transform.Find("TiaoFu/Ticket").GetComponent<Text>();
            MaxWinTxt = transform.Find("TiaoFu/MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();

            GameCommon.RegisterButtonClickEvent(chatBtn,  (btn) =>
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>(null, null);
            }, true, true);
        }

        public void DifenMulti(int multi)
        {
            // Zero or negative multipliers leave the score unchanged but still refresh the text;
            // e.g. tableMulti 100 with multi 2 shows 200, with multi 0 stays 100.
            if (multi > 0)
            {
                tableMulti *= multi;
            }
            diFenTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(tableMulti);
        }

        /// <summary>
        /// 更新自己剩余牌数
        /// </summary>
        /// <param name="num"></param>
        public void updateCardsNum(int num)
        {
            myCardsNumObj.SetActive(true);
            // The count is wrapped in a rich-text color tag inside the fixed Chinese label.
            myCardsnumTxt.text = string.Format("我剩<color=#FFE63C>{0}</color>张", num);
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        /// <param name="stat"></param>
        public void UpdateStat(int stat)
        {
            DDZ.UI.RoomInfo roomInfo = null;
            // Any state other than 10, 40, 18 or 20 leaves the bar untouched.
            switch (stat)
            {
                case 10:
                    myCardsNumObj.gameObject.SetActive(false);
                    diFenObj.gameObject.SetActive(true);
                    roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
                    // Without room info the ticket panel is hidden and tableMulti keeps whatever
                    // value it had before.
                    if (roomInfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        tableMulti = roomInfo.roomMutil;
                        diFenTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomFee);
                        // Max win uses the non-Store formatter, unlike base score and ticket, so
                        // it may be formatted differently.
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roomInfo.winCoinLimit);
                    }
                    else
                        tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
                // Same effect as state 10, only the assignment order differs.
                case 40:
                    myCardsNumObj.gameObject.SetActive(false);
                    diFenObj.gameObject.SetActive(true);
                    roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
                    if (roomInfo != null)
                    {
                        tableMulti = roomInfo.roomMutil;
                        diFenTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(tableMulti);
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roomInfo.winCoinLimit);
                    }
                    else
                        tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
                // States 18 and 20 show the card count and chat button and hide the ticket panel,
                // leaving tableMulti and the base score text as they were.
                case 18:
                case 20:
                    myCardsNumObj.gameObject.SetActive(true);
                    diFenObj.gameObject.SetActive(true);
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(true);
                    // Tells other listeners that the chat button is now visible.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
                    break;
            }
        }
    }
}
