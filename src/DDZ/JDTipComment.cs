/*
 * Drives the tip buttons of a table panel (start, settlement info, change tablecloth, shuffle) and
 * a waiting prompt. Awake finds the children by path and wires the click handlers. UpdateState
 * then shows or hides them for each game state it handles, and UpdateSupeiAndBtn brings the
 * buttons back when a SupeiFinish event arrives while the waiting prompt is visible. The shared
 * btnLockStatus flag is set while the tablecloth animation runs and makes the start, tablecloth
 * and shuffle handlers return early. Event listeners exist only between OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    public class JDTipComment : MonoBehaviour
    {
        public Button startBtn;
        Button jiesuanInfoBtn;
        Button btnChangeTablecloth;
        Button btnShuffleCards;
        PromptMessage waitingMessage;

        /// ------- 匿名相关 -------

        GameObject anonyMityObj;

        public int leftSeatCard;
        public int rightSeatCard;
        /// <summary>
        /// True from a tablecloth click until its fade sequence finishes, about 2.2 seconds; the
        /// settlement info button ignores it.
        /// </summary>
        public bool btnLockStatus = false;
        private void Awake()
        {
            // transform.Find returns null for a path missing from the prefab, so the following
            // .gameObject access would throw here in Awake.
            startBtn = transform.Find("TipBtns/BtnStartGame").gameObject.GetComponent<Button>();
            jiesuanInfoBtn = transform.Find("TipBtns/BtnJiesuanInfo").gameObject.GetComponent<Button>();
            btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
            btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
            waitingMessage = transform.Find("PromptMessage").GetComponent<PromptMessage>();
            waitingMessage.gameObject.SetActive(false);
            // The ticket tip is attached once here and again by UpdateRuchangka whenever
            // ChangeTicketFinish fires.
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform, 0);

            startBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                // The click sound plays before the lock check, so a locked click still makes a
                // sound but does not start the game.
                if (btnLockStatus) return;
                    MonoSingleton<JingdianManager>.Instance.StartGame();
                    // 进入游戏界面 重置匹配结果
                    Singleton<SniperAnchorMgr>.Instance.matchResult = null;
                    if (anonyMityObj != null)
                    {
                        anonyMityObj.SetActiveEx(false);
                    }
            });
            jiesuanInfoBtn.onClick.AddListener(() => { 
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanJD>(); 
            });
            btnChangeTablecloth.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive"); 
                // As with the start button, the click sound is already played when the lock stops
                // the rest.
                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
                EventCenter.Instance.SendEvent(EventEnum.BcgColorReset);
                btnLockStatus = true;
                // Timeline: the start button's CanvasGroup goes to alpha 0 instantly, stays hidden
                // 1 s, fades back in over 1.2 s, then the callback unlocks and announces
                // ChangeTableclothFinish. The start button therefore needs a CanvasGroup
                // component.
                Sequence sequence = DOTween.Sequence();
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(0, 0));
                sequence.AppendInterval(1);
                sequence.Append(startBtn.GetComponent<CanvasGroup>().DOFade(1, 1.2f));
                sequence.AppendCallback(() =>
                {
                    btnLockStatus = false;
                    EventCenter.Instance.SendEvent(EventEnum.ChangeTableclothFinish);
                });
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", new string[] { "card4", "changeTable" });
            });
            btnShuffleCards.onClick.AddListener(() =>
            {
                // Here the lock check comes first, so a locked shuffle click plays no sound at
                // all.
                if (btnLockStatus) return;
                SoundMgr.Instance.PlayVoice("btn_xipai");
                SoundMgr.Instance.PlayVoice("btn_click_positive"); 
                //洗牌特效
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIShuffleCardsEffectView>();
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", new string[] { "card4", "washCard" });
            });
        }


        /// <summary>
        /// States not listed fall to default and leave every element as it was.
        /// </summary>
        public void UpdateState(int stat)
        {
            switch (stat)
            {
                case GameState.GAME_START:  
                    // The start button stays hidden in quick start, guide or replay, while
                    // tablecloth and shuffle depend only on quick start.
                    startBtn.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart && !GuideManager.Instance.isGuide && !ReplayManager.Instance.isReplay);
                    btnChangeTablecloth.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart);
                    btnShuffleCards.gameObject.SetActive(!LobbyMgr.Instance.isQuickStart);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                     
                        //根据类型和场次判断是否开启匿名  引导不开
                        if (!LobbyMgr.Instance.isQuickStart && MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Notice))
                        {
                            // The anonymity tip is loaded on the first qualifying GAME_START and
                            // reused afterwards. If the load yields null, nothing is shown and the
                            // next GAME_START tries again.
                            if (anonyMityObj == null)
                            {
                                StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync($"UI/Prefabs/View/AnonyMity/AnonyMityTip.prefab", typeof(GameObject), (Object pref) =>
                                {
                                    if (pref == null)
                                    {
                                        return;
                                    }
                                    anonyMityObj = pref as GameObject;
                                    // The loaded asset is replaced by its instance, parented to
                                    // this panel and placed 60 units above its origin.
                                    anonyMityObj = GameObject.Instantiate(anonyMityObj, transform);
    
                                    anonyMityObj.transform.localPosition = new Vector3(0, 60, 0);
                                    anonyMityObj.SetActiveEx(true);
                                }, false, false));
                            }
                            else
                            {
                                anonyMityObj.SetActiveEx(true);
                            }
                        }
                    break;
                case GameState.CHIP_SCORE:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    // An active waiting prompt is the condition UpdateSupeiAndBtn checks before
                    // restoring the buttons.
                    waitingMessage.gameObject.SetActive(true);
                    waitingMessage.SupeiTipShow(true);
                    break;
                case GameState.FAPAI_CARD:
                case GameState.MATCHING:
                case GameState.CHECK_MATCH_SUCCESS:
                    startBtn.gameObject.SetActive(false);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(false);
                    jiesuanInfoBtn.gameObject.SetActive(false);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                case GameState.DDZ_OVER:
                    // After a round, start, shuffle and settlement info are offered, but changing
                    // the tablecloth is not.
                    startBtn.gameObject.SetActive(true);
                    btnChangeTablecloth.gameObject.SetActive(false);
                    btnShuffleCards.gameObject.SetActive(true);
                    jiesuanInfoBtn.gameObject.SetActive(true);
                    waitingMessage.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        private void OnEnable()
        {
            // Registering here and removing in OnDisable keeps the handlers from running on a
            // disabled panel and avoids duplicate registrations on re-enable.
            EventCenter.Instance.Register(EventEnum.SupeiFinish, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(EventEnum.ChangeTicketFinish, UpdateRuchangka);
        }
        private void OnDisable()
        {
            EventCenter.Instance.Unregister(EventEnum.SupeiFinish, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(EventEnum.ChangeTicketFinish, UpdateRuchangka);
        }
        void UpdateRuchangka()
        { 
            MonoSingleton<RuChangKaMgr>.Instance.TryAddTicketTip(startBtn.transform, 0);
        }
        /// <summary>
        /// 更新
        /// </summary>
        public void UpdateSupeiAndBtn()
        {
            // Acts only after CHIP_SCORE has shown the prompt. It then shows start, tablecloth and
            // shuffle without the quick start, guide or replay checks used in GAME_START.
            if (waitingMessage.gameObject.activeSelf)
            {
                startBtn.gameObject.SetActive(true);
                btnChangeTablecloth.gameObject.SetActive(true);
                btnShuffleCards.gameObject.SetActive(true);
                jiesuanInfoBtn.gameObject.SetActive(false);
                waitingMessage.gameObject.SetActive(false);
            }
        }



    }
}
