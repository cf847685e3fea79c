/*
 * A MonoBehaviour that drives the buttons and prompts of a table's tip area. Awake finds its child
 * widgets by fixed paths, hooks their click handlers and fills the room label. UpdateState then
 * shows or hides those widgets for each game status it handles. The shared btnLockStatus flag is
 * set by the tablecloth handler for the length of its fade sequence, and the start, tablecloth and
 * shuffle handlers ignore clicks while it is true. OnEnable and OnDisable pair the ticket-event
 * registration, and UpdateState relies on the fields that Awake assigns.
 */
using DDZ.UI;
using DG.Tweening;
using System;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ
{
    public class DLJDTipComment : MonoBehaviour
    {
        /// <summary>
        /// Awake reassigns this from the child path, so any value set in the Inspector is replaced.
        /// </summary>
        public Button startBtn;
        private Button jiesuanInfoBtn;
        private Button btnChangeTablecloth;
        private Button btnShuffleCards;
        private PromptMessage waitingMessage;
        private Text roomDesc;
        /// <summary>
        /// Stays null until UpdateState's wait case loads a non-null prefab, so every use is
        /// null-checked.
        /// </summary>
        private GameObject anonyMityObj;

        public int leftSeatCard;
        public int rightSeatCard;

        /// <summary>
        /// True from a tablecloth click until its fade sequence finishes, about 2.2 seconds later.
        /// </summary>
        public bool btnLockStatus;

        void Awake()
        {
            // transform.Find returns null for a missing child, and the chained .gameObject would
            // then throw, so these child names must exist.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            // Hidden until UpdateState reaches the allWrong status.
            waitingMessage.gameObject.SetActive(false);

            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);

            this.roomDesc = this.transform.Find("RoomDesc").GetComponent<Text>();
            // Adds the ticket tip once at startup; UpdateRuchangka repeats this call whenever the
            // ticket event fires.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(this.startBtn.transform, 0, null);
            this.startBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The click sound plays before this check, so a locked click still gives audio
                // feedback but does nothing else.
                if (this.btnLockStatus)
                {
                    return;
                }
                // While the guide table window is active, a room request is sent instead of
                // calling StartGame, and matchResult is left alone.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableJD_DL>())
                {
                    MonoSingleton<RoomMgr>.Instance.SendReqChooseRoom("bomb_shuangdizhu", 0, 0);
                }
                else
                {
                    MonoSingleton<DLJingdianManager>.Instance.StartGame(false);
                    Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                }

                // Hides the tip that UpdateState may have shown during the wait status.
                if (this.anonyMityObj != null)
                {
                    anonyMityObj.SetActiveEx(false);
                }
            });

            this.jiesuanInfoBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // Which result window opens depends on whether the regular table window or the
                // guide one is active.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanDLJD>(null, null);
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanDLJD>(null, null);
                }
            });

            this.btnChangeTablecloth.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (this.btnLockStatus)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                EventCenter.Instance.SendEvent(EventDefine.ChangeTableClothEffect);
                // The lock is set before the sequence is built, so the start and shuffle buttons
                // are blocked for the whole animation.
                this.btnLockStatus = true;
                Sequence mSequence = DOTween.Sequence();
                // A zero-length fade hides the start button at once, then 1.0 s of waiting and a
                // 1.2 s fade-in follow; the callback therefore runs at about 2.2 s.
                mSequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0f, 0f));
                mSequence.AppendInterval(1.0f);
                mSequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1f, 1.2f));
                mSequence.AppendCallback(() =>
                {
                    // Clearing the lock and sending the end event at the end of the sequence keeps
                    // the start and shuffle buttons blocked until the fade-in is done.
                    this.btnLockStatus = false;
                    EventCenter.Instance.SendEvent(EventDefine.ChangeTableClothEnd);
                });
                string[] parameter = { "card4", "changeTable" };
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", parameter);
            });

            this.btnShuffleCards.onClick.AddListener(delegate ()
            {
                // Unlike the start handler, a locked click returns before any sound plays.
                if (this.btnLockStatus)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>(null, null);
                string[] parameter = { "card4", "washCard" };
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", parameter);
            });
            // Runs once at startup; ShowRoomDesc is public, so it can be called again when the
            // room changes.
            this.ShowRoomDesc();
        }       
        public void UpdateState(int stat)
        {
            // The int is cast to GameStatusType; a value that matches none of the cases reaches
            // default and leaves every widget as it was.
            switch ((GameStatusType)stat)
            {
                case GameStatusType.wait:
                    // In the wait status, the start button shows only when quick start, guide and
                    // replay are all off.
                    this.startBtn.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && !MonoSingleton<GuideManager>.Instance.isGuide && !MonoSingleton<ReplayManager>.Instance.isReplay);
                    this.btnChangeTablecloth.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart);
                    this.btnShuffleCards.gameObject.SetActive(!MonoSingleton<LobbyMgr>.Instance.isQuickStart);
                    this.jiesuanInfoBtn.gameObject.SetActive(false);
                    this.waitingMessage.gameObject.SetActive(false);
                    // This branch returns early, but nothing follows the switch, so it ends the
                    // same way as the break below.
                    if (!MonoSingleton<LobbyMgr>.Instance.isQuickStart && MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Notice))
                    {
                        if (anonyMityObj == null)
                        {
                            // The prefab is loaded in a coroutine on this component, so the
                            // callback runs later, and only if this object stays active long
                            // enough.
                            StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/AnonyMity/AnonyMityTip.prefab", typeof(GameObject), (UnityEngine.Object pref) =>
                            {
                                if (pref == null)
                                {
                                    return;
                                }
                                anonyMityObj = pref as GameObject;
                                // The loaded asset is only a template; the copy is made a child of
                                // this transform and placed 60 units up in local space.
                                anonyMityObj = GameObject.Instantiate(anonyMityObj, transform);
                                anonyMityObj.transform.localPosition = new UnityEngine.Vector3(0, 60, 0);
                                anonyMityObj.SetActiveEx(true);
                            }));
                        }
                        else
                        {
                            anonyMityObj.SetActiveEx(true);
                        }
                        return;
                    }
                    break;
                case GameStatusType.allWrong:
                    this.startBtn.gameObject.SetActive(false);
                    this.btnChangeTablecloth.gameObject.SetActive(false);
                    this.btnShuffleCards.gameObject.SetActive(false);
                    this.jiesuanInfoBtn.gameObject.SetActive(false);
                    this.waitingMessage.gameObject.SetActive(true);
                    // allWrong hides every button and shows only the waiting message, with
                    // SupeiTipShow set to true.
                    this.waitingMessage.SupeiTipShow(true);
                    break;
                case GameStatusType.outCard:
                case GameStatusType.roomResult:
                case GameStatusType.deal:
                    this.startBtn.gameObject.SetActive(false);
                    this.btnChangeTablecloth.gameObject.SetActive(false);
                    this.btnShuffleCards.gameObject.SetActive(false);
                    this.jiesuanInfoBtn.gameObject.SetActive(false);
                    this.waitingMessage.gameObject.SetActive(false);
                    break;
                // After a game ends, start, shuffle and the result button show, while the
                // tablecloth button stays hidden.
                case GameStatusType.gameOver:
                    this.startBtn.gameObject.SetActive(true);
                    this.btnChangeTablecloth.gameObject.SetActive(false);
                    this.btnShuffleCards.gameObject.SetActive(true);
                    this.jiesuanInfoBtn.gameObject.SetActive(true);
                    this.waitingMessage.gameObject.SetActive(false);
                    break;
                default: break;
            }
        }
        private void OnEnable()
        {
            // Paired with the Unregister call in OnDisable, so the handler gets ticket events only
            // while this component is enabled.
            EventCenter.Instance.Register(EventDefine.UpdateRuChangeTicket, UpdateRuchangka);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventDefine.UpdateRuChangeTicket, UpdateRuchangka);
        }

        private void UpdateRuchangka()
        {
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(this.startBtn.transform, 0, null);
        }

        public void ShowRoomDesc()
        {
            RoomInfo curRoom = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // With no current room or no label, nothing changes and the label keeps its previous
            // text and visibility.
            if (curRoom != null && this.roomDesc != null)
            {
                this.roomDesc.gameObject.SetActiveEx(true);
                // The room's roomMutil value is formatted by ConvertLongNum2DisplayStrStore and
                // placed after the room name, two spaces apart.
                this.roomDesc.text = string.Format("{0}  底分{1}", curRoom.name, GameCommon.ConvertLongNum2DisplayStrStore(curRoom.roomMutil));
            }
        }
    }
}
