/*
 * Runs the start, settlement, tablecloth and shuffle buttons, the waiting prompt and the room
 * label of a card-table screen. Awake finds each child by a fixed path, wires the click handlers
 * and fills the room label. After that, callers drive what is visible by passing numeric states to
 * UpdateState. The btnLockStatus field links the handlers: the tablecloth animation sets it, which
 * blocks start, tablecloth and shuffle clicks until the animation's final callback clears it.
 * OnEnable and OnDisable add and remove two event handlers.
 */
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYTipComment_XL : MonoBehaviour
    {
        /// <summary>
        /// Stays -1 until UpdateState first runs; after that it holds the last state passed in,
        /// including states that change nothing on screen.
        /// </summary>
        public int statSelf = -1;

        // 开始游戏
        public Button startBtn;
        // 结算按钮
        Button jiesuanInfoBtn;
        //换牌桌
        Button btnChangeTablecloth;
        //洗牌
        Button btnShuffleCards;
        //报单，等强配并提示
        PromptMessage waitingMessage;
        //房间描述
        private Text roomDesc;
        //是否显示玩家身份
        private bool canShowIdentity = false;
        //配牌
        public int leftSeatCard;
        public int rightSeatCard;
        public int oppositeSeatCard;
        /// <summary>
        /// True only while the tablecloth fade sequence runs: an instant fade out, a 1 second wait,
        /// then a 1.2 second fade in, so about 2.2 seconds in all.
        /// </summary>
        public bool btnLockStatus = false;
        void Awake()
        {
            // Each path is relative to this object; if a child is missing, Find returns null and
            // the chained member access throws, which stops the rest of Awake from running.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            // Hidden at start so that the activeSelf checks in UpdateState case 11 and in
            // HideStartBtnAndShowTip will turn it on and call SupeiTipShow the first time.
            waitingMessage.gameObject.SetActive(false);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);

            // The click sound plays before the lock check, so a locked click still makes a sound.
            // The order is: lock, guide window, clear actions, win flag, then start.
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (btnLockStatus) return;
                // With the guide table open, the game starts at once, and actionList and the win
                // flag are left untouched.
                if (DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
                {
                    MonoSingleton<GDYManager_XL>.Instance.StartGame();
                    HideStartBtnAndShowTip();
                    return;
                }

                // Cleared before both the leave path and the start path below.
                MonoSingleton<GDYManager_XL>.Instance.actionList.Clear();

                // When this flag is set, the click leaves the table and marks the next round as a
                // bankrupt new round instead of restarting here.
                if (MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin == true)
                {
                    MonoSingleton<GDYManager_XL>.Instance.isBankruptNewRound = true;
                    LeaveTable();
                    return;
                }

                if (DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
                {
                    RoomMgr.Instance.SendReqChooseRoom("zhahongyan", 0, 0);
                }
                else
                {
                        MonoSingleton<GDYManager_XL>.Instance.StartGame();
                        HideStartBtnAndShowTip();
                }

            });

            // Opens the normal settlement window when UITableGDY_XL is active, and the guide
            // version otherwise.
            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
                {
                    DDZUIMgr.Instance.OpenWindow<UIJiesuanGDY_XL>();
                }
                else 
                {
                    DDZUIMgr.Instance.OpenWindow<GuideUIJiesuanGDY_XL>();
                }
            });

            //换桌布
            btnChangeTablecloth.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");

                // The change event goes out first; the matching over event is sent only from the
                // sequence's final callback.
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTH);
                btnLockStatus = true;
                Sequence sequence = DOTween.Sequence();
                // Needs a CanvasGroup on the start button. The fade runs on the start button, not
                // on the tablecloth button.
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0));
                sequence.AppendInterval(1);
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                sequence.AppendCallback(() => {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTHOVER);
                });
            });
            //洗牌
            btnShuffleCards.onClick.AddListener(() =>
            {
                // The lock check comes before any sound here, so unlike the other handlers a
                // locked click is silent.
                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                DDZUIMgr.Instance.OpenWindow<UIShuffleCardsEffectView>();
            });
            ShowRoomDesc();
        }
        /// <summary>
        /// Opens two views, resets the table-to-table flag, clears the stored result, sends the
        /// room-leave message, sets selectModeInit to 13, and then broadcasts the leave event.
        /// </summary>
        private void LeaveTable()
        {
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorPopView>();
            DDZUIMgr.Instance.OpenWindow<UISniperAnchorBarrageView>();
            SniperAnchorMgr.Instance.isTableToTable = false;
            MonoSingleton<GDYManager_XL>.Instance.ClearSniperResult();
            TableMsgSender.Instance.SendMsg_RoomLeave();
            HallInfo.Instance.roomList.selectModeInit = 13;
            EventCenter.Instance.SendEvent(UIEventType.GDY_XL_TABLE_LEAVE);
        }
        /// <summary>
        /// States 15–19, and any value not listed, only update statSelf. In state 10, if
        /// isQuickStart is false and isGuide is true, the start button is hidden but tablecloth and
        /// shuffle are shown, because those two depend only on quick start.
        /// </summary>
        public void UpdateState(int stat)
        {
            statSelf = stat;
            GameCommon.ColorDebug("tablelog say LobbyMgr.Instance.isQuickStart:" + LobbyMgr.Instance.isQuickStart + "   stat:" + stat, null);
            switch (stat)
            {
                case 10://游戏结束，等待玩家点击开始
                    startBtn.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart && GuideManager.Instance.isGuide == false && ReplayManager.Instance.isReplay == false);
                    btnChangeTablecloth.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart);
                    btnShuffleCards.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);

                    canShowIdentity = true;
                    break;
                case 11://已准备等待游戏开始
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);

                    // The check means a repeated state 11 does not call SupeiTipShow again while
                    // the prompt is already showing.
                    if (waitingMessage.gameObject.activeSelf == false)
                    {
                        waitingMessage.gameObject.SetActive(true);
                        waitingMessage.SupeiTipShow(true);
                    }
                    canShowIdentity = true;
                    break;
                case 12:
                case 13:
                case 14:
                case 20:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    // Of 12, 13, 14 and 20, only 12 sets the flag to true.
                    canShowIdentity = stat == 12;
                    break;
                case 199://游戏结束显示结算信息
                    startBtn.gameObject.SetActive(true);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);

                    canShowIdentity = true;
                    break;
                // Only turns on start and settlement; tablecloth, shuffle and the prompt keep
                // whatever state they had before.
                case 200://游戏结束本局结算
                    startBtn.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    break;
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                    break;
            }
        }
        /// <summary>
        /// Reads curRoomInfo at call time, so the label shows the room that is current when Awake
        /// runs, unless this method is called again. The base score goes through the shared number
        /// formatter.
        /// </summary>
        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            RoomInfo room = RoomMgr.Instance.curRoomInfo;
            roomDesc.text = string.Format("{0}  底分{1}", room.name, GameCommon.ConvertLongNum2DisplayStrStore(room.roomMutil));
        }

        /// <summary>
        /// Registering here and unregistering in OnDisable means both handlers run only while this
        /// object is enabled.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
        }

        private void UpdateRuchangka()
        {
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }

        //更新提示牌和开始按钮
        public void UpdateSupeiAndBtn()
        {
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                btnChangeTablecloth.gameObject.SetActive(true);
                btnShuffleCards.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }

        //开始就立刻隐藏开始按钮，并显示报单标识
        void HideStartBtnAndShowTip()
        {
            startBtn.gameObject.SetActive(false);
            jiesuanInfoBtn.gameObject.SetActive(false);
            if (waitingMessage.gameObject.activeSelf == false)
            {
                waitingMessage.gameObject.SetActive(true);
                waitingMessage.SupeiTipShow(true);
            }
        }

        /// <summary>
        /// Touches only the start button and the prompt; the other buttons keep their current
        /// visibility.
        /// </summary>
        public void ShowStartBtnAndHideTip()
        {
            startBtn.gameObject.SetActive(true);
            waitingMessage.gameObject.SetActive(false);
        }
    }
}
