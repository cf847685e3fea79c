/*
 * Drives the button and prompt layer on the WuWangZha table. Awake finds child controls by path,
 * wires their click handlers and shows the room description. After that, UpdateState switches
 * which controls are visible for each table state it receives. A shared btnLockStatus flag, set
 * while the change-table fade runs, turns start, change-table and shuffle clicks into no-ops until
 * the fade's callback clears it. While the object is enabled it also listens for matching-setting
 * and entry-ticket events, and a matching-setting event restores the pre-start buttons if the
 * waiting prompt is still up.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    public class WuWangZhaTipComment : MonoBehaviour
    {
        public Button startBtn;
        Button jiesuanInfoBtn;
        Button btnChangeTablecloth, btnShuffleCards;
        DDZ.UI.PromptMessage waitingMessage;
        private Text roomDesc;

        /// <summary>
        /// Holds the instantiated notice tip. It is created lazily on the first qualifying state-10
        /// update and reused afterwards.
        /// </summary>
        private GameObject anonyMityObj = null;

        public int leftSeatCard;
        public int rightSeatCard;

        /// <summary>
        /// Public, so code outside this class can read or set the same lock.
        /// </summary>
        public bool btnLockStatus = false;

        #region UnityAPI

        void Awake()
        {
            // Every child is looked up by a fixed path, and a missing child throws here. Renaming
            // objects in the prefab needs matching path changes.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<DDZ.UI.PromptMessage>();
            waitingMessage.gameObject.SetActive(false);

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            // Attaches the entry-ticket tip to the start button. UpdateRuchangka repeats this
            // whenever the ticket event fires.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The click sound plays before the lock check, so a locked press still gives audio
                // feedback but does nothing else.
                if (btnLockStatus)
                    return;

                MonoSingleton<WuWangZhaManager>.Instance.StartGame();
                Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                if (anonyMityObj != null)
                    GameObjectEx.SetActiveEx(anonyMityObj, false);
            });
            jiesuanInfoBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                // Opens the regular result window when the normal table window is active, and the
                // guide version otherwise.
                if (UI.DDZUIMgr.Instance.GetWindowActive<UI.UITableWuWangZha>())
                    UI.DDZUIMgr.Instance.OpenWindow<UI.UIJiesuanWuWangZha>();
                else
                    UI.DDZUIMgr.Instance.OpenWindow<UI.GuideUIJiesuanWuWangZha>();
            });

            btnChangeTablecloth.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (btnLockStatus)
                    return;
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                EventCenter.Instance.SendEvent(EventType.OnMatch_ChangeTable);
                // The lock is set before the fade sequence starts, so repeated clicks during the
                // animation are ignored.
                btnLockStatus = true;
                var tempSequence = DOTween.Sequence();
                // The start button is hidden at once, stays hidden for 1 s, then fades in over 1.2
                // s. The lock therefore lasts about 2.2 s before the callback clears it and sends
                // the finish event. This needs a CanvasGroup on startBtn.
                tempSequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0f));
                tempSequence.AppendInterval(1f);
                tempSequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                tempSequence.AppendCallback(() =>
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(EventType.OnMatch_ChangeTable_Finish);
                });
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", "card4", "changeTable");
            });
            btnShuffleCards.onClick.AddListener(() =>
            {
                // Here the lock is checked before any sound plays, so locked shuffle clicks are
                // silent, unlike the start and change-table buttons.
                if (btnLockStatus)
                    return;
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                UI.DDZUIMgr.Instance.OpenWindow<UI.UIShuffleCardsEffectView>();
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", "card4", "washCard");
            });

            ShowRoomDesc();
        }

        /// <summary>
        /// Compares stat with 10 and the manager's table-state constants. Any other value leaves
        /// the controls unchanged.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case 10:
                    // Start is hidden in quick start, guide or replay mode, while change-table and
                    // shuffle are hidden only in quick start.
                    startBtn.gameObject.SetActive(!DDZ.UI.LobbyMgr.Instance.isQuickStart && !GuideManager.Instance.isGuide && !ReplayManager.Instance.isReplay);
                    btnChangeTablecloth.gameObject.SetActive(!DDZ.UI.LobbyMgr.Instance.isQuickStart);
                    btnShuffleCards.gameObject.SetActive(!DDZ.UI.LobbyMgr.Instance.isQuickStart);

                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);

                    if (!DDZ.UI.LobbyMgr.Instance.isQuickStart && AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.Notice))
                    {
                        if (anonyMityObj == null)
                        {
                            // Loads asynchronously. The callback ignores a null result, briefly
                            // stores the prefab, then replaces it with a clone parented to this
                            // transform and placed 60 units above its local origin.
                            StartCoroutine(ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/View/AnonyMity/AnonyMityTip.prefab", typeof(GameObject), pref =>
                            {
                                if (pref == null) return;
                                anonyMityObj = pref as GameObject;
                                anonyMityObj = Instantiate(anonyMityObj, this.transform);
                                anonyMityObj.transform.localPosition = new Vector3(0, 60, 0);

                                GameObjectEx.SetActiveEx(anonyMityObj, true);
                            }, false, false));
                        }
                        else
                        {
                            // The tip already exists, so it is just shown again without reloading.
                            GameObjectEx.SetActiveEx(anonyMityObj, true);
                        }
                    }
                    break;
                case WuWangZhaManager.TABLE_STATE_WAITING_START:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);

                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    // Waiting for a match: every button is hidden and only the prompt shows.
                    waitingMessage.SupeiTipShow(true);
                    break;
                case WuWangZhaManager.TABLE_STATE_USER_DIZHU:
                case WuWangZhaManager.TABLE_STATE_USER_JIABEI:
                case WuWangZhaManager.TABLE_STATE_PLAYING:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);

                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case WuWangZhaManager.TABLE_STATE_FINAL:
                    // After a round, start, shuffle and the result-info button show, but
                    // change-table stays hidden.
                    startBtn.gameObject.SetActive(true);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(true);

                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    break;
            }
        }

        public void ShowRoomDesc()
        {
            UI.RoomInfo roomInfo = UI.RoomMgr.Instance.curRoomInfo;
            if (roomInfo != null && roomDesc != null)
            {
                roomDesc.gameObject.SetActiveEx(true);
                // Shows the room name, two spaces, a fixed label, then roomMutil formatted by
                // ConvertLongNum2DisplayStrStore. With no current room nothing changes and earlier
                // text stays.
                roomDesc.text = string.Format("{0}  底分{1}", roomInfo.name, GameCommon.ConvertLongNum2DisplayStrStore(roomInfo.roomMutil));
            }
        }
        #endregion

        #region OnEnable OnDisable

        void OnEnable()
        {
            // Registered here and unregistered in OnDisable, so re-enabling the object never adds
            // duplicate handlers.
            EventCenter.Instance.Register(EventType.OnSupeiSettingRefresh, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(EventType2.OnRuChangKaChanged, UpdateRuchangka);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventType.OnSupeiSettingRefresh, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(EventType2.OnRuChangKaChanged, UpdateRuchangka);
        }

        void UpdateRuchangka()
        {
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform);
        }

        public void UpdateSupeiAndBtn()
        {
            // An active waiting prompt marks the waiting-start state. In that state all three
            // buttons come back, and unlike state 10 this does not consult quick start, guide or
            // replay mode.
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                btnChangeTablecloth.gameObject.SetActive(true);
                btnShuffleCards.gameObject.SetActive(true);

                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }

        #endregion

    }
}
