/*
 * Drives the bottom strip of the game table: the ticket and max-win labels, the chat button, the
 * scoreboard toggle, and the table multiplier number with its effect. Init must run first, because
 * it looks up the child nodes and attaches the UITableMultiCom, UITableMultiEff and
 * UISelfBuiltComAnchorInTable components that the other methods use. UpdateState then shows or
 * hides these parts as the game moves between the waiting, dealing and return states.
 * SetBrightMultipleAni plays the multiplier effect and afterwards updates the number.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using UnityEngine.Events;

namespace DDZ
{
    /*****************斗地主牌桌底部信息*******

    *****************斗地主牌桌底部信息*******/
    public class LWDBottomComment : MonoBehaviour
    {
        /// <summary>
        /// Parent of the ticket and max-win labels; it is shown only while waiting or changing
        /// rooms with a known room.
        /// </summary>
        public GameObject tiaofuObj;
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;//倍率动效
        private Button chatBtn;
        private Text menpiaoTxt;
        private Text MaxWinTxt;
        private Button scoreboardBtn;//记分牌按钮
        private ScoreboardPanel scoreboardPanel;//记分牌表
        private RoomInfo roominfo;
        public UISelfBuiltComAnchorInTable competitionInfo;//自建赛奖励bar

        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, delegate (Button btn)
            {
                DDZUIMgr.Instance.OpenWindow<ChatPanelView>();
            }, true);

            // The panel component is attached at runtime and starts hidden. The scoreboard button
            // then toggles it according to its current active state.
            scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, delegate (Button btn)
            {
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            }, true);

            // The scoreboard button stays hidden until ShowScoreboardBtn(true) is called.
            ShowScoreboardBtn(false);
            // These components are attached to their child nodes here rather than looked up, so
            // they exist only after Init.
            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();
            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UISelfBuiltComAnchorInTable>();
        }
        private void Update()
        {

        }

        /// <summary>
        /// stat is a GAMESTATE value cast to int; any state not listed leaves the strip unchanged.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case (int)GAMESTATE.TH_WAITOTHERS:
                case (int)GAMESTATE.TH_CHAGEROOM:
                    // Room data is read from RoomMgr at this moment. The base multiplier is also
                    // written into LWDManager, so its multi matches the label.
                    roominfo = RoomMgr.Instance.curRoomInfo;
                    if (roominfo != null)
                    {
                        tiaofuObj.gameObject.SetActive(true);
                        menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                        MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                        LWDManager.Instance.multi = roominfo.basemulti;
                        if (multiCom)
                        {
                            multiCom.ChangeMultiNum(roominfo.basemulti);
                        }
                    }
                    else 
                    {
                        tiaofuObj.gameObject.SetActive(false);
                    }
                    // Chat is hidden while waiting for players or changing rooms.
                    chatBtn.gameObject.SetActive(false);
                    break;
                case (int)GAMESTATE.TH_BEGIN:
                case (int)GAMESTATE.TH_DISPATCH:
                    tiaofuObj.gameObject.SetActive(false);
                    // Chat stays hidden only when isGoGoGoRoom holds for the current room and
                    // LWDManager's isAntiCheating is set; otherwise it is shown once play begins.
                    if (RoomMgr.Instance.isGoGoGoRoom(RoomMgr.Instance.curRoomId) && LWDManager.Instance.isAntiCheating)
                    {
                        chatBtn.gameObject.SetActiveEx(false);
                    }
                    else 
                    {
                        chatBtn.gameObject.SetActiveEx(true);
                    }
                    EventCenter.Instance.SendEvent(REvent.TDTransformPosPlayerStart);
                    // With expression anonymity on, the button stays active, but a CanvasGroup
                    // makes it invisible and keeps it from taking clicks or raycasts.
                    if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.Expression))
                    {
                        CanvasGroup chatCanvasGroup = chatBtn.gameObject.TryAddComponent<CanvasGroup>();
                        chatCanvasGroup.alpha = 0;
                        chatCanvasGroup.interactable = false;
                        chatCanvasGroup.blocksRaycasts = false;
                    }
                    break;
                // On return, both the room labels and chat are hidden.
                case (int)GAMESTATE.REBACK:
                    tiaofuObj.gameObject.SetActive(false);
                    chatBtn.gameObject.SetActive(false);
                    break;
            }
        }

        public void ShowScoreboardBtn(bool show)
        {
            scoreboardBtn.gameObject.SetActive(show);
        }

        //设置获得倍率
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                // The effect is aimed at the world position of the multiplier number node.
                multiEff.SetBrightMultipleAni(_mult, transform.Find("TableMulti/Bg/MultiNum").position);
            }

            // After 0.65 seconds the number is set and animated. If multiCom has been destroyed by
            // then, Unity's object check is false and nothing happens.
            GameCommon.DelayExecute(0.65f, (obj) => {
                if (multiCom)
                {
                    multiCom.ChangeMultiNum(baseMulti);
                    multiCom.ChangeMultiNumAni();
                }
            });
        }
    }
}
