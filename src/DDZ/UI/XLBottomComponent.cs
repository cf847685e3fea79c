/*
 * Runs the table's bottom toolbar: chat, win hint, recommendation, record and auto-pass controls,
 * plus a sibling panel that lists recommended card types. Init must run first; it caches the
 * nodes, wires click handlers that send a matchClick analytics event before acting, hides the
 * controls when XLManager.isOBTable is set, and starts loading two prefabs. Recommendation data is
 * stored by SaveCardsType and drawn by ShowCardType, either on a button click or through
 * AutoOpenRecommendPanel, which animates the panel in and closes it after five seconds. Missing
 * prefabs trigger reloads capped by loadTime, and events registered in OnEnable show or hide
 * buttons as tables are entered or left.
 */
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 雪流-底部工具栏相关
    /// </summary>
    public class XLBottomComponent : MonoBehaviour
    {
        private Transform SelfTrans;
        private UIButtonScale chatButton;
        private UIButtonScale winHintButton;
        private UIButtonScale recommendButton;
        private UIButtonScale recordButton;
        public UISelfBuiltComAnchorInTable competitionInfo;

        public Transform _autoPassBg;
        public Button _btnAutoPass;
        public GameObject _imgAutoPassOn;
        public GameObject _imgAutoPassOff;

        public GameObject _cardTypePanel;
        public Transform _cardTypePanelContent;

        protected GameObject disCard_Prefab;
        protected string disCard_path = "UI/Prefabs/Common/XueLiu/XLDisCardPrefab.prefab"; // 出牌预制体

        private string ItemRecommendCardType_path = "UI/Prefabs/View/CardTypePanel/UIRecommendCardTypeItem.prefab";
        private GameObject ItemTRecommendCardType_Prefab;

        /// <summary>
        /// Handle of the pending auto-close, kept so CloseRecommendPanel can cancel it.
        /// </summary>
        private Coroutine cardTypeShowCoroutine = null;

        // 有雪流牌型数据时显示
        private List<RecommendationInfo> cardTypeRecommendation = null;

        /// <summary>
        /// Recommendation count from the previous ShowCardType; it decides whether reused items
        /// must have their empty-list tip switched off.
        /// </summary>
        private int lastRecommendCount = 0;

        /// <summary>
        /// 加载次数
        /// </summary>
        private int loadTime = 0;

        public void SetChatButton(bool active)
        {
            // isOBTable forces the button hidden whatever the caller asks.
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                active = false;
            }
            chatButton.gameObject.SetActive(active);
            // Under expression anonymity the button stays active but is scaled to zero so it
            // cannot be seen; nothing in this component restores the scale.
            if (MonoSingleton<AnonyMityManager>.Instance.isShowAnonyMity(AnonyMityType.Expression))
            {
                chatButton.transform.localScale = Vector3.zero;
            }
        }


        public void SetRecommendButton(bool active)
        {
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                active = false;
            }
            recommendButton.gameObject.SetActive(active);
        }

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

            // The card type panel is looked up under this object's parent, not under this object.
            _cardTypePanel = SelfTrans.parent.Find("CardTypePanel").gameObject;
            _cardTypePanelContent = _cardTypePanel.transform.Find("Content");

            // 聊天按钮响应
            GameCommon.RegisterButtonClickEvent(chatButton, (Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
            }, true, true);

            // 显示获胜提示
            GameCommon.RegisterButtonClickEvent(winHintButton, (Button btn) =>
            {
                // Four-string payload sent with matchClick; the other tracked buttons use the same
                // shape and differ only in data[1] and data[3].
                string[] data = new string[4];
                data[0] = "card1";
                data[1] = "table";
                data[2] = "card2";
                data[3] = "card_win";
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", data);
                OnClickWinHintButton();
            }, true, true);

            // 提示按钮响应
            GameCommon.RegisterButtonClickEvent(recommendButton, (Button btn) =>
            {
                string[] data = new string[4];
                data[0] = "card1";
                data[1] = "table";
                data[2] = "card2";
                data[3] = "recommend";
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", data);
                OnClickRecommendButton();
            }, true, true);

            // 雪流牌型关闭
            GameCommon.RegisterButtonClickEvent(_cardTypePanel.transform.Find("Button").GetComponent<Button>(), (Button btn) =>
            {
                string[] data = new string[4];
                data[0] = "card1";
                data[1] = "system";
                data[2] = "card2";
                data[3] = "rate";
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", data);
                // Closing the panel here also cancels any pending auto-close.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLInfo>();
                // 记得关闭面板
                CloseRecommendPanel();
            }, true, true);

            // 记牌器按钮响应
            GameCommon.RegisterButtonClickEvent(recordButton, (Button btn) =>
            {
                string[] data = new string[4];
                data[0] = "card1";
                data[1] = "table";
                data[2] = "card2";
                data[3] = "coin_jilu";
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchClick", data);
                OnClickRecordButton();
            }, true, true);

            ClearIcon();
            // Starts with auto-pass hidden and off, which also resets XLManager.isAutoPass.
            SetAutoPassStatus(false, false);
            GameCommon.RegisterButtonClickEvent(_btnAutoPass, OnClickAutoPassButton, true, true);

            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                chatButton.gameObject.SetActiveEx(false);
                winHintButton.gameObject.SetActiveEx(false);
                recommendButton.gameObject.SetActiveEx(false);
                recordButton.gameObject.SetActiveEx(false);
                _autoPassBg.gameObject.SetActiveEx(false);
            }

            // Loading is asynchronous; until both prefabs exist, the recommendation paths defer
            // through LoadResAndCallFunc.
            StartCoroutine(LoadRes());

            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                competitionInfo.gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // Handlers follow enable state, so a disabled toolbar ignores these events;
            // RegisterMsgHandler and UnRegisterMsgHandler have empty bodies.
            EventCenter.Instance.Register(GameEvent.UI_SHOW_REINSURANCE_BTN, ShowWinHintButton);
            EventCenter.Instance.Register(GameEvent.UI_ENTER_OB, EnterObClearTable);
            EventCenter.Instance.Register(GameEvent.UI_LEAVE_OB, LeaveObResetTable);

            EventCenter.Instance.Register(GameEvent.UI_CLOSE_RECOMMEND_VIEW_PANEL, CloseRecommendPanel);
            RegisterMsgHandler();
        }

        private void OnDisable()
        {
            EventCenter.Instance.Unregister(GameEvent.UI_SHOW_REINSURANCE_BTN, ShowWinHintButton);
            EventCenter.Instance.Unregister(GameEvent.UI_ENTER_OB, EnterObClearTable);
            EventCenter.Instance.Unregister(GameEvent.UI_LEAVE_OB, LeaveObResetTable);

            EventCenter.Instance.Unregister(GameEvent.UI_CLOSE_RECOMMEND_VIEW_PANEL, CloseRecommendPanel);
            UnRegisterMsgHandler();
        }
        private void RegisterMsgHandler()
        {
        }
        private void UnRegisterMsgHandler()
        {
        }
        private void EnterObClearTable()
        {
            // Hides nothing unless isOBTable is already set when the event fires.
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                chatButton.gameObject.SetActiveEx(false);
                winHintButton.gameObject.SetActiveEx(false);
                recommendButton.gameObject.SetActiveEx(false);
                recordButton.gameObject.SetActiveEx(false);
                _autoPassBg.gameObject.SetActiveEx(false);
            }
        }


        private void LeaveObResetTable()
        {
            // Shows all five controls without checking any flag, including the win hint that Init
            // hides.
            chatButton.gameObject.SetActiveEx(true);
            winHintButton.gameObject.SetActiveEx(true);
            recommendButton.gameObject.SetActiveEx(true);
            recordButton.gameObject.SetActiveEx(true);
            _autoPassBg.gameObject.SetActiveEx(true);
        }


        // 点击了推荐牌型按钮
        private void OnClickRecommendButton()
        {
            // Acts as a toggle: an open panel is only closed.
            if (_cardTypePanel.activeSelf)
            {
                CloseRecommendPanel();
                return;
            }

            // With no saved recommendations the click does nothing.
            if (cardTypeRecommendation != null)
            {
                if (ItemTRecommendCardType_Prefab != null && disCard_Prefab != null)
                {
                    // A successful show resets loadTime, giving later failed loads a fresh set of
                    // retries.
                    loadTime = 0;
                    _cardTypePanel.SetActive(true);
                    // The auto-open and auto-close tweens can leave the scale at zero, so it is
                    // restored before filling.
                    if (_cardTypePanel.transform.localScale == Vector3.zero)
                    {
                        _cardTypePanel.transform.localScale = Vector3.one;
                    }
                    ShowCardType();
                }
                else
                {
                    // Retries this method after another load; Init's load sets loadTime to 1, a
                    // miss here loads to 2 and retries, a second miss loads to 3 and retries, and
                    // a third miss stops without showing anything.
                    StartCoroutine(LoadResAndCallFunc(OnClickRecommendButton));
                }
            }
        }

        // 点击了获胜提示按钮
        private void OnClickWinHintButton()
        {
            // Toggles XLHintPanel, then broadcasts the click event whichever way it went.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<XLHintPanel>();
            }
            EventCenter.Instance.SendEvent(GameEvent.UI_EVEBT_WIN_HINT_CLICK);
        }


        // 点击了记牌器按钮
        private void OnClickRecordButton()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIScoreRecordView>();
        }

        // 保存提示牌型
        public void SaveCardsType(List<RecommendationInfo> recommendation)
        {
            // Replaces the stored list and redraws at once only while the panel is visible;
            // otherwise the next open draws it.
            cardTypeRecommendation = recommendation;
            if (_cardTypePanel.activeSelf)
                ShowCardType();
        }

        // 显示牌型
        private void ShowCardType()
        {
            // 先填充垫底预制体
            if (_cardTypePanelContent.childCount == 0 && cardTypeRecommendation.Count == 0)
            {
                // With no children and no data, one placeholder item is created so the empty-list
                // tip has a row and the panel a height to measure.
                GameObject item = GameObject.Instantiate(ItemTRecommendCardType_Prefab, _cardTypePanelContent);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
                item.AddComponent<UIRecommendCardTypeItem>().InitUi();
            }

            // 填充预制
            int maxNum = CommonTools.MathMax(cardTypeRecommendation.Count, _cardTypePanelContent.childCount);
            // The loop covers every recommendation and every existing child; 2 recommendations
            // with 5 children visits 5, shows 2 and hides 3.
            for (int i = 0; i < maxNum; i++)
            {
                // Items are created only past the current child count and never destroyed, so
                // later calls reuse them.
                if (i >= _cardTypePanelContent.childCount)
                {
                    GameObject item = GameObject.Instantiate(ItemTRecommendCardType_Prefab, _cardTypePanelContent);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    item.AddComponent<UIRecommendCardTypeItem>().InitUi();
                }
                Transform child = _cardTypePanelContent.GetChild(i);
                UIRecommendCardTypeItem child_json = child.GetComponent<UIRecommendCardTypeItem>();
                // Empty list: the first item shows its tip and all others are hidden.
                if (cardTypeRecommendation.Count == 0)
                {
                    if (i == 0)
                    {
                        child_json.ToggleTip(true);
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }

                }
                else
                {
                    // The tip is cleared only when the previous call had an empty list, or when no
                    // call has run yet since the count starts at 0.
                    if (lastRecommendCount == 0)
                    {
                        child_json.ToggleTip(false);
                    }
                    if (i < cardTypeRecommendation.Count)
                    {
                        child_json.SetData(cardTypeRecommendation[i], disCard_Prefab);
                        child.gameObject.SetActive(true);
                    }
                    else
                    {
                        child.gameObject.SetActive(false);
                    }

                }


            }

            lastRecommendCount = cardTypeRecommendation.Count;


            // One row per recommendation, at least one for the tip row; 3 rows of height 80 give
            // 240 and place the content at y 120. A child always exists here, created above or
            // kept from earlier calls.
            int rowCount = cardTypeRecommendation.Count == 0 ? 1 : cardTypeRecommendation.Count;
            float height = _cardTypePanelContent.GetChild(0).GetComponent<RectTransform>().rect.height;
            _cardTypePanelContent.GetComponent<RectTransform>().sizeDelta = new Vector2(_cardTypePanelContent.GetComponent<RectTransform>().sizeDelta.x, (height) * rowCount);
            _cardTypePanelContent.localPosition = new Vector2(_cardTypePanelContent.localPosition.x, _cardTypePanelContent.GetComponent<RectTransform>().rect.height / 2);
            // The panel copies the content size so it grows and shrinks with the list.
            _cardTypePanel.GetComponent<RectTransform>().sizeDelta = _cardTypePanelContent.GetComponent<RectTransform>().sizeDelta;
        }
        #region ShowLogic
        #region 清理图标
        public void ClearIcon()
        {
            winHintButton.gameObject.SetActive(false);
        }

        public void ShowWinHintButton(object o)
        {
            // The event payload must be a boxed bool, and isOBTable still forces the button
            // hidden.
            bool active = (bool)o;
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                active = false;
            }
            winHintButton.gameObject.SetActive(active);
        }

        #endregion

        #region 自动出牌状态
        /// <summary>
        /// 设置自动出牌显示 
        /// parentActive: 是否显示自动出牌图标
        /// selectActive: 是选中开始状态 否则取消状态
        /// </summary>
        public void SetAutoPassStatus(bool parentActive, bool selectActive)
        {
            if (MonoSingleton<XLManager>.Instance.isOBTable)
            {
                parentActive = false;
            }
            _autoPassBg.gameObject.SetActiveEx(parentActive);
            _imgAutoPassOn.SetActiveEx(selectActive);
            _imgAutoPassOff.SetActiveEx(!selectActive);
            // Auto-pass counts as on only when the toggle is visible and selected, so hiding it
            // also switches auto-pass off.
            MonoSingleton<XLManager>.Instance.isAutoPass = parentActive & selectActive;
        }

        public void OnClickAutoPassButton()
        {
            // Toggling is blocked once XLManager.hasWinned is set.
            if (MonoSingleton<XLManager>.Instance.hasWinned)
                return;
            MonoSingleton<XLManager>.Instance.isAutoPass = !MonoSingleton<XLManager>.Instance.isAutoPass;
            if (_imgAutoPassOn != null)
            {
                // Each image flips its own state rather than following the new flag, so they stay
                // in step only while they already match isAutoPass, as SetAutoPassStatus leaves
                // them.
                _imgAutoPassOn.SetActiveEx(!_imgAutoPassOn.activeSelf);
            }
            if (_imgAutoPassOff != null)
                _imgAutoPassOff.SetActiveEx(!_imgAutoPassOff.activeSelf);
        }

        public void AutoOpenRecommendPanel()
        {
            // Skipped when no data is stored or the panel is already open, which also keeps a
            // second auto-close from being scheduled.
            if (cardTypeRecommendation != null && !_cardTypePanel.activeSelf)
            {
                if (ItemTRecommendCardType_Prefab != null && disCard_Prefab != null)
                {
                    loadTime = 0;
                    // Content is built before activation, then the panel grows from zero to full
                    // scale over 0.2 seconds.
                    ShowCardType();
                    _cardTypePanel.transform.localScale = Vector3.zero;
                    _cardTypePanel.SetActive(true);
                    _cardTypePanel.transform.DOScale(Vector3.one, 0.2f);


                    cardTypeShowCoroutine = StartCoroutine(AutoCloseRecommendPanel());
                }
                else
                {
                    StartCoroutine(LoadResAndCallFunc(AutoOpenRecommendPanel));
                }
            }
        }

        public void CloseRecommendPanel()
        {
            _cardTypePanel.SetActive(false);
            // Stopping the coroutine keeps a pending auto-close from firing after a manual close.
            if (cardTypeShowCoroutine != null)
            {
                StopCoroutine(cardTypeShowCoroutine);
            }
        }

        private IEnumerator AutoCloseRecommendPanel()
        {
            // The realtime wait ignores Time.timeScale; afterwards the panel shrinks to zero and
            // deactivates when the tween completes.
            yield return new WaitForSecondsRealtime(5f);
            _cardTypePanel.transform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                {
                    _cardTypePanel.SetActive(false);
                });
        }

        protected IEnumerator LoadRes()
        {
            // Waits one frame, then counts this attempt toward the retry cap before loading.
            yield return null;
            loadTime++;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(ItemRecommendCardType_path, typeof(GameObject), (Object pref) =>
            {
                // A result that is not a GameObject leaves the field null, which the callers check
                // before showing.
                ItemTRecommendCardType_Prefab = pref as GameObject;
            });
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(disCard_path, typeof(GameObject), (Object pref) =>
            {
                disCard_Prefab = pref as GameObject;
            });
        }


        protected IEnumerator LoadResAndCallFunc(System.Action func)
        {
            // From the third load on, this returns without calling func, ending the retry chain.
            if (loadTime < 3)
            {
                yield return LoadRes();
                func();
            }
        }
        #endregion
        #endregion
    }
}
