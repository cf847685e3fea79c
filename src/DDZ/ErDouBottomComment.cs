/*
 * Drives widgets under this object and under tiaofuObj. Init caches child widgets, wires the chat
 * and scoreboard buttons and attaches the multiplier component, so it must run before UpdateState
 * or ShowScoreboardBtn. UpdateState then switches widget visibility per game state, copying room
 * fee, win limit and base multiplier from RoomMgr's current room into the texts, ErDouManager and
 * multiCom. The scoreboard panel starts hidden, and its button toggles it.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class ErDouBottomComment : MonoBehaviour
    {
        public GameObject tiaofuObj;
        public UITableMultiCom multiCom;
        private Button chatBtn;
        private Text menpiaoTxt;
        private Text MaxWinTxt;
        private Button scoreboardBtn;

        private ScoreboardPanel scoreboardPanel;

        private RoomInfo roominfo;
        
        public void Init()
        {
            this.menpiaoTxt = this.tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            this.MaxWinTxt = this.tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();

            this.chatBtn = this.transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(this.chatBtn, delegate (Button btn)
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>();
            });

            // ScoreboardPanel is added at runtime and starts hidden; the button flips it based on
            // its activeSelf.
            scoreboardPanel = this.transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = this.transform.Find("Scoreboard/Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, delegate (Button btn)
            {
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            });
            ShowScoreboardBtn(false);

            // multiCom is replaced by a component added here, so any value assigned to the public
            // field beforehand is overwritten.
            this.multiCom = this.transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
        }

        private void Update()
        {
            
        }

        public void UpdateState(int stat)
        {
            switch (stat)
            {
                // Both states refresh from the current room; if RoomMgr has no room, the panel is
                // hidden and the multiplier is left as it was.
                case GameState.MiPai:
                case GameState.BeginChipOverTime:
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        this.tiaofuObj.gameObject.SetActive(true);
                        this.menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        this.MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        ErDouManager.Instance.multi = roominfo.basemulti;
                        this.multiCom.ChangeMultiNum(roominfo.basemulti);
                    }
                    else
                    {
                        this.tiaofuObj.gameObject.SetActive(false);
                    }
                    this.chatBtn.gameObject.SetActive(false);
                    break;
                // Both states send Roundover, so a round start fires the same event as a round
                // end. States not listed in this switch leave every widget as it was.
                case GameState.RoundStart:
                case GameState.RoundOver:
                    this.tiaofuObj.gameObject.SetActive(false);
                    this.chatBtn.gameObject.SetActive(true);
                    EventCenter.Instance.SendEvent(GameCommonEvent.Roundover);
                    break;
                case GameState.CheckPlayers:
                    this.tiaofuObj.gameObject.SetActive(false);
                    this.chatBtn.gameObject.SetActive(false);
                    break;
            }
        }

        public void ShowScoreboardBtn(bool show)
        {
            scoreboardBtn.gameObject.SetActive(show);
        }
    }
}
