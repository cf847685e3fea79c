/*
 * Drives the table controls shown before and between rounds: a start button, an info button,
 * tablecloth and shuffle buttons, a waiting prompt, the room caption and an identity banner. Awake
 * finds every child by path and wires the click handlers, so those children must exist under these
 * names or Awake throws on the null lookup. UpdateState picks which controls are visible for each
 * incoming GDYMsgID state and sets canShowIdentity, which ShowIdentityMsg then uses to gate the
 * banner. While btnLockStatus is set by the tablecloth animation, the start, tablecloth and
 * shuffle clicks return early. Two EventCenter events are handled only while the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using DDZ.UI;

namespace DDZ
{
    public class GDYTipComment : MonoBehaviour
    {
        /// <summary>
        /// Holds the last value passed to UpdateState, or -1 before the first call.
        /// </summary>
        public int statSelf = -1;
        public Button startBtn;
        Button jiesuanInfoBtn;
        Button btnChangeTablecloth;
        Button btnShuffleCards;
        PromptMessage waitingMessage;
        Text roomDesc;

        // 玩家身份
        Transform brightMsg;
        Transform playerIdentity;
        Transform playerIdentityImage;

        /// <summary>
        /// Gates the identity banner in ShowIdentityMsg and stays false until UpdateState reaches a
        /// case that sets it.
        /// </summary>
        private bool canShowIdentity = false;

        public int leftSeatCard;
        public int rightSeatCard;
        public int oppositeSeatCard;
        /// <summary>
        /// Set true by the tablecloth click and cleared by the tween callback about 2.2 seconds
        /// later (0 + 1 + 1.2 seconds).
        /// </summary>
        public bool btnLockStatus;

        void Awake()
        {
            // Awake caches each control once, and every handler and state method below depends on
            // these cached references.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();

            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();

            waitingMessage.gameObject.SetActive(false);

            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();

            brightMsg = transform.Find("BrightIDMessage").transform;
            playerIdentity = brightMsg.Find("brightTip/playerIdentity").transform;
            playerIdentityImage = brightMsg.Find("brightTip/playerIdentityImage").transform;

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            // 显示入场卡
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform, 0);

            // The click sound plays before the lock check, so a locked click still makes a sound.
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if (btnLockStatus) return;

                // When the guide table window is open, a room request is sent instead of calling
                // GDYManager.StartGame. Both paths then hide the start button and show the waiting
                // prompt.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
                {
                    // 引导点击匹配流程
                    MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom("gandengyan", 0, 0);
                    HideStartBtnAndShowTip();
                    return;
                }
                MonoSingleton<GDYManager>.Instance.StartGame();
                HideStartBtnAndShowTip();
            });
            // This handler has no lock check. It opens UIJiesuanGDY when UITableGDY is active and
            // GuideUIJiesuanGDY otherwise.
            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanGDY>();
                    return;
                }
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanGDY>();
            });
            btnChangeTablecloth.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");

                EventCenter.Instance.SendEvent(DDZEventID.EVENT_CHANGE_TABLECLOTH);

                // The lock is set before the sequence is built, so clicks during the animation
                // stop at the checks above. startBtn must carry a CanvasGroup: it drops to alpha 0
                // at once, waits 1 second, then fades back to 1 over 1.2 seconds.
                btnLockStatus = true;
                Sequence seq = DOTween.Sequence();
                seq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0));
                seq.AppendInterval(1f);
                seq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                // Runs only after the fade-in ends. It releases the lock and broadcasts the reset
                // event so other listeners can restore their buttons.
                seq.AppendCallback(() =>
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(DDZEventID.EVENT_BUTTON_STATUS_RESET);
                });
            });
            // Unlike the other handlers, this one plays both sounds only after the lock check
            // passes.
            btnShuffleCards.onClick.AddListener(() =>
            {
                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>();
            });
            ShowRoomDesc();
        }

        public void UpdateState(int stat)
        {
            // The value is stored before the switch, so states that fall to the default case are
            // still recorded.
            statSelf = stat;
            GameCommon.ColorDebug("devuser say LobbyMgr.Instance.isQuickStart:" + MonoSingleton<LobbyMgr>.Instance.isQuickStart + "   stat:" + stat);
            switch (stat)
            {
                case (int)GDYMsgID.READY:
                    {
                        // The start button needs quick start, guide and replay all off, while the
                        // tablecloth and shuffle buttons depend on quick start alone.
                        startBtn.gameObject.SetActive
                            (!MonoSingleton<LobbyMgr>.Instance.isQuickStart &&
                            !MonoSingleton<GuideManager>.Instance.isGuide &&
                            !MonoSingleton<ReplayManager>.Instance.isReplay);
                        btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart);
                        btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart);
                        jiesuanInfoBtn.gameObject.SetActive(false);
                        waitingMessage.gameObject.SetActive(false);
                        canShowIdentity = true;
                    }
                    break;
                case (int)GDYMsgID.QIANGZHU_REQ:
                    {
                        startBtn.gameObject.SetActive(false);
                        btnChangeTablecloth.gameObject.SetActive(false);
                        btnShuffleCards.gameObject.SetActive(false);
                        jiesuanInfoBtn.gameObject.SetActive(false);

                        // The guard makes SupeiTipShow(true) run only when the prompt turns on
                        // from hidden, not on repeated QIANGZHU_REQ states.
                        if (!waitingMessage.gameObject.activeSelf)
                        {
                            waitingMessage.gameObject.SetActive(true);
                            waitingMessage.SupeiTipShow(true);
                        }

                        canShowIdentity = true;
                    }
                    break;
                case (int)GDYMsgID.GAME_START_REQ:
                case (int)GDYMsgID.CHUPAI_RESP:
                case (int)GDYMsgID.BUCHU_RESP:
                case (int)GDYMsgID.RESP_END_ROUND:
                    {
                        startBtn.gameObject.SetActive(false);
                        btnChangeTablecloth.gameObject.SetActive(false);
                        btnShuffleCards.gameObject.SetActive(false);
                        jiesuanInfoBtn.gameObject.SetActive(false);
                        waitingMessage.gameObject.SetActive(false);
                        // This is true for GAME_START_REQ and false for the other three states. It
                        // hides the banner on later ShowIdentityMsg calls but does not hide a
                        // banner that is already visible.
                        canShowIdentity = stat == (int)GDYMsgID.GAME_START_REQ ? true : false;
                    }
                    break;
                // After a round, the start, shuffle and info buttons reappear, but the tablecloth
                // button stays hidden.
                case (int)GDYMsgID.END_ROUND_RESP:
                    {
                        startBtn.gameObject.SetActive(true);
                        btnChangeTablecloth.gameObject.SetActive(false);
                        btnShuffleCards.gameObject.SetActive(true);
                        jiesuanInfoBtn.gameObject.SetActive(true);
                        waitingMessage.gameObject.SetActive(false);
                        canShowIdentity = true;
                    }
                    break;
                default:
                    break;
            }
        }

        public void ShowRoomDesc()
        {
            roomDesc.gameObject.SetActive(true);
            RoomInfo roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // Awake calls this method, so curRoomInfo must already be set when the object wakes.
            // The caption is the room name, two spaces, a fixed label and roomMutil as formatted
            // by GameCommon.
            roomDesc.text = string.Format("{0}  底分{1}", roomInfo.name, GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil));
        }

        public void ShowIdentityMsg(bool show, int idState)
        {
            // idState indexes identityList, so it must be within range. The text and tag image are
            // updated even when the banner stays hidden.
            string tex = MonoSingleton<GDYManager>.Instance.identityList[idState];
            // The banner shows only when the caller asks and the current state allows it. For
            // example, after CHUPAI_RESP, show=true still leaves it hidden.
            brightMsg.gameObject.SetActive(show && canShowIdentity);
            playerIdentity.GetComponent<Text>().text = tex;
            MonoSingleton<GDYGlobleFunc>.Instance.ShowDiZhuTag(playerIdentityImage.gameObject, idState);
        }
        void OnEnable()
        {
            // The handlers are registered here and removed in OnDisable, so events are handled
            // only while the object is enabled.
            EventCenter.Instance.Register(DDZEventID.EVENT_GDY_JINRU_WATING_ROOM, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(DDZEventID.EVENT_UPDATE_RUCHANGKA_TIP, UpdateRuchangka);
        }
        void OnDisable()
        {
            EventCenter.Instance.Unregister(DDZEventID.EVENT_GDY_JINRU_WATING_ROOM, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(DDZEventID.EVENT_UPDATE_RUCHANGKA_TIP, UpdateRuchangka);
        }
        void UpdateRuchangka()
        {
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform, 0);
        }

        public void UpdateSupeiAndBtn()
        {
            // Nothing happens unless the waiting prompt is visible. If it is, the start,
            // tablecloth and shuffle buttons come back, and the prompt and info button are hidden.
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                btnChangeTablecloth.gameObject.SetActive(true);
                btnShuffleCards.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Used by the start click. It leaves the tablecloth and shuffle buttons as they were, and
        /// it guards SupeiTipShow the same way QIANGZHU_REQ does.
        /// </summary>
        private void HideStartBtnAndShowTip()
        {
            startBtn.gameObject.SetActive(false);
            jiesuanInfoBtn.gameObject.SetActive(false);
            if (!waitingMessage.gameObject.activeSelf)
            {
                waitingMessage.gameObject.SetActive(true);
                waitingMessage.SupeiTipShow(true);
            }
        }

        /// <summary>
        /// Only the start button and the prompt are touched; the other buttons keep their current
        /// visibility.
        /// </summary>
        public void ShowStartBtnAndHideTip()
        {
            startBtn.gameObject.SetActive(true);
            waitingMessage.gameObject.SetActive(false);
        }
    }
}
