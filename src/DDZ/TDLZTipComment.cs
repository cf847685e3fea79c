/*
 * Runs the table's tip panel: a start button, a button that opens the settlement window, a waiting
 * prompt and the room description line. Awake finds these children by fixed paths, hides the
 * prompt, wires both buttons and fills the description. A caller then drives visibility through
 * UpdateState with numeric state codes, so Awake must have run first.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace DDZ
{
    public class TDLZTipComment : MonoBehaviour
    {
        public Button startBtn;
        Button jiesuanInfoBtn;

        PromptMessage waitingMessage;

        Text roomDesc;

        public int leftSeatCard;
        public int rightSeatCard;
        private void Awake()
        {
            // Awake overwrites any Button assigned to the public startBtn in the inspector.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            waitingMessage.gameObject.SetActive(false);

            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            //初始化按键
            startBtn.onClick.AddListener(delegate() {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Passes false to StartGame. This panel's click handler never passes true.
                MonoSingleton<TiandilaiziManager>.Instance.StartGame(false);
            });
            jiesuanInfoBtn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                DDZUIMgr.Instance.OpenWindow<UIJiesuanTDLZ>();
            });

            ShowRoomDesc();
        }

        /// <summary>
        /// Sets which controls show for a state code. Code 10 shows the start button unless quick
        /// start, guide or replay is on. Code 99 shows only the waiting prompt. Codes 15, 18 and 20
        /// hide everything. Code 199 shows both buttons. Any other code leaves visibility as it
        /// was.
        /// </summary>
        public void UpdateState(int stat)
        {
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

        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            RoomInfo data = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // Shows the room name, then the base value from roomMutil formatted by GameCommon.
            // Reads curRoomInfo directly, so that must be set before Awake runs.
            roomDesc.text = string.Format("{0}  底分{1}", data.name, GameCommon.ConvertLongNum2DisplayStrStore(data.roomMutil));
        }
    }
}
