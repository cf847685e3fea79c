/*
 * Drives the button bar shown over a card table before a match. Awake finds the child buttons and
 * prompt by fixed paths and wires their click handlers, and UpdateState then shows or hides them
 * for an integer state code. A shared btnLockStatus flag makes the start, tablecloth and shuffle
 * clicks do nothing while the tablecloth-change animation runs. While enabled, the component
 * listens for two events: one re-adds the ticket tip to the start button, and the other restores
 * the buttons if the waiting prompt is still up. Awake must run before UpdateState, because
 * UpdateState uses the fields that Awake fills.
 */
using System;
using System.Numerics;
using DDZ;
using DDZ.UI;
using DG.Tweening;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace DDZ
{
    public class LWDTipComment : MonoBehaviour {
        public Button startBtn;
        private Button jiesuanInfoBtn;
        private Button btnChangeTablecloth;
        private Button btnShuffleCards;
        private PromptMessage waitingMessage;
        private GameObject anonyMityObj;

        public int leftSeatCard;
        public int rightSeatCard;
        public int leftSeatLongCard;
        public int rightSeatLongCard;
        public int mySeatLongCard;

        /// <summary>
        /// Set true when a tablecloth change starts and false by the last callback of its fade
        /// sequence; while true, the start, tablecloth and shuffle handlers return early.
        /// </summary>
        public bool btnLockStatus = false;

        private void Awake() {
            // Transform.Find returns null for a missing child path, so a renamed or moved child
            // makes the .gameObject access throw here.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            // Hidden at start; UpdateSupeiAndBtn treats an active prompt as the sign that a
            // matching search is still pending.
            waitingMessage.gameObject.SetActive(false);

            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform, 0);

            startBtn.onClick.AddListener(() =>
            {
                // The click sound plays before the lock check, so it is heard even when the click
                // is ignored.
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if(btnLockStatus) {
                    return;
                }
                MonoSingleton<LWDManager>.Instance.StartGame();
                // Clears any stored match result and hides the anonymity tip once a game is
                // requested.
                Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                if (anonyMityObj != null) {
                    anonyMityObj.SetActiveEx(false);
                }
            });

            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanJD>();
            });

            btnChangeTablecloth.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if(btnLockStatus) {
                    return;
                }

                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTH);
                // The lock is set before the sequence is built, so extra clicks during the
                // animation are dropped.
                btnLockStatus = true;

                // Fades the start button to 0 at once, waits 1 s, then fades it back in over 1.2
                // s, so the lock lasts about 2.2 s. The start button needs a CanvasGroup, or
                // GetComponent returns null and DOFade throws.
                var seq = DOTween.Sequence();
                seq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0));
                seq.AppendInterval(1f);
                seq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                seq.AppendCallback(delegate
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHANGETABLECLOTHOVER);
                });
                
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", "card4", "changeTable");
            });

            btnShuffleCards.onClick.AddListener(() =>
            {
                // Unlike the other locked handlers, this one checks the lock before playing any
                // sound, so a locked click is silent.
                if(btnLockStatus) {
                    return;
                }
                
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>();
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", "card4", "washCard");
            });
        }

        /// <summary>
        /// 显示提示框和按钮
        /// </summary>
        /// <param name="stat"></param>
        public void UpdateState(int stat) {
            // Each case sets the visibility of every button and the prompt, except 10 and the
            // default case.
            switch (stat) {
                case 10:
                    // The start button shows only when quick start, guide and replay are all off;
                    // the tablecloth and shuffle buttons depend on quick start alone.
                    startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<ReplayManager>.Instance.isReplay);
                    btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart);
                    btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    if (!MonoSingleton<LobbyMgr>.Instance.isQuickStart) {
                        if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Notice)) {
                            // The anonymity tip prefab is loaded asynchronously on first need and
                            // cached in anonyMityObj; later calls only reactivate it. If the load
                            // yields null, nothing is shown.
                            if (anonyMityObj == null) {
                                StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/AnonyMity/AnonyMityTip.prefab", typeof(GameObject),
                                    (pref) => {
                                        if (pref == null) {
                                            return;
                                        }
                                        // anonyMityObj first holds the loaded asset, then is
                                        // replaced by an instance parented here at local (0, 60,
                                        // 0).
                                        anonyMityObj = pref as GameObject;
                                        anonyMityObj = GameObject.Instantiate(anonyMityObj, transform);
                                        anonyMityObj.transform.localPosition = new UnityEngine.Vector3(0,60,0);
                                        anonyMityObj.SetActiveEx(true);
                                    }));    
                            } else {
                                anonyMityObj.SetActiveEx(true);
                            }
                        }
                    }
                    break;
                case 99:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    // The active waiting prompt is the condition that UpdateSupeiAndBtn later
                    // checks.
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);
                    break;
                case 15:
                case 18:
                case 20:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                // Shows start, shuffle and the settlement info button, but keeps the tablecloth
                // button hidden.
                case 199:
                    startBtn.gameObject.SetActive(true);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                // Unknown codes leave every element as it was.
                default:
                    break;
            }
        }

        private void OnEnable() {
            // Paired with the Unregister calls in OnDisable, so neither handler runs while the
            // component is disabled.
            EventCenter.Instance.Register(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
        }

        private void OnDisable() {
            EventCenter.Instance.Unregister(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_UPDATE_RU_CHANG_KA_TIP, UpdateRuchangka);
        }

        private void UpdateRuchangka() {
            // Repeats the Awake call whenever the ticket-tip update event fires.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform, 0);
        }

        /// <summary>
        /// 收到服务器返回的搜配匹配结果后，隐藏搜配提示并重新显示按钮
        /// </summary>
        public void UpdateSupeiAndBtn() {
            // Does nothing unless the waiting prompt is visible, as after state 99. Here the
            // tablecloth and shuffle buttons are shown without the quick-start check that state 10
            // applies.
            if (waitingMessage.gameObject.activeSelf) {
                startBtn.gameObject.SetActive(true);
                btnChangeTablecloth.gameObject.SetActive(true);
                btnShuffleCards.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }
    }
}
