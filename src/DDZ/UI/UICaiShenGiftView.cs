/*
 * Runs a pick-a-slot game: each tap on a hidden slot reveals the next entry of rewardSequence, a
 * pair of type and amount. Types 0 and 1 add coins with a fly animation, and type 2 is a bomb that
 * takes one of the hearts. Awake reads a guide flag from whichever turntable window is open and
 * wires every button to OnButtonClick, while initView binds the serialized fields.
 * isAnimationPlaying blocks taps until each reveal's delayed callbacks finish. When a bomb uses up
 * the last entry, the unpicked slots are filled from otherSequence, the window closes and the open
 * turntable's manager is asked for the gift; the close button instead sends a stop request.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
    public class UICaiShenGiftView : UIAniBaseView {
        /// <summary>
        /// btn1 to btn12 are 1 to 12 and map to rewards panel children 0 to 11 through eventID -
        /// btn1; _closeBtn follows as 13.
        /// </summary>
        private enum MButtonEventID {
            btn1 = 1,
            btn2,
            btn3,
            btn4,
            btn5,
            btn6,
            btn7,
            btn8,
            btn9,
            btn10,
            btn11,
            btn12,
            _closeBtn,
        }

        public RectTransform m_gacha_rewards_panel_RectTransform;
        public GameObject    m_fanyuanbao_GameObject;
        public Text          m_coinTxt_Text;
        public RectTransform m_has_get_RectTransform;
        public GameObject    m_zhadan_GameObject;
        public GameObject    m_heartBroken_GameObject;
        public RectTransform m_health_RectTransform;
        public GameObject    m_GuideUIComment_GameObject;
        public MButton       m_btn1_MButton;
        public GameObject    m_closeBtn_GameObject;
        public GameObject    m_jinbi_fly_big_GameObject;
        public GameObject    m_jinbi_fly_small_GameObject;
        public RectTransform m_targetpointSmall_RectTransform;
        public RectTransform m_targetpointBig_RectTransform;

        /// <summary>
        /// Set when a slot reveal starts and cleared only from the delayed callbacks or the
        /// empty-sequence path, so OnButtonClick ignores every tap until the current reveal has
        /// finished animating.
        /// </summary>
        private bool isAnimationPlaying = false;
        /// <summary>
        /// Guide flag read in InitView; 1 shows the guide overlay, and any other value skips it,
        /// including the 0 fallback when no turntable result exists.
        /// </summary>
        private int  guide              = 0;

        public override void initView() {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Each field takes the next object handed out by CurrentObject() after Reset(), in the
        /// order written here, so inserting or reordering a line shifts every later binding; a type
        /// mismatch makes the as cast yield null.
        /// </summary>
        public void InitUi() {
            var ri                         = gameObject.GetComponent<UIRuntimeComponents>();
            ri.Reset();
            m_gacha_rewards_panel_RectTransform  =  ri.CurrentObject() as RectTransform;
            m_fanyuanbao_GameObject              =  ri.CurrentObject() as GameObject;
            m_coinTxt_Text                       =  ri.CurrentObject() as Text;
            m_has_get_RectTransform              =  ri.CurrentObject() as RectTransform;
            m_zhadan_GameObject                  =  ri.CurrentObject() as GameObject;
            m_heartBroken_GameObject             =  ri.CurrentObject() as GameObject;
            m_health_RectTransform               =  ri.CurrentObject() as RectTransform;
            m_GuideUIComment_GameObject          =  ri.CurrentObject() as GameObject;
            m_btn1_MButton                       =  ri.CurrentObject() as MButton;
            m_closeBtn_GameObject                =  ri.CurrentObject() as GameObject;
            m_jinbi_fly_big_GameObject           =  ri.CurrentObject() as GameObject;
            m_jinbi_fly_small_GameObject         =  ri.CurrentObject() as GameObject;
            m_targetpointSmall_RectTransform     =  ri.CurrentObject() as RectTransform;
            m_targetpointBig_RectTransform       =  ri.CurrentObject() as RectTransform;
        }

        void RegisterButton() {
            var ri  = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ri.ButtonList;
            // Every button from the runtime component goes through AddButtonListener, which
            // replaces any existing listeners with OnButtonClick.
            for (int i = ButtonList.Count - 1; i >= 0; i--) {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        void UnRegisterButton() {
            // Iterates backwards because RemoveButtonListener removes the button from this same
            // list; going forward would skip the element after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; i--) {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Adds the button to ButtonList only once, even on repeated calls, and clears its
        /// listeners first so OnButtonClick is attached a single time.
        /// </summary>
        public void AddButtonListener(MButton mButton) {
            if (mButton != null) {
                if (!ButtonList.Contains(mButton)) {
                    ButtonList.Add(mButton);
                }

                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton) {
            if (mButton != null) {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        void OnButtonClick(MButton mButton) {
            // Drops the tap if a reveal is still animating or the button reports it has already
            // been clicked, so a second tap during any of the delays does nothing.
            if (mButton is null || mButton.HasBeenClicked()||isAnimationPlaying) return;
            var eventID = mButton.eventID;
            switch (eventID) {
                case (int)MButtonEventID.btn1:
                case (int)MButtonEventID.btn2:
                case (int)MButtonEventID.btn3:
                case (int)MButtonEventID.btn4:
                case (int)MButtonEventID.btn5:
                case (int)MButtonEventID.btn6:
                case (int)MButtonEventID.btn7:
                case (int)MButtonEventID.btn8:
                case (int)MButtonEventID.btn9:
                case (int)MButtonEventID.btn10:
                case (int)MButtonEventID.btn11:
                case (int)MButtonEventID.btn12: {
                    // Locks input for the whole reveal; the lock is released by the coin or bomb
                    // callbacks below.
                    isAnimationPlaying = true;
                    
                    m_fanyuanbao_GameObject.SetActiveEx(false);
                    m_fanyuanbao_GameObject.transform.position = mButton.transform.position;
                    m_fanyuanbao_GameObject.SetActiveEx(true);
                    // Records the zero-based slot, e.g. eventID 5 is stored as 4, so ShowResult
                    // later skips slots the player already opened.
                    history.Add(mButton.eventID-(int)MButtonEventID.btn1);
                    SoundMgr.Instance.PlayVoice("bajie_caishen_end");
                    // After 0.5 s the slot shows rewardSequence[index] as [type, amount]. index is
                    // advanced at the end of this callback, before the nested 1 s callbacks run.
                    Timer.DelayCallBack(0.5f, (obj) => {
                        if (rewardSequence != null) {
                            RefreshItem(m_gacha_rewards_panel_RectTransform.GetChild(mButton.eventID - (int)MButtonEventID.btn1),
                                        rewardSequence[index][0],
                                        true,
                                        rewardSequence[index][1]);
                            switch (rewardSequence[index][0]) {
                                case 0:
                                    m_jinbi_fly_small_GameObject.SetActiveEx(false);
                                    m_jinbi_fly_small_GameObject.transform.position = mButton.transform.position;
                                    m_targetpointSmall_RectTransform.position       = m_coinTxt_Text.transform.position;
                                    m_jinbi_fly_small_GameObject.SetActiveEx(false);
                                    m_jinbi_fly_small_GameObject.SetActiveEx(true);
                                    SoundMgr.Instance.PlayVoice("bajie_caishen_coin");
                                    // coinNum grows at once, but the label only updates after 1 s
                                    // when the fly effect has landed. N0 formats with group
                                    // separators and no decimals, e.g. 12345 as 12,345 in an
                                    // English culture.
                                    coinNum += rewardSequence[index][1];
                                    GameCommon.DelayExecute(1, (_) => {
                                        m_coinTxt_Text.text = coinNum.ToString("N0");
                                        // Rebuilding both the text and its container lets the
                                        // layout fit the new label width immediately.
                                        LayoutRebuilder.ForceRebuildLayoutImmediate(m_coinTxt_Text.rectTransform);
                                        LayoutRebuilder.ForceRebuildLayoutImmediate(m_has_get_RectTransform);
                                        isAnimationPlaying = false;
                                    });
                                    break;
                                // Same flow as type 0, but using the big fly effect and its target
                                // point.
                                case 1:
                                    m_jinbi_fly_big_GameObject.SetActiveEx(false);
                                    m_jinbi_fly_big_GameObject.transform.position = mButton.transform.position;
                                    m_targetpointBig_RectTransform.position       = m_coinTxt_Text.transform.position;
                                    m_jinbi_fly_big_GameObject.SetActiveEx(false);
                                    m_jinbi_fly_big_GameObject.SetActiveEx(true);
                                    coinNum += rewardSequence[index][1];
                                    SoundMgr.Instance.PlayVoice("bajie_caishen_coin");
                                    GameCommon.DelayExecute(1, (_) => {
                                        m_coinTxt_Text.text = coinNum.ToString("N0");
                                        LayoutRebuilder.ForceRebuildLayoutImmediate(m_coinTxt_Text.rectTransform);
                                        LayoutRebuilder.ForceRebuildLayoutImmediate(m_has_get_RectTransform);
                                        isAnimationPlaying = false;
                                    });
                                    break;
                                case 2:
                                    m_zhadan_GameObject.SetActiveEx(false);
                                    m_zhadan_GameObject.transform.position = mButton.transform.position;
                                    m_zhadan_GameObject.SetActiveEx(true);
                                    m_heartBroken_GameObject.SetActiveEx(false);
                                    // health is the number of hearts left, starting at 2, so the
                                    // first bomb hides child 1 and the second hides child 0. The
                                    // broken-heart effect is placed over that heart, and health
                                    // itself only drops after the 1 s delay.
                                    m_heartBroken_GameObject.transform.position = m_health_RectTransform.GetChild(health - 1).position;
                                    m_health_RectTransform.GetChild(health - 1).gameObject.SetActiveEx(false);
                                    m_heartBroken_GameObject.SetActiveEx(true);
                                    SoundMgr.Instance.PlayVoice("bajie_caishen_bomb");
                                    GameCommon.DelayExecute(1, (_) => {
                                        health--;
                                        // index was already incremented at the end of the outer
                                        // callback, so equality means this bomb used the last
                                        // entry. For example, with 5 entries the fifth pick leaves
                                        // index at 5, and CloseView runs with isAnimationPlaying
                                        // still true, keeping taps blocked.
                                        if (index == rewardSequence.Count) {
                                            CloseView();
                                            return;
                                        }
                                        isAnimationPlaying = false;
                                    });
                                    break;
                            }

                            index++;
                        } else {
                            // With no sequence, the view logs, unlocks, closes itself and sends
                            // the same stop request as the close button.
                            QDebug.LogError("rewardSequence为空");
                            isAnimationPlaying = false;
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICaiShenGiftView>();
                            Stop();
                        }
                    });
                    break;
                }
                // Closing by hand skips the result reveal and the gift request, and only asks the
                // open turntable to stop.
                case (int)MButtonEventID._closeBtn:
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICaiShenGiftView>();
                    Stop();
                    break;
            }
        }

        private void Stop() {
            // Picks the manager by which turntable window is open: Bajie first, otherwise the
            // XianHe manager for any of the XianHe, JinLong or GuanJun windows. With none of them
            // open, no request is sent.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBajieTurnTableView>()) {
                MonoSingleton<BajieTurnTableMgr>.Instance.SendReqGacha("stop");
            }else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIXianHeTurnTableView>()
                      || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJinLongTurnTableView>() 
                      || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGuanJunTurnTableView>()) {
                MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqGacha("stop");
            }
        }
        /// <summary>
        /// 显示结果
        /// </summary>
        IEnumerator ShowResult() {
            int count = 0;
            SoundMgr.Instance.PlayVoice("bajie_caishen_end");
            // count indexes otherSequence separately from the slot index i. For example, with 12
            // slots and history {0, 3}, slots 1, 2 and 4 to 11 receive otherSequence[0] to [9],
            // one per frame. otherSequence needs at least as many entries as there are unpicked
            // slots.
            for (int i = 0; i < m_gacha_rewards_panel_RectTransform.childCount; i++) {
                if (!history.Contains(i)) {
                    RefreshItem(m_gacha_rewards_panel_RectTransform.GetChild(i), otherSequence[count][0],false, otherSequence[count][1]);
                    count++;
                    yield return null;
                }
            }
        }

        void CloseView() {
            StartCoroutine(ShowResult());
            // The 1.3 s delay gives the one-slot-per-frame reveal time to play before the window
            // closes. The two turntable checks are independent ifs, so a match on each sends that
            // manager's gift request.
            GameCommon.DelayExecute(1.3f, (_) => {
                isAnimationPlaying = false;
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICaiShenGiftView>();
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBajieTurnTableView>()) {
                    MonoSingleton<BajieTurnTableMgr>.Instance.SendReqCaishenZengli(); 
                }
                if ( MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIXianHeTurnTableView>()
                || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJinLongTurnTableView>() 
                || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIGuanJunTurnTableView>()) {
                    MonoSingleton<XianHeTurnTableMgr>.Instance.SendReqCaishenZengli();
                }
            });
        }

        protected override void Awake() {
            base.Awake();
            // InitView (capital I, separate from the initView override) resets history and reads
            // the guide flag before RegisterButton wires the buttons.
            InitView();
            RegisterButton();
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            // Unwiring here removes the listeners from every button that RegisterButton added.
            UnRegisterButton();
        }
        public override void OnAddListener() {
            // GuideEnd is hooked to the guide-end event and must be unregistered in
            // OnRemoveListener with the same method.
            EventCenter.Instance.Register(UIEventType.UI_CAISHEN_GUIDEEND,GuideEnd);
        }

        public override void OnRemoveListener() {
            EventCenter.Instance.Unregister(UIEventType.UI_CAISHEN_GUIDEEND,GuideEnd);
        }

        /// <summary>
        /// This initial list is replaced by the runtime component's list in RegisterButton.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        private void InitView() {
            history = new List<int>();
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBajieTurnTableView>()) {
                // The guide flag comes from the last gacha result of the open turntable's manager;
                // the null-conditional chain falls back to 0 when any link is missing.
                guide = MonoSingleton<BajieTurnTableMgr>.Instance.BajieTurnTableGachaGetPackageResult?.collectEvent?.eventParam
                                                            ?.guide ?? 0;
            }else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIXianHeTurnTableView>()) {
                guide = MonoSingleton<XianHeTurnTableMgr>.Instance.XianHeTurnTableGachaGetPackageResult?.collectEvent?.eventParam
                                                            ?.guide ?? 0;
            }
            //通知引导走新手引导，原则是新手引导添加确认，通知隐藏
            EventCenter.Instance.SendEvent(UIEventType.UI_CAISHEN_OPEN);
            // Only when the flag is 1 is the guide component added at runtime and its object
            // shown.
            if (guide == 1) {
                m_GuideUIComment_GameObject.AddComponent<ActivityCaishenGuideComment311>();
                m_GuideUIComment_GameObject.SetActiveEx(true);
            }
        }

        private void GuideEnd() {
            // Ending the guide simulates a tap on the first slot, so it passes the same guards as
            // a real tap and is dropped if an animation is still playing.
            OnButtonClick(m_btn1_MButton);
        }

        /// <summary>
        /// history holds opened slot indices, health the remaining hearts, index the next
        /// rewardSequence entry to reveal, and coinNum the coin total shown in m_coinTxt_Text.
        /// </summary>
        List<int> history { get; set; }
        int       health = 2;
        int index = 0;
        long coinNum = 0;
        /// <summary>
        /// Each inner list is [type, amount]: types 0 and 1 add the amount to coinNum, and type 2
        /// is a bomb whose amount is ignored. The view only reads this list.
        /// </summary>
        public List<List<long>> rewardSequence { get; set; }

        public List<List<long>> otherSequence { get; set; }
        /// <summary>
        /// Turns a slot into its revealed state by hiding its button and showing the content image
        /// with an icon chosen by id. For a slot the player tapped, isClicked hides the shadow and
        /// cover; for slots revealed at the end, they stay visible. Coin ids also show num through
        /// ConvertLongNum2DisplayStrNew, while the bomb hides the text. Any other id loads no icon.
        /// </summary>
        void RefreshItem(Transform item, long id, bool isClicked,long num=0) {
            item.GetComponentInChildren<MButton>().gameObject.SetActiveEx(false);
            item.Find("shadow").gameObject.SetActiveEx(!isClicked);
            item.Find("fanyuanbao").gameObject.SetActiveEx(!isClicked);
            item.Find("content_img").gameObject.SetActiveEx(false);
            var img = item.Find("content_img").GetComponent<Image>();
            img.gameObject.SetActiveEx(true);
            switch (id) {
                case 0: {
                    var txt = item.GetComponentInChildren<Text>(true);
                    txt.gameObject.SetActiveEx(true);
                    txt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
                    GameCommon.LoadImage(img,
                                         "Extend/Minigame/BajieTurnTable/Atlas/CaiShenGift/icon_gold.png",
                                         ImageSizeType.NativeSize);
                    break;
                }
                case 1: {
                    var txt = item.GetComponentInChildren<Text>(true);
                    txt.gameObject.SetActiveEx(true);
                    txt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
                    GameCommon.LoadImage(img,
                                         "Extend/Minigame/BajieTurnTable/Atlas/CaiShenGift/icon_caishen.png",
                                         ImageSizeType.NativeSize);
                    break;
                }
                case 2: {
                    item.GetComponentInChildren<Text>(true).gameObject.SetActiveEx(false);
                    GameCommon.LoadImage(img,
                                         "Extend/Minigame/BajieTurnTable/Atlas/CaiShenGift/icon_bomb.png",
                                         ImageSizeType.NativeSize);
                    break;
                }
            }
        }
    }
}
