/*
 * 斗地主里的 开始提示信息体
 */

using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Finds its children by path in Awake, so "TipBtns/BtnStartGame", "TipBtns/BtnJiesuanInfo",
    /// "PromptMessage" and "RoomDesc" must exist under this object.
    /// </summary>
    public class Normal4TipComment : MonoBehaviour
    {
        public Button startBtn;
        private Button jiesuanInfoBtn;
        private PromptMessage waitingMessage;
        private Text roomDesc;

        public int leftSeatCard;
        public int rightSeatCard;
        public int oppositeSeatCard;

        //组件初始化
        void Awake()
        {
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            // The waiting prompt starts hidden until UpdateState receives 99.
            waitingMessage.gameObject.SetActive(false);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            // Plays a click sound, then asks Normal4Manager to start with false.
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                MonoSingleton<Normal4Manager>.Instance.StartGame(false);
            });
            // Plays a click sound, then opens the UIJiesuanNormal4 window with no arguments.
            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanNormal4>(null, null);
            });

            //初始化房价和底分
            ShowRoomDesc();
        }

        //根据不同的 state  显示与隐藏不同的动画
        public void UpdateState(int stat)
        {
            // 10 shows the start button unless quick start, guide or replay is on. 99 shows the
            // waiting prompt. 15, 18 and 20 hide everything, and 199 shows both buttons. Any other
            // value leaves visibility as it was.
            switch (stat)
            {
                case 10:
                    startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<ReplayManager>.Instance.isReplay);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case 99:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);
                    break;
                case 15:
                case 18:
                case 20:
                    startBtn.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case 199:
                    startBtn.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    break;
            }
        }

        //显示房间信息提示
        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);

            // Reads the current room from RoomMgr; the label shows the room name, two spaces, then
            // the converted roomMutil value.
            RoomInfo info = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            roomDesc.text = string.Format("{0}  底分{1}", info.name, GameCommon.ConvertLongNum2DisplayStrStore(info.roomMutil));
        }
    }
}
