/*
 * Drives the homepage window for the current anchor held by AnchorGameRecordMgr. It shows the
 * avatar, name and follow toggle, builds a drop-down of play-mode filters, and feeds a round list
 * that reloads whenever a filter is picked. Awake wires the filter rows and button clicks. Every
 * OnEnable re-selects a play mode, which runs FilterItem.OnValueChanged, filters the manager's
 * rounds and reloads the list through onSelect. The manager's selectPlaymode is the shared state:
 * -1 means no row is selected, so the next row turned on always triggers filtering. The refresh
 * button requests the round list again and locks itself for five seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class AnchorHomepage : UIAniBaseView
    {

        /// <summary>
        /// Values compared against MButton.eventID in OnButtonClick; a button is handled only if
        /// its eventID matches one of these.
        /// </summary>
        private enum MButtonEventID
        {
            btnClose = 1,
            btnRefresh = 2

        }

        #region 属性变量control

		public Text m_txt_title_Text;
		public RawImage m_head_RawImage;
		public Text m_name_Text;
		public Toggle m_favor_Toggle;
		public Toggle m_filter_Toggle;
		public AnchorHomepageList m_lisAnchor_AnchorHomepageList;
		public GameObject m_notRefresh_GameObject;

        private List<MButton> ButtonList = new List<MButton>(); //=> UI Element.

        #endregion
        /// <summary>
        /// Timer that re-enables the refresh button five seconds after a refresh; kept so OnDestroy
        /// can pass it to Timer.DestroyTimer.
        /// </summary>
        private TimeEvent timeEvent;
        // 收藏开关组 on是红 off是白
        GameObject favoron;
        GameObject favoroff;
        // 牌局筛选
        Text filterTxt;
        ScrollRect filterScroll;
        Transform filterContainer;
        Transform filterItem;
        /// <summary>
        /// One entry per play mode, in the same order as filterPlaymodes, so an entry's position
        /// equals its index and selectPlaymode can index this list directly.
        /// </summary>
        List<FilterItem> filterItems = new List<FilterItem>();

        #region 通用框架UI

        public override void initView()
        {
            base.initView();
            //用于ui赋值
            InitUi();
        }

        /// <summary>
        /// After Reset, successive CurrentObject calls fill the fields one at a time, so the
        /// assignment order must match the order the components are stored in; swapping two lines
        /// gives fields the wrong objects, or null from the as casts.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents UIRC = gameObject.GetComponent<UIRuntimeComponents>();
            UIRC.Reset();
			m_txt_title_Text = UIRC.CurrentObject() as Text;
			m_head_RawImage = UIRC.CurrentObject() as RawImage;
			m_name_Text = UIRC.CurrentObject() as Text;
			m_favor_Toggle = UIRC.CurrentObject() as Toggle;
			m_filter_Toggle = UIRC.CurrentObject() as Toggle;
			m_lisAnchor_AnchorHomepageList = UIRC.CurrentObject() as AnchorHomepageList;
			m_notRefresh_GameObject = UIRC.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Takes the button list from UIRuntimeComponents and routes every button's clicks to
        /// OnButtonClick; buttons already in ButtonList are not added again.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents UIRC = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = UIRC.ButtonList;

            #region 通用UIbutton
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
            #endregion
        }

        /// <summary>
        /// Walks backwards because RemoveButtonListener removes each button from ButtonList during
        /// the loop; a forward walk would skip entries.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// The button's existing listeners are removed first, so OnButtonClick ends up as its only
        /// handler however often this is called.
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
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

        /// <summary>
        /// InitView reads m_favor_Toggle, m_filter_Toggle and the other m_ fields, so they must
        /// already be assigned when Awake runs.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }


        //设置窗口

        protected override void OnEnable()
        {
            // SetView runs on every enable, so each time the window is shown a filter row is
            // re-selected and the list reloaded.
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }
        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            Timer.DestroyTimer(timeEvent, false);
        }

        public override void OnAddListener()
        {

        }
        public override void OnRemoveListener()
        {

        }
        #endregion
        /// <summary>
        /// Builds the play-mode filter: the container is sized to fit all rows, and one row is
        /// cloned from the _filterItem template per entry in filterPlaymodes. Each row's onSelect
        /// reloads the list, turns the filter toggle off (which hides the scroll through
        /// OnFilterChanged) and shows the chosen mode's name. InitData runs last, after the filter
        /// listeners are in place.
        /// </summary>
        public void InitView()
        {
            favoron = m_favor_Toggle.transform.GetChild(0).gameObject;
            favoroff = m_favor_Toggle.transform.GetChild(1).gameObject;
            m_favor_Toggle.onValueChanged.AddListener(OnFavorChanged);

            // 牌局筛选
            filterTxt = m_filter_Toggle.transform.Find("text").GetComponent<Text>();
            filterScroll = m_filter_Toggle.transform.Find("scroll").GetComponent<ScrollRect>();
            filterContainer = m_filter_Toggle.transform.Find("scroll/container");
            filterItem = m_filter_Toggle.transform.Find("scroll/_filterItem");
            // Container height is row height times the number of play modes, e.g. 80-high rows and
            // 4 modes give 320, so every row fits.
            float y = ((RectTransform)filterItem).sizeDelta.y * AnchorGameRecordMgr.Instance.filterPlaymodes.Length;
            RectTransform rectTransform = filterContainer as RectTransform;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, y);
            for (int i = 0; i < AnchorGameRecordMgr.Instance.filterPlaymodes.Length; i++)
            {
                Transform item = Instantiate<Transform>(filterItem, filterContainer);
                item.gameObject.SetActive(true);
                FilterItem fItem = new FilterItem(item, i);
                // fItem is declared inside the loop, so each lambda captures its own row and reads
                // that row's index.
                fItem.onSelect = () =>
                {
                    m_lisAnchor_AnchorHomepageList.ReloadData();
                    m_filter_Toggle.isOn = false;
                    filterTxt.text = AnchorGameRecordMgr.Instance.filterPlaymodes[fItem.index];
                };
                filterItems.Add(fItem);
            }
            m_filter_Toggle.onValueChanged.AddListener(OnFilterChanged);

            InitData();
        }

        /// <summary>
        /// Uses the stored selectPlaymode, or 0 when it is -1, then resets the stored value to -1.
        /// Turning the row off and then on forces a real change, since a Unity Toggle raises
        /// onValueChanged only when its value differs. With selectPlaymode at -1, OnValueChanged
        /// sees a new index, filters and calls onSelect. E.g. stored 2: it becomes -1, row 2 turns
        /// on, and it becomes 2 again. N is then set to the full round count.
        /// </summary>
        public void SetView()
        {
            int playmode = AnchorGameRecordMgr.Instance.selectPlaymode < 0 ? 0 : AnchorGameRecordMgr.Instance.selectPlaymode;
            AnchorGameRecordMgr.Instance.selectPlaymode = -1;
            filterItems[playmode].IsOn = false;
            filterItems[playmode].IsOn = true;
            // 主播战绩红点
            AnchorGameRecordMgr.Instance.currAnchor.N = AnchorGameRecordMgr.Instance.AnchorReplayRoundlist.Count;
        }

        /// <summary>
        /// Ignores null buttons and clicks that HasBeenClicked reports, then dispatches on eventID.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            base.OnButtonClick(mButton);
            #region 通用UIbutton

            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            #endregion
            if (mButton.eventID == (int)MButtonEventID.btnClose)
            {
                // Closing is blocked while ReplayManager reports a replay in progress.
                if (MonoSingleton<ReplayManager>.Instance.isReplay)
                {
                    return;
                }
                // With the saved position at 0 and no selection, the next open starts at the top
                // of the list with the first play mode.
                AnchorGameRecordMgr.Instance.anchorReplayRoundListScrollPos = 0f;
                AnchorGameRecordMgr.Instance.selectPlaymode = -1;
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<AnchorHomepage>(true, null);
                EventCenter.Instance.SendEvent(UIEventType.UI_ANCHORGAMERECORD_REFRESH);
            }
            else if(mButton.eventID == (int)MButtonEventID.btnRefresh)
            {
                // Hides the filter drop-down, scrolls it back to the top, clears the selection and
                // asks for the anchor's rounds again.
                filterScroll.gameObject.SetActive(false);
                filterScroll.verticalNormalizedPosition = 1;
                // selectPlaymode is -1 after a previous refresh, when no item is selected and none
                // needs turning off.
                if (AnchorGameRecordMgr.Instance.selectPlaymode >= 0)
                {
                    filterItems[AnchorGameRecordMgr.Instance.selectPlaymode].IsOn = false;
                }
                AnchorGameRecordMgr.Instance.selectPlaymode = -1;
                AnchorGameRecordMgr.Instance.SendAnchorReplayRoundListVo(AnchorGameRecordMgr.Instance.currAnchor.anchorUid);

                // The notRefresh object is shown and the button disabled until the five-second
                // timer callback reverses both.
                m_notRefresh_GameObject.SetActive(true);
                mButton.interactable = false;
                timeEvent = Timer.DelayCallBack(5f, _ =>
                {
                    m_notRefresh_GameObject.SetActive(false);
                    mButton.interactable = true;
                });
            }
        }

        /// <summary>
        /// Setting m_favor_Toggle.isOn to the stored follow flag sends no follow request, because
        /// OnFavorChanged sends only when the value differs from currAnchor.follow.
        /// </summary>
        private void InitData()
        {
            var anchor = AnchorGameRecordMgr.Instance.currAnchor;
            m_head_RawImage.GetComponent<URLRawImage>().ImgUrl = anchor.avatar;
            m_name_Text.text = anchor.nickname;
            m_favor_Toggle.isOn = anchor.follow;
        }

        /// <summary>
        /// The red and white images always follow the toggle. currAnchor.follow is updated, the
        /// follow request sent and a tracking event recorded only when the toggle disagrees with
        /// the stored flag.
        /// </summary>
        void OnFavorChanged(bool isOn)
        {
            favoron.SetActive(isOn);
            favoroff.SetActive(!isOn);
            
            if(isOn != AnchorGameRecordMgr.Instance.currAnchor.follow)
            {
                AnchorGameRecordMgr.Instance.currAnchor.follow = isOn;
                AnchorGameRecordMgr.Instance.SendAnchorReplayFollowVo(AnchorGameRecordMgr.Instance.currAnchor.anchorUid, isOn);
                string[] obj = { "card1", isOn ? "follow" : "unfollow", "card2",
                UserData.Instance.userName, "card3", AnchorGameRecordMgr.Instance.currAnchor.nickname  };
                MonoSingleton<ReplayManager>.Instance.Track(obj);
            }    
        }

        /// <summary>
        /// The filter drop-down is visible exactly while m_filter_Toggle is on; onSelect turns the
        /// toggle off, which hides it again.
        /// </summary>
        void OnFilterChanged(bool isOn)
        {
            filterScroll.gameObject.SetActive(isOn);
        }

        void FilterByPlaymode(int playmode)
        {
            AnchorGameRecordMgr.Instance.FilterAnchorRoundByPlaymode(playmode);
            m_lisAnchor_AnchorHomepageList.ReloadData();
        }

        /// <summary>
        /// Wraps one cloned filter row: its Toggle, the plain and highlighted name labels and the
        /// select highlight. index is the row's position in filterPlaymodes and is the value
        /// written to selectPlaymode.
        /// </summary>
        public class FilterItem
        {
            Transform transform;
            // 未选中
            Toggle toggle;
            Text name;
            // 选中
            Text nameSelect;
            GameObject select;

            public bool IsOn
            {
                get
                {
                    return toggle.isOn;
                }
                set
                {
                    toggle.isOn = value;
                }
            }

            public Action onSelect;
            public int index;

            public FilterItem(Transform item, int filterIndex)
            {
                index = filterIndex;
                transform = item;

                toggle = item.GetComponent<Toggle>();
                toggle.onValueChanged.AddListener(OnValueChanged);
                name = item.Find("_name").GetComponent<Text>();
                nameSelect = item.Find("select/_nameSelect").GetComponent<Text>();
                select = item.Find("select").gameObject;

                SetData(AnchorGameRecordMgr.Instance.filterPlaymodes[index]);
            }

            void SetData(string _name)
            {
                name.text = _name;
                nameSelect.text = _name;
            }

            /// <summary>
            /// The highlight follows the toggle. Turning a row on filters only when its index
            /// differs from selectPlaymode, so re-selecting the current mode just shows the
            /// highlight. onSelect may be null, hence the ?. call.
            /// </summary>
            void OnValueChanged(bool isOn)
            {
                select.SetActive(isOn);
                if (isOn && AnchorGameRecordMgr.Instance.selectPlaymode != index)
                {
                    AnchorGameRecordMgr.Instance.selectPlaymode = index;
                    AnchorGameRecordMgr.Instance.FilterAnchorRoundByPlaymode(index);
                    onSelect?.Invoke();
                }

            }

        }

    }

}
