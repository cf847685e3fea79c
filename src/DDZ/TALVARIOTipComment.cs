/*
 * Runs the button and prompt panel shown around a table round. Awake finds the child controls by
 * fixed paths and wires their click handlers. UpdateState takes an integer state and sets which
 * controls are visible. A shared btnLockStatus flag blocks the start, tablecloth and shuffle
 * clicks while the tablecloth fade sequence plays. canShowIdentity is set only by UpdateState and
 * gates ShowIdentityMsg, so a state must arrive before the identity panel can appear.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class TALVARIOTipComment : MonoBehaviour
    {
        public Button startBtn;
        Button jiesuanInfoBtn;
        Button btnChangeTablecloth;
        Button btnShuffleCards;
        UI.PromptMessage waitingMessage;

        Transform brightMsg;
        Transform playerIdentity;
        Transform playerIdentityImage;
        /// <summary>
        /// Stays false until UpdateState runs, so an earlier ShowIdentityMsg keeps the identity
        /// panel hidden.
        /// </summary>
        bool canShowIdentity = false;

        /// <summary>
        /// Holds the last value passed to UpdateState, including values the switch ignores; -1
        /// means no state has arrived yet.
        /// </summary>
        public int statSelf = -1;
        public int leftSeatCard = 0;
        public int rightSeatCard = 0;
        public int oppositeSeatCard = 0;
        /// <summary>
        /// Set when the tablecloth change starts and cleared by that sequence's final callback;
        /// while true, start, tablecloth and shuffle clicks do nothing.
        /// </summary>
        public bool btnLockStatus = false;

        private void Awake()
        {
            // Children are looked up by path, so renaming one in the prefab makes Find return null
            // and these chained calls throw.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<UI.PromptMessage>();
            // Hidden at start; its activeSelf later serves as the "waiting" flag read by
            // UpdateSupeiAndBtn, HideStartBtnAndShowTip and state 11.
            waitingMessage.gameObject.SetActive(false);
            brightMsg = transform.Find("BrightIDMessage").transform;
            playerIdentity = brightMsg.Find("brightTip/playerIdentity").transform;
            playerIdentityImage = brightMsg.Find("brightTip/playerIdentityImage").transform;

            // The ticket tip is added again whenever UI_UPDATE_RU_CHANG_KA_TIP fires, through
            // UpdateRuchangka.
            RuChangKaMgr.Instance.TryAddTicketTip(startBtn.transform, 0);
            startBtn.onClick.AddListener(() =>
            {
                // The click sound plays before the lock check, so a locked click still gives
                // audio.
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (btnLockStatus)
                {
                    return;
                }
                // When the guide table window is open, start sends a room request instead of
                // starting a round, and the buttons are left as they are.
                if (UI.DDZUIMgr.Instance.GetWindowActive<UI.GuideUITableTALVARIO>())
                {
                    UI.RoomMgr.Instance.SendReqChooseRoom("qiwangwuersan", 0, 0);
                }
                else
                {
                    TALVARIOManager.Instance.StartGame();
                    HideStartBtnAndShowTip();
                }
            });

            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Opens the result window that matches the active table window; if neither is
                // open, the click only plays a sound.
                if (UI.DDZUIMgr.Instance.GetWindowActive<UI.UITableTALVARIO>())
                {
                    UI.DDZUIMgr.Instance.OpenWindow<UI.UIJiesuanTALVARIO>();
                }
                else if (UI.DDZUIMgr.Instance.GetWindowActive<UI.GuideUITableTALVARIO>())
                {
                    UI.DDZUIMgr.Instance.OpenWindow<UI.GuideUIJiesuanTALVARIO>();
                }
            });

            btnChangeTablecloth.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (btnLockStatus)
                {
                    return;
                }

                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTH);
                // The lock is held for the whole sequence: 0 s fade out, 1 s pause, then a 1.2 s
                // fade in, about 2.2 s in total.
                btnLockStatus = true;
                Sequence changeTabelclothSequence = DOTween.Sequence();
                // A zero-length fade hides the start button at once; the start button needs a
                // CanvasGroup or this throws.
                changeTabelclothSequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0));
                changeTabelclothSequence.AppendInterval(1);
                changeTabelclothSequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                changeTabelclothSequence.AppendCallback(() =>
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTHOVER);
                });
            });

            btnShuffleCards.onClick.AddListener(() =>
            {
                // Unlike the other buttons, a locked shuffle click plays no sound at all.
                if (btnLockStatus)
                {
                    return;
                }

                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                UI.DDZUIMgr.Instance.OpenWindow<UI.UIShuffleCardsEffectView>();
            });
        }

        public void UpdateState(int stat)
        {
            statSelf = stat;
            GameCommon.ColorDebug("tester say LobbyMgr.Instance.isQuickStart:" + UI.LobbyMgr.Instance.isQuickStart + "   stat:" + stat);
            switch (stat)
            {
                case 10:
                    // State 10 shows start only outside quick start, guide and replay; tablecloth
                    // and shuffle depend on quick start alone.
                    startBtn.gameObject.SetActive(!UI.LobbyMgr.Instance.isQuickStart && !GuideManager.Instance.isGuide && !ReplayManager.Instance.isReplay);
                    btnChangeTablecloth.gameObject.SetActive(!UI.LobbyMgr.Instance.isQuickStart);
                    btnShuffleCards.gameObject.SetActive(!UI.LobbyMgr.Instance.isQuickStart);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    canShowIdentity = true;
                    break;

                case 11:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    // This guard keeps SupeiTipShow from being called again when the waiting
                    // message is already showing.
                    if (!waitingMessage.gameObject.activeSelf)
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
                    // Of these four states only 12 still allows the identity panel; for example,
                    // 13 or 20 set it to false.
                    canShowIdentity = stat == 12;
                    break;

                case 199:
                    // State 199 shows start, shuffle and the result button, but not the tablecloth
                    // button.
                    startBtn.gameObject.SetActive(true);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    canShowIdentity = true;
                    break;
            }
        }

        public void ShowIdentityMsg(bool show, int idState)
        {
            // idState must be a valid index into identityList; a bad value throws before the panel
            // is touched.
            string idTips = TALVARIOManager.Instance.identityList[idState];

            // The text and tag below are still updated when the panel stays hidden, so it shows
            // current data once it is enabled.
            brightMsg.gameObject.SetActive(show && canShowIdentity);
            playerIdentity.GetComponent<Text>().text = idTips;

            TALVARIOGlobleFunc.Instance.ShowDiZhuTag(playerIdentityImage.gameObject, idState);
        }

        private void OnEnable()
        {
            // These subscriptions are paired with OnDisable, so an inactive panel receives neither
            // event.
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
            RuChangKaMgr.Instance.TryAddTicketTip(startBtn.transform, 0);
        }

        // 更新搓牌和按钮状态
        public void UpdateSupeiAndBtn()
        {
            // This only acts while the waiting message is up and then restores the idle buttons,
            // without the quick-start checks that state 10 applies.
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                btnChangeTablecloth.gameObject.SetActive(true);
                btnShuffleCards.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }
        
        // 隐藏开始按钮，与显示搓牌
        void HideStartBtnAndShowTip()
        {
            // Tablecloth and shuffle buttons are left visible here, unlike in state 11.
            startBtn.gameObject.SetActive(false);
            jiesuanInfoBtn.gameObject.SetActive(false);

            if (!waitingMessage.gameObject.activeSelf)
            {
                waitingMessage.gameObject.SetActive(true);
                waitingMessage.SupeiTipShow(true);
            }
        }

        public void ShowStartBtnAndHideTip()
        {
            // Only start and the waiting message change; the other buttons keep whatever state
            // they had.
            startBtn.gameObject.SetActive(true);
            waitingMessage.gameObject.SetActive(false);
        }
    }
}
