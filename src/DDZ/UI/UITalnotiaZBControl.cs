/*
 * Shows a draggable floating button that expands into a panel with score tables, task progress and
 * a scrolling list of records kept by TalnotiaZBControlMgr. Awake caches layout data, starts the
 * async load of the item prefab, wires buttons and events, and requests the records. Event-center
 * messages then drive RefreshInfoPanel, ResetInfoPanel and RefreshCDK. The list never holds more
 * than showCount item objects. The content is sized for all records, and ScrollValueChange moves
 * the items that scroll out of view by showCount rows and rebinds them to other record indices.
 * infoCount, itemHeight and loopItems are shared by the panel refresh, the list build and the
 * scroll recycling.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class UITalnotiaZBControl : UIBaseView
    {
        public RectTransform m_Button_RectTransform; // Generated
        public GameObject m_closeBg_GameObject; // Generated
        public GameObject m_ZBInfoPanel_GameObject; // Generated
        public Toggle m_ToggleScore_Toggle; // Generated
        public RectTransform m_Content_RectTransform; // Generated
        public ScrollRect m_ScorllRoot_ScrollRect; // Generated
        public Text m_ExchangeCode_Text; // Generated
        public GameObject m_ScoringTable_GameObject; // Generated
        public GameObject m_InfoScoringTable_GameObject; // Generated
        public GameObject m_NoResultInfo_GameObject; // Generated
        public Slider m_Slider; // Generated
        public Text m_NumText_Text; // Generated

        /// <summary>
        /// MButtonID
        /// </summary>
        private enum MButtonEventID
        {
            _Button = 1,
            _closeBg = 2,
            _ResetBtn = 3,
        }

        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Last vertical normalized scroll position seen by ScrollValueChange. It starts at 1
        /// (top), so the first change is compared against the top.
        /// </summary>
        private float oldPositionY = 1;
        /// <summary>
        /// True between OnBeginDrag and OnEndDrag; while true, the _Button click does not open the
        /// panel.
        /// </summary>
        private bool isDrag = false;
        /// <summary>
        /// Record count from the last RefreshInfoPanel. It sets the content height and the upper
        /// bound of the record indices used when recycling items.
        /// </summary>
        private int infoCount = 0;
        /// <summary>
        /// Maximum number of item objects created, and also the number of rows an item jumps when
        /// it is recycled.
        /// </summary>
        private readonly int showCount = 5;
        /// <summary>
        /// Stays 0 until the item prefab finishes loading; used for the content height and the
        /// scroll thresholds.
        /// </summary>
        private float itemHeight = 0;
        /// <summary>
        /// Height of Content's parent, read once in InitView; the lower recycling threshold depends
        /// on it.
        /// </summary>
        private float viewPortHeight;
        private float itemSpacingHeight;
        private Vector2 localMousePos; // 获取鼠标相对于画布的坐标，赋值给localMousePos
        private Vector3 originalPosition; // 定义物体初始位置为Vector3类型
        private RectTransform infoPanelRectTransform;
        /// <summary>
        /// Null until the async load in InitView or InitScrollInfo completes.
        /// </summary>
        private GameObject itemTalnotiaZBResult_prefab;

        private string itemTalnotiaZBResult_path = "UI/Prefabs/View/TalnotiaZBControl/ItemTalnotiaZBresult.prefab";

        /// <summary>
        /// Both tables are added as components in InitView and always receive the same two scores.
        /// </summary>
        ScoringTable scoringTable;
        ScoringTable infoScoringTable;

        /// <summary>
        /// Item components created by InitScrollInfo, in creation order; ScrollValueChange
        /// repositions only these.
        /// </summary>
        private List<ItemTalnotiaZBresult> loopItems = new List<ItemTalnotiaZBresult>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // The twelve assignments below read successive CurrentObject results, so their order
            // must match the order of the components; reordering them sends the wrong object (or
            // null after the cast) to a field.
            UIRuntimeComponents.Reset();
            this.m_Button_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_closeBg_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            this.m_ZBInfoPanel_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            this.m_ToggleScore_Toggle = UIRuntimeComponents.CurrentObject() as Toggle;
            this.m_Content_RectTransform = UIRuntimeComponents.CurrentObject() as RectTransform;
            this.m_ScorllRoot_ScrollRect = UIRuntimeComponents.CurrentObject() as ScrollRect;
            this.m_ExchangeCode_Text = UIRuntimeComponents.CurrentObject() as Text;
            this.m_ScoringTable_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            this.m_InfoScoringTable_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            this.m_NoResultInfo_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            this.m_Slider = UIRuntimeComponents.CurrentObject() as Slider;
            this.m_NumText_Text = UIRuntimeComponents.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents UIRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Shares the component's list object, so UnRegisterButton's Clear empties it as well.
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walking backwards keeps the remaining indices valid while RemoveButtonListener
            // removes items from this list.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }

                // Clearing first leaves a single OnButtonClick handler per button, even after
                // repeated calls.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #region Unity回调事件

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            // Handlers registered here are removed in OnDestroy with the same method references.
            RegisterEventHandler();

            // 请求一次积分榜
            MonoSingleton<TalnotiaZBControlMgr>.Instance.SendReqRecordInfo();
        }

        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_TYZB_INFO, RefreshInfoPanel);
            EventCenter.Instance.Register(UIEventType.UI_TYZB_RESETINFO, ResetInfoPanel);
            EventCenter.Instance.Register(UIEventType.UI_CANJU_LIVE_CDK_UPDATE, RefreshCDK);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TYZB_INFO, RefreshInfoPanel);
            EventCenter.Instance.Unregister(UIEventType.UI_TYZB_RESETINFO, ResetInfoPanel);
            EventCenter.Instance.Unregister(UIEventType.UI_CANJU_LIVE_CDK_UPDATE, RefreshCDK);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Each time the window becomes active, the button is placed again and the panel is
            // collapsed onto it.
            SetView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 注册界面中所有按钮的事件
        /// </summary>
        public override void OnAddListener()
        {
            // Drag callbacks go on the floating button's GameObject, so dragging moves only the
            // button.
            EventTriggerListener.GetListener(m_Button_RectTransform.gameObject).onBeginDrag +=
                OnBeginDrag;
            EventTriggerListener.GetListener(m_Button_RectTransform.gameObject).onDrag +=
                OnDrag;
            EventTriggerListener.GetListener(m_Button_RectTransform.gameObject).onEndDrag +=
                OnEndDrag;
            // The toggle shows or hides the standalone scoring table.
            m_ToggleScore_Toggle.onValueChanged.AddListener((value) => m_ScoringTable_GameObject.SetActiveEx(value));
            m_ScorllRoot_ScrollRect.onValueChanged.AddListener(ScrollValueChange);
        }

        /// <summary>
        /// 移除界面中所有按钮的事件
        /// </summary>
        public override void OnRemoveListener()
        {
            EventTriggerListener.GetListener(m_Button_RectTransform.gameObject).onBeginDrag -=
                OnBeginDrag;
            EventTriggerListener.GetListener(m_Button_RectTransform.gameObject).onDrag -=
                OnDrag;
            EventTriggerListener.GetListener(m_Button_RectTransform.gameObject).onEndDrag -=
                OnEndDrag;

            // RemoveAllListeners also drops any listeners added elsewhere to these two controls.
            this.m_ToggleScore_Toggle.onValueChanged.RemoveAllListeners();
            this.m_ScorllRoot_ScrollRect.onValueChanged.RemoveAllListeners();
        }

        #endregion

        /// <summary>
        /// 初始化界面
        /// <para>如果界面关闭时将界面上的某些控件隐藏，那么在初始化时需要将这些控件显示出来</para>
        /// <para>如果界面打开时有些控件需要根据数据判断来决定是否显示，那么在初始化时需要重置这些控件的激活状态</para>
        /// </summary>
        public void InitView()
        {
            isDrag = false;
            // Stores this class's type name on the manager.
            MonoSingleton<TalnotiaZBControlMgr>.Instance.NameOfTalnotiaZBView = this.GetType().Name;

            // Shows the current anchor's exchange code, or a fixed fallback label when there is no
            // anchor info.
            m_ExchangeCode_Text.text = Singleton<CanjuLiveMgr>.Instance.CurAnchorInfo != null
                ? Singleton<CanjuLiveMgr>.Instance.CurAnchorInfo.exchangeCode
                : "主播控件";

            // Spacing and viewport height are read only here and cached for InitScrollInfo and
            // ScrollValueChange.
            itemSpacingHeight = this.m_Content_RectTransform.GetComponent<GridLayoutGroup>().spacing.y;
            viewPortHeight = this.m_Content_RectTransform.parent.GetComponent<RectTransform>().sizeDelta.y;
            infoPanelRectTransform = m_ZBInfoPanel_GameObject.transform.GetComponent<RectTransform>();
            
            // The callback runs later; until then itemHeight is 0 and the prefab is null, which
            // InitScrollInfo handles by loading again.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(itemTalnotiaZBResult_path, typeof(GameObject), (obj) =>
            {
                if (obj == null)
                {
                    return;
                }

                itemTalnotiaZBResult_prefab = obj as GameObject;
                itemHeight = itemTalnotiaZBResult_prefab.GetComponent<RectTransform>().rect.height;
            });

            // The ScoringTable components are added at runtime, then each one's InitUi sets it up
            // before SetData is called.
            scoringTable = m_ScoringTable_GameObject.AddComponent<ScoringTable>();
            infoScoringTable = m_InfoScoringTable_GameObject.AddComponent<ScoringTable>();
            scoringTable.InitUi();
            infoScoringTable.InitUi();
        }

        private void RefreshCDK()
        {
            // Same text choice as in InitView, repeated when the UI_CANJU_LIVE_CDK_UPDATE event
            // fires.
            m_ExchangeCode_Text.text = Singleton<CanjuLiveMgr>.Instance.CurAnchorInfo != null
                ? Singleton<CanjuLiveMgr>.Instance.CurAnchorInfo.exchangeCode
                : "主播控件";
        }
        
        public void SetView()
        {
            // Sets the button's anchored x to half the root's width and keeps its current y.
            m_Button_RectTransform.anchoredPosition = new Vector2(this.rectTransform.rect.width / 2,
                m_Button_RectTransform.anchoredPosition.y);
            // Zero scale at the button's position lets the open animation grow the panel out of
            // the button.
            infoPanelRectTransform.localScale = Vector3.zero;
            infoPanelRectTransform.localPosition = m_Button_RectTransform.localPosition;
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // The base handler runs even when HasBeenClicked then causes this method to return.
            base.OnButtonClick(mButton);

            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch ((MButtonEventID) mButton.eventID)
            {
                case MButtonEventID._Button:
                    if (!isDrag)
                    {
                        m_closeBg_GameObject.SetActiveEx(true);
                        // The panel is activated before the tween, so the activeSelf check in
                        // RefreshInfoPanel passes when the move completes.
                        m_ZBInfoPanel_GameObject.SetActiveEx(true);
                        // Scale and move run together for 0.2 s; the list is refreshed only after
                        // the move finishes.
                        infoPanelRectTransform.DOScale(Vector2.one, 0.2f);
                        infoPanelRectTransform.DOLocalMove(Vector2.zero, 0.2f)
                            .OnComplete(() => { RefreshInfoPanel(); });
                    }

                    break;
                case MButtonEventID._closeBg:
                    m_closeBg_GameObject.SetActiveEx(false);
                    // The reverse animation goes back to the button's current position. The panel
                    // is deactivated only when its scale reaches zero, so it stays visible while
                    // it shrinks.
                    infoPanelRectTransform.DOLocalMove(m_Button_RectTransform.localPosition, 0.2f);
                    infoPanelRectTransform.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
                        {
                            m_ZBInfoPanel_GameObject.SetActiveEx(false);
                        }
                    );
                    break;
                case MButtonEventID._ResetBtn:
                    // A reset is requested only when the list has at least one item object;
                    // otherwise a tip is shown. The view clears itself in ResetInfoPanel when
                    // UI_TYZB_RESETINFO fires.
                    if (this.m_Content_RectTransform.childCount != 0)
                    {
                        MonoSingleton<TalnotiaZBControlMgr>.Instance.SendReqResetRecordInfo();
                    }
                    else
                    {
                        GameCommon.ShowTips("当前没有可重置的数据");
                    }
                    break;
                default:
                    break;
            }
        }

        public void OnBeginDrag(GameObject go, PointerEventData eventData)
        {
            isDrag = true;
            // Saves the button's start position and the pointer's start point in the root's local
            // space; OnDrag offsets from both.
            originalPosition = m_Button_RectTransform.localPosition;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                rectTransform,
                eventData.position, // 获取鼠标位置
                eventData.pressEventCamera,
                out localMousePos // 计算得出的鼠标位置
            );
        }

        public void OnDrag(GameObject go, PointerEventData eventData)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                rectTransform,
                eventData.position, // 获取鼠标位置
                MonoSingleton<DDZUIMgr>.Instance.uicamera,
                out Vector2 localPos // 计算得出的鼠标位置
            );
            Vector3 deltaPos = localPos - localMousePos; // 鼠标移动远离 10 的距离   =  点击物体（20）距离（10）  + 移动的距离（20）
            // For example, a button at (200,300) with the pointer moving from (100,50) to (130,40)
            // gives a delta of (30,-10), so the button moves to (230,290).
            Vector3 pos = originalPosition + deltaPos;
            m_Button_RectTransform.localPosition = pos;
            // 限制x轴移动范围
            if (m_Button_RectTransform.anchoredPosition.x - m_Button_RectTransform.rect.width / 2 < 0)
            {
                // Clamps the left edge at 0: a 120-wide button is set to x=60. The else branch
                // clamps the right edge: with a root 1080 wide, the same button is set to x=1020.
                m_Button_RectTransform.anchoredPosition = new Vector2(
                    m_Button_RectTransform.rect.width / 2,
                    m_Button_RectTransform.anchoredPosition.y);
            }
            else if (m_Button_RectTransform.anchoredPosition.x + m_Button_RectTransform.rect.width / 2 >
                     rectTransform.rect.width)
            {
                m_Button_RectTransform.anchoredPosition = new Vector2(
                    rectTransform.rect.width - m_Button_RectTransform.rect.width / 2,
                    m_Button_RectTransform.anchoredPosition.y);
            }

            // 限制y轴移动范围
            if (m_Button_RectTransform.anchoredPosition.y - m_Button_RectTransform.rect.height / 2 < 0)
            {
                // Same clamp on y: a 120-tall button stays between y=60 and the root height minus
                // 60.
                m_Button_RectTransform.anchoredPosition = new Vector2(m_Button_RectTransform.anchoredPosition.x,
                    m_Button_RectTransform.rect.height / 2);
            }
            else if (m_Button_RectTransform.anchoredPosition.y + m_Button_RectTransform.rect.height / 2 >
                     rectTransform.rect.height)
            {
                m_Button_RectTransform.anchoredPosition = new Vector2(m_Button_RectTransform.anchoredPosition.x,
                    rectTransform.rect.height - m_Button_RectTransform.rect.height / 2);
            }
        }

        public void OnEndDrag(GameObject go, PointerEventData eventData)
        {
            isDrag = false;
            // Moves the collapsed panel to the button's new spot, so the next open and close
            // animate from and to it.
            infoPanelRectTransform.localPosition = m_Button_RectTransform.localPosition;
        }

        public void RefreshInfoPanel()
        {
            // With no records yet, nothing is shown and another request is sent.
            if (MonoSingleton<TalnotiaZBControlMgr>.Instance.GetRecordInfo() != null)
            {
                infoCount = MonoSingleton<TalnotiaZBControlMgr>.Instance.GetRecordInfo().Count;

                scoringTable.SetData(MonoSingleton<TalnotiaZBControlMgr>.Instance.GetScore(true),
                    MonoSingleton<TalnotiaZBControlMgr>.Instance.GetScore(false));
                infoScoringTable.SetData(MonoSingleton<TalnotiaZBControlMgr>.Instance.GetScore(true),
                    MonoSingleton<TalnotiaZBControlMgr>.Instance.GetScore(false));

                // For example, 3 of 10 tasks gives a slider value of 0.3 and the label "3/10".
                this.m_Slider.value = MonoSingleton<TalnotiaZBControlMgr>.Instance.GetCurrentTask() /
                                      (float)MonoSingleton<TalnotiaZBControlMgr>.Instance.GetTotalTask();
                this.m_NumText_Text.text =
                    $"{MonoSingleton<TalnotiaZBControlMgr>.Instance.GetCurrentTask()}/{MonoSingleton<TalnotiaZBControlMgr>.Instance.GetTotalTask()}";

                // While the panel is hidden, only the tables and progress update; the list waits
                // until the panel opens.
                if (m_ZBInfoPanel_GameObject.activeSelf)
                {
                    // When the manager flags new data, the list is rebuilt and the flag is
                    // cleared; otherwise the existing children are rebound to records 0 and up,
                    // and the list scrolls to the top.
                    if (MonoSingleton<TalnotiaZBControlMgr>.Instance.isRefreshed)
                    {
                        InitScrollInfo();
                        MonoSingleton<TalnotiaZBControlMgr>.Instance.isRefreshed = false;
                    }
                    else
                    {
                        var tempInfoCount = CommonTools.MathMin(infoCount, showCount);
                        for (int i = 0; i < tempInfoCount; i++)
                        {
                            var item = m_Content_RectTransform.GetChild(i).GetComponent<ItemTalnotiaZBresult>();
                            var info = MonoSingleton<TalnotiaZBControlMgr>.Instance.GetRecordInfo()[i];
                            item.SetData(info, i);
                        }

                        this.m_ScorllRoot_ScrollRect.verticalNormalizedPosition = 1;
                        LayoutRebuilder.MarkLayoutForRebuild(m_Content_RectTransform);
                    }
                }
            }
            else
            {
                MonoSingleton<TalnotiaZBControlMgr>.Instance.SendReqRecordInfo();
            }
        }

        public void InitScrollInfo()
        {
            // Without the prefab, this method loads it, calls itself again from the callback, and
            // shows nothing until then.
            if (itemTalnotiaZBResult_prefab == null)
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(itemTalnotiaZBResult_path, typeof(GameObject), (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }

                    itemTalnotiaZBResult_prefab = obj as GameObject;
                    itemHeight = itemTalnotiaZBResult_prefab.GetComponent<RectTransform>().rect.height;
                    InitScrollInfo();
                });
                return;
            }

            // An empty record set shows the no-result object and leaves any existing children in
            // place.
            if (infoCount == 0)
            {
                m_NoResultInfo_GameObject.SetActiveEx(true);
                return;
            }

            m_NoResultInfo_GameObject.SetActiveEx(false);

            // Item objects are created only up to min(infoCount, 5); indices beyond the current
            // child count get new instances.
            var tempInfoCount = CommonTools.MathMin(infoCount, showCount);
            for (int i = 0; i < tempInfoCount; i++)
            {
                if (i >= m_Content_RectTransform.childCount)
                {
                    var itemGo = GameObject.Instantiate(itemTalnotiaZBResult_prefab, m_Content_RectTransform);
                    itemGo.transform.localScale = Vector3.one;
                    // Each new item is tracked in loopItems so that ScrollValueChange can recycle
                    // it.
                    var item = itemGo.AddComponent<ItemTalnotiaZBresult>();
                    
                    // 添加item自己 后面要用到它的索引
                    loopItems.Add(item);
                    item.InitUi();
                }

                {
                    var temp = m_Content_RectTransform.GetChild(i).GetComponent<ItemTalnotiaZBresult>();
                    if (i < infoCount)
                    {
                        var info = MonoSingleton<TalnotiaZBControlMgr>.Instance.GetRecordInfo()[i];
                        temp.SetData(info, i);
                    }
                }
            }

            // The height covers all records, not only the instantiated ones. For example, 12
            // records with itemHeight 100 and spacing 10 give 12*100 + 13*10 = 1330.
            m_Content_RectTransform.sizeDelta = new Vector2(m_Content_RectTransform.sizeDelta.x,
                infoCount * itemHeight + (infoCount + 1) * itemSpacingHeight);
            this.m_ScorllRoot_ScrollRect.verticalNormalizedPosition = 1;
            LayoutRebuilder.MarkLayoutForRebuild(m_Content_RectTransform);
        }

        public void ScrollValueChange(Vector2 value)
        {
            var childCount = loopItems.Count;
            for (int i = 0; i < childCount; i++)
            {
                var item = loopItems[i];
                // The item's y in viewport terms: its local y plus the content's scroll offset.
                var positionY = item.transform.localPosition.y + m_Content_RectTransform.anchoredPosition.y;
                var itemIndex = item.GetIndex();
                // A falling normalized position means the list is moving toward its bottom.
                if (value.y - oldPositionY < 0) //向下滑
                {
                    //上边界
                    if (positionY > itemHeight)
                    {
                        // An item that has gone more than one item height above the top jumps down
                        // showCount rows and shows the record showCount later. For example, with
                        // height 100 and spacing 10 it moves 550 down and index 0 becomes index 5.
                        var temp = itemIndex + showCount;
                        // Only indices from 0 to infoCount-1 are used; otherwise the item is left
                        // where it is.
                        if (temp >= 0 && temp <= infoCount - 1)
                        {
                            item.transform.localPosition =
                                new Vector3(item.transform.localPosition.x,
                                    item.transform.localPosition.y -
                                    showCount * (itemHeight + itemSpacingHeight), 0);
                            var info = MonoSingleton<TalnotiaZBControlMgr>.Instance.GetRecordInfo()[temp];
                            item.SetData(info, temp);
                        }
                    }
                }
                else //向上滑
                {
                    //下边界
                    if (positionY < -viewPortHeight - itemHeight)
                    {
                        // Mirror case: an item below the viewport bottom by more than an item
                        // height jumps up showCount rows and shows the record showCount earlier.
                        var temp = itemIndex - showCount;
                        if (temp >= 0 && temp <= infoCount - 1)
                        {
                            item.transform.localPosition =
                                new Vector3(item.transform.localPosition.x,
                                    item.transform.localPosition.y +
                                    showCount * (itemHeight + itemSpacingHeight), 0);
                            var info = MonoSingleton<TalnotiaZBControlMgr>.Instance.GetRecordInfo()[temp];
                            item.SetData(info, temp);
                        }
                    }
                }
            }

            // Saved so the next call can tell the scroll direction.
            oldPositionY = value.y;
        }

        public void ResetInfoPanel()
        {
            // Clears the tracked items and the count, and destroys every list child; Unity's
            // Destroy completes at the end of the frame, so childCount stays fixed during the
            // loop.
            loopItems.Clear();
            infoCount = 0;
            for(int i = 0; i < m_Content_RectTransform.childCount; i++)
            {
                GameObject.Destroy(m_Content_RectTransform.GetChild(i).gameObject);
            }
            m_NoResultInfo_GameObject.SetActiveEx(true);
            scoringTable.SetData(0, 0);
            infoScoringTable.SetData(0, 0);
            // Zeroes the content size, width included, and returns the scroll to the top.
            m_Content_RectTransform.sizeDelta = Vector2.zero;
            this.m_ScorllRoot_ScrollRect.verticalNormalizedPosition = 1;
        }
        
        /// <summary>
        /// 改变开播关播状态
        /// </summary>
        private void RefreshLiveState()
        {
            // Maps on to 1 and off to 2. The window is opened or closed to match, and the same
            // value is sent to LiveStreamingMgr with false as the second argument.
            int isOn = MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn ? 1 : 2;
            //界面开启 
            if (isOn == 1)
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITalnotiaZBControl>())
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITalnotiaZBControl>();
            }
            else
            {
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITalnotiaZBControl>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITalnotiaZBControl>();
                }
            }

            MonoSingleton<LiveStreamingMgr>.Instance.SendMsgStartLiveo(isOn, false);
        }
    }
}
