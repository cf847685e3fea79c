/*
 * Drives the bottom strip of a match table. Init finds children by path, attaches ScoreboardPanel,
 * UITableMultiCom, UITableMultiEff and UISelfBuiltComAnchorInTable components, and wires the chat
 * and scoreboard buttons. It then hides the ticket group and the scoreboard button. UpdateState
 * switches visibility by table state; while waiting or idle it reads the current room from RoomMgr
 * to fill the ticket and max-win texts and to push the base multiplier into FansMatchJDManager and
 * multiCom. Init must run before UpdateState or ShowScoreboardBtn, because those dereference the
 * private texts and buttons that only Init fills.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class FansMatchJDBottomComment : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before Init, which looks up the Ticket and MaxWin texts under it.
        /// </summary>
        public GameObject tiaofuObj;
        private Text menpiaoTxt;
        private Text MaxWinTxt;
        private Button chatBtn;

        private Button scoreboardBtn;
        private ScoreboardPanel scoreboardPanel;
        public UITableMultiCom multiCom;
        public UITableMultiEff multiEff;
        private RoomInfo roominfo;
        public UISelfBuiltComAnchorInTable competitionInfo;

        public void Init()
        {
            menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
            MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();

            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (btn) =>
              {
                  MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
              }, true);

            // AddComponent adds a new ScoreboardPanel on every Init call, and the panel is hidden
            // straight away.
            scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
            scoreboardPanel.ShowScoreboardPanel(false);
            scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(scoreboardBtn, (btn) =>
            {
                // The click flips the panel against its current active state, so repeated clicks
                // alternate between show and hide.
                scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
            }, true);
            ShowScoreboardBtn(false);

            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
            multiEff = transform.Find("bombMultipleNode").gameObject.AddComponent<UITableMultiEff>();

            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UISelfBuiltComAnchorInTable>();

            // Runs after all lookups because it dereferences tiaofuObj and the scoreboardBtn found
            // above.
            HideUIForMatch();
        }

        //比赛隐藏掉门票和最大的人，因为是能量积分赛，界面简化
        void HideUIForMatch()
        {
            tiaofuObj.gameObject.SetActiveEx(false);
            scoreboardBtn.gameObject.SetActiveEx(false);
        }

        void Update()
        {

        }

        /// <summary>
        /// stat is compared against the FansMatchJDManager table-state constants; a value matching
        /// none of them leaves every object unchanged.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case FansMatchJDManager.TABLE_STATE_WAITING_START:
                case FansMatchJDManager.TABLE_STATE_IDLE:
                    {
                        // The room is read again on each waiting or idle update. If it is null,
                        // only the ticket group is hidden, and the stored multiplier and multiCom
                        // keep their old values.
                        roominfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
                        if (roominfo != null)
                        {
                            // In score matches the ticket group stays hidden. Otherwise the room
                            // fee is shown with the store formatter and the win limit with the
                            // general formatter.
                            if(MonoSingleton<FansMatchJDManager>.Instance.isMatch_Score)
                            {
                                tiaofuObj.gameObject.SetActive(false);
                            }
                            else
                            {
                                tiaofuObj.gameObject.SetActive(true);
                                menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
                                MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
                            }
                            // The base multiplier is stored on the manager even when multiCom is
                            // missing; the Unity object check then skips the display update.
                            MonoSingleton<FansMatchJDManager>.Instance.multi = roominfo.basemulti;
                            if (multiCom)
                            {
                                multiCom.ChangeMultiNum(roominfo.basemulti);
                              
                            }
                        }
                        else
                        {
                            tiaofuObj.gameObject.SetActive(false);
                        }

                        // Chat stays unavailable until betting or play begins.
                        chatBtn.gameObject.SetActive(false);
                        break;
                    }
                case FansMatchJDManager.TABLE_STATE_USER_JIABEI: // 下注状态
                case FansMatchJDManager.TABLE_STATE_PLAYING: // 开始打牌
                    {
                        tiaofuObj.gameObject.SetActive(false);
                        //聊天功能入口
                        chatBtn.gameObject.SetActive(true);
                        // Raises UpdateChatBtnRedState each time this branch runs.
                        EventCenter.Instance.SendEvent(GameEvent.UpdateChatBtnRedState);
                        // When the expression switch applies, the button stays active but is made
                        // invisible and unclickable through a CanvasGroup instead of being
                        // deactivated.
                        if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Expression))
                        {
                            //表情开关屏蔽表情入口
                            CanvasGroup canvasGroup = chatBtn.gameObject.TryAddComponent<CanvasGroup>();
                            canvasGroup.alpha = 0;
                            canvasGroup.interactable = false;
                            canvasGroup.blocksRaycasts = false;
                        }
                    }
                    break;
                case FansMatchJDManager.TABLE_STATE_FINAL: // 结算阶段::如果这里显示，和皮肤中的显示有关系
                    tiaofuObj.gameObject.SetActive(false);
                    //聊天功能入口
                    chatBtn.gameObject.SetActive(false);
                    break;
            }
        }

        public void ShowScoreboardBtn(bool show)
        {
            scoreboardBtn.gameObject.SetActiveEx(show);
        }

        /// <summary>
        /// _mult goes to the effect unchanged, while baseMulti is applied to multiCom only after
        /// the delay.
        /// </summary>
        public void SetBrightMultipleAni(string _mult, long baseMulti)
        {
            if (multiEff)
            {
                //倍数台子炸弹显示
                multiEff.SetBrightMultipleAni(_mult, transform.Find("TableMulti/Bg/MultiNum").position);
            }

            // The number changes 0.65 seconds after the effect starts. The callback checks
            // multiCom again because the component may have been destroyed by then.
            GameCommon.DelayExecute(0.65f, (o) =>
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
