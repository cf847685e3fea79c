/*
 * Drives the button bar and waiting prompt on a fan-match table screen. Awake looks up the child
 * buttons and wires their clicks, and UpdateState shows or hides them for each game state. The
 * btnLockStatus flag is shared by three of the click handlers: a tablecloth change sets it, and a
 * tween clears it later. OnEnable ties UpdateSupeiAndBtn to the match-list-completed event, which
 * clears the waiting prompt shown in the OVER state.
 */
using DDZ.UI;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ{
    public class FansMatchJDTipComment : MonoBehaviour {
        public Button startBtn;
        private Button jiesuanInfoBtn;
        private Button btnChangeTablecloth;
        private Button btnShuffleCards;
        private PromptMessage waitingMessage;
        private Text roomDesc;
        private GameObject anonyMityObj;
        public int leftSeatCard;
        public int rightSeatCard;
        /// <summary>
        /// Set by the tablecloth handler and cleared when its tween ends; while set, start,
        /// tablecloth and shuffle clicks do nothing. The info button ignores it.
        /// </summary>
        public bool btnLockStatus;
        
        void Awake()
        {
            // Each lookup expects these exact child paths under this transform; a renamed child
            // makes Awake throw before any listener is added.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            // Hidden here so only UpdateState's OVER branch brings the prompt up.
            waitingMessage.gameObject.SetActive(false);
            
            MonoSingleton<DDZGlobleFunc>.Instance.ShowLogoImage(transform.Find("logo").gameObject);
            roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
            startBtn.onClick.AddListener(()=>
            {
                // The click sound plays before the lock check, so locked clicks still make a
                // sound.
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (btnLockStatus)
                {
                    return;
                }
                
                MonoSingleton<FansMatchJDManager>.Instance.StartGame(false);
                
                // The anonymity tip is created only in MATCH_INIT, so it may still be null here.
                if (anonyMityObj != null)
                {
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
                if (btnLockStatus)
                {
                    return;
                }

                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                EventCenter.Instance.SendEvent(EventIDs.ChangeMatchTablecloth);
            
                // Locked before the tween starts so that a second click during the fade cannot
                // queue another change.
                btnLockStatus = true;

                var seq = DOTween.Sequence();
                // The start button must carry a CanvasGroup. The zero-length fade hides it at
                // once; after 1s it fades back in over 1.2s, so the lock lasts about 2.2s.
                seq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0f));
                seq.AppendInterval(1f);
                seq.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                // Runs only after the fade-in, so the second tablecloth event always follows the
                // first by about 2.2s.
                seq.AppendCallback(delegate()
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(EventIDs.ChangeMatchTablecloth02);
                });
                GAManager.Instance.track(GAManager.EventType.game,  "matchClick", "card4", "changeTable");
            });
            
            btnShuffleCards.onClick.AddListener(()=>{
                // The lock is checked before any sound, so unlike the other handlers a locked
                // shuffle click is silent.
                if (btnLockStatus)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>();
                GAManager.Instance.track(GAManager.EventType.game,  "matchClick", "card4", "washCard");

            });
            ShowRoomDesc();
        }

        /// <summary>
        /// Values that no case matches leave every object as it was.
        /// </summary>
        public void UpdateState(int stat)
        {
            // 直接按照GameState枚举来分
            switch (stat)
            {
                case GameState.MATCH_INIT:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    // The tip is shown only when quick start is off and the anonymity manager
                    // allows the notice type.
                    if(!MonoSingleton<LobbyMgr>.Instance.isQuickStart && MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Notice))
                    {
                        //显示提示匿名环境。要等初始化完在创建匿名环境提示，不然会大小不对
                        if(anonyMityObj == null)
                        {
                            // The prefab is loaded once; later MATCH_INIT calls reuse the instance
                            // and reactivate it.
                            StartCoroutine(ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/View/AnonyMity/AnonyMityTip.prefab", typeof(GameObject),
                                (pref) =>
                                {
                                    // A failed load leaves anonyMityObj null, so the next
                                    // MATCH_INIT tries again.
                                    if (pref == null)
                                    {
                                        return;
                                    }
                                    anonyMityObj = pref as GameObject;
                                    // The loaded asset is replaced by a child instance of this
                                    // transform, placed 60 units above its origin.
                                    anonyMityObj = Instantiate(anonyMityObj, transform);
                                    anonyMityObj.transform.localPosition = new Vector3(0,60,0);
                                    anonyMityObj.SetActiveEx(true);
                                }, false, false));
                        }
                        else
                        {
                            anonyMityObj.SetActiveEx(true);
                        }
                    }
                    break;
                case GameState.OVER: 
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(true);
                    // Shows the waiting prompt in its matching mode; it stays up until
                    // UpdateSupeiAndBtn or another state hides it.
                    waitingMessage.SupeiTipShow(true);
                    break;
                case GameState.NONE:
                case GameState.RESULT:
                case GameState.AUTOSTART:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                // Only the settlement info button stays visible after a match result.
                case GameState.MATCH_RESULT:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    break;
            }
        }

        public void ShowRoomDesc()
        {
            var roomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            // Needs both the current room and the text child; otherwise the label keeps its prefab
            // state.
            if (roomInfo != null)
            {
                if (roomDesc != null)
                {
                    roomDesc.gameObject.SetActiveEx(true);
                    roomDesc.text = roomInfo.name;
                }
            }
        }
        
        void OnEnable()
        {
            // Register and unregister are paired so the handler is attached once per enable and is
            // not called while the object is disabled.
            EventCenter.Instance.Register(EventIDs.FansMatchListCompleted, UpdateSupeiAndBtn);
        }
        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventIDs.FansMatchListCompleted, UpdateSupeiAndBtn);
        }

        public void UpdateSupeiAndBtn()
        {
            // Acts only when the OVER prompt is showing; it hides the prompt and all buttons and
            // shows none of them again.
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(false);
                btnChangeTablecloth.gameObject.SetActive(false);
                btnShuffleCards.gameObject.SetActive(false);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }

    }
}
