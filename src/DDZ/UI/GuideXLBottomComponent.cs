/*
 * Drives the table's bottom bar: chat, win-hint, recommended-card-type and record buttons, the
 * auto-pass toggle and the recommended card-type panel. Init must run first, because it caches
 * every node, registers click handlers, hides the win-hint button, turns auto-pass off and starts
 * loading the two prefabs the panel needs. Recommendation data arrives through SaveCardsType and
 * is drawn by ShowCardType, which reuses child items under the panel content. The panel opens from
 * its button or, with a scale animation, on the OpenRecommentAfterLine event, and closes on
 * PressMask. If the prefabs are not loaded yet, opening reloads them and retries up to three
 * times, and a successful show resets that count. The auto-pass choice is held in
 * GuideXLManager.isAutoPass, and the on/off images mirror it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.Table;
using EvmeTia;

namespace DDZ.UI
{
    public class GuideXLBottomComponent : MonoBehaviour
    {
        /// <summary>
        /// dispromos记录用
        /// </summary>
        protected string disCard_path = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab";

        private string ItemRecommendCardType_path = "UI/Prefabs/View/CardTypePanel/UIRecommendCardTypeItem.prefab";

        private Transform SelfTrans;

        /// <summary>
        /// 聊天
        /// </summary>
        private UIButtonScale chatButton;

        /// <summary>
        /// 提示
        /// </summary>
        private UIButtonScale winHintButton;

        /// <summary>
        /// 牌型按钮
        /// </summary>
        private UIButtonScale recommendButton;

        /// <summary>
        /// 记录按钮
        /// </summary>
        private UIButtonScale recordButton;

        /// <summary>
        /// 自动不要
        /// </summary>
        public Transform _autoPassBg;

        public Button _btnAutoPass;

        public GameObject _imgAutoPassOn;

        public GameObject _imgAutoPassOff;

        /// <summary>
        /// 牌型光效
        /// </summary>
        public GameObject _cardTypePanel;

        /// <summary>
        /// 牌型容器
        /// </summary>
        public Transform _cardTypePanelContent;

        /// <summary>
        /// 组件
        /// </summary>
        public UISelfBuiltComAnchorInTable competitionInfo;

        /// <summary>
        /// Both prefabs stay null until the LoadRes callbacks run; every path that opens the panel
        /// checks them first.
        /// </summary>
        protected GameObject disCard_Prefab;
        private GameObject ItemTRecommendCardType_Prefab;

        private Coroutine cardTypeShowCoroutine;

        /// <summary>
        /// Stays null until SaveCardsType is called; while it is null, every attempt to open the
        /// panel does nothing.
        /// </summary>
        private List<RecommendationInfo> cardTypeRecommendation;
        /// <summary>
        /// Count from the previous ShowCardType; when it was 0, the tip row is switched off once
        /// recommendations appear.
        /// </summary>
        private int lastRecommendCount = 0;
        /// <summary>
        /// Number of reload attempts since the last successful show; it caps LoadResAndCallFunc at
        /// three.
        /// </summary>
        private int loadTime = 0;

        public void SetChatButton(bool active)
        {
            chatButton.gameObject.SetActive(active);
        }

        public void SetRecommendButton(bool active)
        {
            recommendButton.gameObject.SetActive(active);
        }

        /// <summary>
        /// 初始化底部交互
        /// </summary>
        public void Init()
        {
            SelfTrans = transform;
            chatButton = SelfTrans.Find("RightCorner/btn_chat").GetComponent<UIButtonScale>();
            winHintButton = SelfTrans.Find("RightCorner/btn_winHint").GetComponent<UIButtonScale>();
            recommendButton = SelfTrans.Find("RightCorner/btn_recommend").GetComponent<UIButtonScale>();
            recordButton = SelfTrans.Find("RightCorner/btn_record").GetComponent<UIButtonScale>();

            competitionInfo = transform.Find("competitionInfoNode").gameObject.AddComponent<UISelfBuiltComAnchorInTable>();

            _autoPassBg = SelfTrans.Find("AutoPass/Back");
            _btnAutoPass = SelfTrans.Find("AutoPass/Back/btn_click").GetComponent<Button>();
            _imgAutoPassOn = SelfTrans.Find("AutoPass/Back/on").gameObject;
            _imgAutoPassOff = SelfTrans.Find("AutoPass/Back/off").gameObject;
            // The card-type panel is a sibling of this bar, so it is found through the parent.
            _cardTypePanel = SelfTrans.parent.Find("CardTypePanel").gameObject;
            _cardTypePanelContent = _cardTypePanel.transform.Find("Content");

            GameCommon.RegisterButtonClickEvent(chatButton, (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>(null, null);
            });
            GameCommon.RegisterButtonClickEvent(winHintButton, (btn) =>
            {
                OnClickWinHintButton();
            });
            GameCommon.RegisterButtonClickEvent(recommendButton, (btn) =>
            {
                OnClickRecommendButton();
            });
            GameCommon.RegisterButtonClickEvent(_cardTypePanel.transform.Find("Button").GetComponent<Button>(), (btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLInfo>(null, null);
                CloseRecommendPanel();
                EventCenter.Instance.SendEvent(Notifi.UILayerClickEnd);//引导第一张牌
            });
            GameCommon.RegisterButtonClickEvent(recordButton, (btn) =>
            {
                string[] reportData = { "card1", "system", "card2", "coin_jilu" };
                GAManager.Instance.track(GAManager.EventType.game, "matchClick", reportData);
                OnClickRecordButton();
            });
            // The win-hint button stays hidden until a NeedToRefreshEnergy event or a
            // ShowWinHintButton call shows it.
            ClearIcon();
            //初始化自动出牌
            SetAutoPassStatus(false, false);
            GameCommon.RegisterButtonClickEvent(_btnAutoPass, OnClickAutoPassButton);

            // Prefabs load asynchronously, so the panel cannot show until this coroutine finishes
            // or a retry loads them.
            StartCoroutine(LoadRes());
        }

        /// <summary>
        /// Each Register has a matching Unregister in OnDisable with the same delegate. The cast
        /// picks the object overload of ShowWinHintButton so both calls refer to the same method.
        /// </summary>
        private void OnEnable()
        {
            EventCenter.Instance.Register(Notifi.NeedToRefreshEnergy, (System.Action<object>)ShowWinHintButton);
            EventCenter.Instance.Register(Notifi.EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Register(Notifi.LeaveObResetTable, LeaveObResetTable);
            EventCenter.Instance.Register(Notifi.PressMask, CloseRecommendPanel);
            EventCenter.Instance.Register(Notifi.OpenRecommentAfterLine, OpenRecommendPanel);
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(Notifi.NeedToRefreshEnergy, (System.Action<object>)ShowWinHintButton);
            EventCenter.Instance.Unregister(Notifi.EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Unregister(Notifi.LeaveObResetTable, LeaveObResetTable);
            EventCenter.Instance.Unregister(Notifi.PressMask, CloseRecommendPanel);
            EventCenter.Instance.Unregister(Notifi.OpenRecommentAfterLine, OpenRecommendPanel);
        }

        /// <summary>
        /// 观战横屏
        /// </summary>
        private void EnterObClearTable()
        {
        }

        /// <summary>
        /// Brings back all bottom buttons and the auto-pass bar when leaving observer mode.
        /// </summary>
        private void LeaveObResetTable()
        {
            chatButton.gameObject.SetActiveEx(true);
            winHintButton.gameObject.SetActiveEx(true);
            recommendButton.gameObject.SetActiveEx(true);
            recordButton.gameObject.SetActiveEx(true);
            _autoPassBg.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Toggles the panel, which opens only when data exists.
        /// </summary>
        private void OnClickRecommendButton()
        {
            if (_cardTypePanel.activeSelf)
            {
                CloseRecommendPanel();
            }
            else
            {
                if (cardTypeRecommendation != null) //为空就不播放动画，后面会重新调下正确数据来刷新
                {
                    if (ItemTRecommendCardType_Prefab != null && disCard_Prefab != null)
                    {
                        loadTime = 0;
                        _cardTypePanel.SetActive(true);
                        // AutoOpenRecommendPanel sets the scale to zero before tweening it up, so
                        // a zero scale can remain. Resetting it here keeps the panel from opening
                        // invisible.
                        if (_cardTypePanel.transform.localScale == Vector3.zero)
                        {
                            _cardTypePanel.transform.localScale = Vector3.one;
                        }
                        ShowCardType();
                    }
                    else
                    {
                        // Loads the prefabs and then re-enters this method, which may retry again
                        // until loadTime reaches 3.
                        StartCoroutine(LoadResAndCallFunc(OnClickRecommendButton));
                    }
                }
            }
        }

        /// <summary>
        /// 点击必赢按钮
        /// </summary>
        private void OnClickWinHintButton()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideXLHintPanel>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideXLHintPanel>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideXLHintPanel>(null, null);
                EventCenter.Instance.SendEvent(Notifi.UILayerClickEnd);//引导第一张牌
            }
            EventCenter.Instance.SendEvent(Notifi.HintWinningHandFinish);
        }

        /// <summary>
        /// 点击记录按钮
        /// </summary>
        private void OnClickRecordButton()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIScoreRecordView>(null, null);
        }

        /// <summary>
        /// Keeps the list reference. An open panel is redrawn at once, and a closed one draws the
        /// list the next time it opens.
        /// </summary>
        public void SaveCardsType(List<RecommendationInfo> recommendation)
        {
            this.cardTypeRecommendation = recommendation;
            if (_cardTypePanel.activeSelf)
            {
                ShowCardType();
            }
        }

        /// <summary>
        /// 数据驱动显示牌型
        /// </summary>
        private void ShowCardType()
        {
            // With no items yet and an empty list, one item is created so the tip row exists and
            // GetChild(0) below has a child to read.
            if (_cardTypePanelContent.childCount == 0 && cardTypeRecommendation.Count == 0)
            {
                GameObject itemThingObj = GameObject.Instantiate(ItemTRecommendCardType_Prefab, _cardTypePanelContent);
                itemThingObj.transform.localScale = Vector3.one;
                itemThingObj.transform.localPosition = Vector3.zero;
                itemThingObj.AddComponent<UIRecommendCardTypeItem>().InitUi();
            }

            // Looping to the larger count creates missing items and reaches stale ones to hide
            // them. For example, 2 items and 4 recommendations create 2 more, while 5 items and 3
            // recommendations hide the last 2.
            int maxCount = CommonTools.MathMax(cardTypeRecommendation.Count, _cardTypePanelContent.childCount);
            for (int i = 0; i < maxCount; i++)
            {
                if (i >= _cardTypePanelContent.childCount)
                {
                    GameObject itemThingObj = GameObject.Instantiate(ItemTRecommendCardType_Prefab, _cardTypePanelContent);
                    itemThingObj.transform.localScale = Vector3.one;
                    itemThingObj.transform.localPosition = Vector3.zero;
                    itemThingObj.AddComponent<UIRecommendCardTypeItem>().InitUi();
                }

                Transform itemTrans = _cardTypePanelContent.GetChild(i);
                UIRecommendCardTypeItem item = itemTrans.GetComponent<UIRecommendCardTypeItem>();
                if (cardTypeRecommendation.Count == 0) //  如果没有推荐牌型复用item
                {
                    if (i == 0)
                    {
                        // With nothing to recommend, the first item shows the tip and the rest are
                        // hidden.
                        item.ToggleTip(true);
                    }
                    else
                    {
                        itemTrans.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (lastRecommendCount == 0) //如果上一次是无  应该重新显示全部icon
                    {
                        item.ToggleTip(false);
                    }
                    //如果没有就关闭显示
                    if (i < cardTypeRecommendation.Count)
                    {
                        item.SetData(cardTypeRecommendation[i], disCard_Prefab);
                        itemTrans.gameObject.SetActive(true);
                    }
                    else
                    {
                        itemTrans.gameObject.SetActive(false);
                    }
                }

            }
            lastRecommendCount = cardTypeRecommendation.Count;
            // Height is one item's height times the row count, with a minimum of one row. For
            // example, 3 recommendations at 80 each give 240, and the content is moved to y = 120.
            var convertHeight = cardTypeRecommendation.Count == 0 ? 1 : cardTypeRecommendation.Count;
            var oneItemHeight = _cardTypePanelContent.GetChild(0).GetComponent<RectTransform>().rect.height;
            _cardTypePanelContent.GetComponent<RectTransform>().sizeDelta = new Vector2(_cardTypePanelContent.GetComponent<RectTransform>().sizeDelta.x, oneItemHeight * convertHeight);
            _cardTypePanelContent.localPosition = new Vector2(_cardTypePanelContent.localPosition.x, _cardTypePanelContent.GetComponent<RectTransform>().rect.height / 2);
            // The panel takes the content's size so its background fits the rows.
            _cardTypePanel.GetComponent<RectTransform>().sizeDelta = _cardTypePanelContent.GetComponent<RectTransform>().sizeDelta;
        }

        public void ClearIcon()
        {
            winHintButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Event handler form; the payload must be a boxed bool, or the cast throws.
        /// </summary>
        public void ShowWinHintButton(object o)
        {
            bool isShow = (bool)o;
            winHintButton.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Direct-call form; it does nothing when the button has not been cached or has been
        /// destroyed.
        /// </summary>
        public void ShowWinHintButton(bool isShow)
        {
            if (winHintButton)
            {
                winHintButton.gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// 设置自动出牌默认状态（开局时与面板关闭时调用）
        /// </summary>
        public void SetAutoPassStatus(bool parentActive, bool selectActive)
        {
            _autoPassBg.gameObject.SetActiveEx(parentActive);
            _imgAutoPassOn.SetActiveEx(selectActive);
            _imgAutoPassOff.SetActiveEx(!selectActive);
            MonoSingleton<GuideXLManager>.Instance.isAutoPass = parentActive && selectActive;
        }

        /// <summary>
        /// 点击自动出牌按钮
        /// </summary>
        public void OnClickAutoPassButton()
        {
            if (!MonoSingleton<GuideXLManager>.Instance.hasWinned)//自己赢牌将不展示
            {
                MonoSingleton<GuideXLManager>.Instance.isAutoPass = !MonoSingleton<GuideXLManager>.Instance.isAutoPass;
                if (_imgAutoPassOn != null)
                {
                    _imgAutoPassOn.SetActiveEx(!_imgAutoPassOn.activeSelf);
                }
                if (_imgAutoPassOff != null)
                {
                    _imgAutoPassOff.SetActiveEx(!_imgAutoPassOff.activeSelf);
                }
            }
        }

        /// <summary>
        /// Draws first, then shows the panel at zero scale and tweens it to full size over 0.2
        /// seconds.
        /// </summary>
        public void AutoOpenRecommendPanel()
        {
            if (cardTypeRecommendation != null && !_cardTypePanel.activeSelf)
            {
                if (ItemTRecommendCardType_Prefab != null && disCard_Prefab != null)
                {
                    loadTime = 0;
                    ShowCardType();
                    _cardTypePanel.transform.localScale = Vector3.zero;
                    _cardTypePanel.SetActive(true);
                    _cardTypePanel.transform.DOScale(Vector3.one, 0.2f);
                }
                else
                {
                    // The retry calls OnClickRecommendButton, so after loading, the panel opens
                    // without the scale animation.
                    StartCoroutine(LoadResAndCallFunc(OnClickRecommendButton));
                }
            }
        }

        public void CloseRecommendPanel()
        {
            _cardTypePanel.SetActive(false);
            if (cardTypeShowCoroutine != null)
            {
                StopCoroutine(cardTypeShowCoroutine);
            }
        }

        /// <summary>
        /// Handler for OpenRecommentAfterLine: it makes the button visible, then opens the panel
        /// with animation.
        /// </summary>
        private void OpenRecommendPanel()
        {
            this.SetRecommendButton(true);
            this.AutoOpenRecommendPanel();
        }

        /// <summary>
        /// Waits one frame, then loads the two prefabs one after the other. The `as GameObject`
        /// cast leaves a field null for a non-GameObject result, which callers treat as not loaded.
        /// </summary>
        protected IEnumerator LoadRes()
        {
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(ItemRecommendCardType_path, typeof(GameObject), (pref) =>
            {
                ItemTRecommendCardType_Prefab = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(disCard_path, typeof(GameObject), (pref) =>
            {
                disCard_Prefab = pref as GameObject;
            });
        }

        /// <summary>
        /// Runs func only while fewer than three attempts have been made; after that the call ends
        /// without invoking it.
        /// </summary>
        protected IEnumerator LoadResAndCallFunc(System.Action func)
        {
            if (loadTime < 3)
            {
                loadTime++;
                yield return LoadRes();
                func.Invoke();
            }
        }
    }
}
