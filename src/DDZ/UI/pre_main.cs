/*
 * Drives the peak race main page: six day tiles, a final star slot and four buttons. On Awake it
 * binds its objects, fills each day tile from PeakRaceMgr.Instance.peakMatchInfo, sets the star
 * slot by the current day, and hooks every button in the runtime component's list to
 * OnButtonClick. On a tile, the current day's selected look can show an anchor avatar. A click is
 * dispatched by event ID to a main tab switch through EventCenter, a reward info request, or one
 * of two ranking windows. Buttons are unhooked again in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class pre_main : DDZMonoBehaviour
    {
        public Text m_txt_tip_Text;
        public GameObject m_userItem1_GameObject;
        public GameObject m_userItem2_GameObject;
        public GameObject m_userItem3_GameObject;
        public GameObject m_userItem4_GameObject;
        public GameObject m_userItem5_GameObject;
        public GameObject m_userItem6_GameObject;
        public GameObject m_star_rest_GameObject;
        public GameObject m_star_fight_GameObject;
        public URLRawImage m_star_avatar_URLRawImage;
        /// <summary>
        /// Replaced in RegisterButton by the runtime component's own list object, so removals here
        /// and the final Clear also empty that shared list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Values must match the eventID set on each MButton; OnButtonClick casts the integer ID to
        /// this enum, and an ID with no member falls to default and does nothing.
        /// </summary>
        private enum MButtonEventID : int
        {
            btn_enter = 1,
            btn_reward = 2,
            btn_anchor_rank = 3,
            btn_fans_rank = 4,
        }


        //所有控件初始化方法,请预先用UI Brush自动生成需要的UI控件名称静态声明和初始化方法;注意UI Brush默认生成为Private方法，使用是请修改为此处的Public方法
        public void InitUi()
        {

            // Reset rewinds the component, then each CurrentObject call yields the next bound
            // object, so these assignments must keep the component's stored order; a type mismatch
            // leaves the field null because of the as cast.
            UIRuntimeComponents runtimeData = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeData.Reset();
            this.m_txt_tip_Text = runtimeData.CurrentObject() as Text;
            this.m_userItem1_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_userItem2_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_userItem3_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_userItem4_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_userItem5_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_userItem6_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_star_rest_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_star_fight_GameObject = runtimeData.CurrentObject() as GameObject;
            this.m_star_avatar_URLRawImage = runtimeData.CurrentObject() as URLRawImage;
        }

        /// <summary>
        /// 引用并注册点击事件处理
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeData = this.gameObject.GetComponent<UIRuntimeComponents>();

            // Shares the component's list instead of copying it, so AddButtonListener finds each
            // button already present and only rewires its listener.
            this.ButtonList = runtimeData.ButtonList;

            int i = 0;
            int count = this.ButtonList.Count;
            for (i = count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.AddButtonListener(mButton);
            }

        }

        /// <summary>
        /// 卸载并注销点击事件处理
        /// </summary>
        private void UnRegisterButton()
        {
            int i = 0;
            int count = this.ButtonList.Count;
            // Iterating backwards keeps the remaining indices valid, because RemoveButtonListener
            // removes each button from this same list while the loop runs.
            for (i = count - 1; i >= 0; i--)
            {
                MButton mButton = this.ButtonList[i];
                this.RemoveButtonListener(mButton);
            }

            // The loop has already removed every entry; TrimExcess then releases the capacity of
            // the list shared with the runtime component.
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        /// <summary>
        /// 为一个按键增加事件监听
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Keeps each button in the list only once, which matters because List.Remove in
                // RemoveButtonListener drops only the first match.
                if (!(this.ButtonList.Contains(mButton)))
                {
                    this.ButtonList.Add(mButton);
                }

                /*预先移除所有可能之前加入的监听回调,防止一个事件多个回调*/
                mButton.RemoveAllListeners();
                // OnButtonClick receives the clicked MButton and dispatches on its eventID.
                mButton.AddListener(OnButtonClick);
            }
        }

        /// <summary>
        /// 为一个按键移除事件监听
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears every listener added to onClick through code, not just OnButtonClick.
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        public void OnButtonClick(MButton mButton)
        {
            // Ignores a null sender and any click for which HasBeenClicked returns true.
            if (mButton == null || mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID enumEventID = (MButtonEventID)mButton.eventID;
            switch (enumEventID)
            {
                case MButtonEventID.btn_enter:
                    GameCommon.ColorDebug("devnote say btn_enter");
                    // The tab that opens depends on today's rank result; see JumpTo.
                    JumpTo();
                    break;
                case MButtonEventID.btn_reward:
                    GameCommon.ColorDebug("devnote say btn_reward");
                    // Only sends the reward info request; no window is opened here.
                    PeakRaceMgr.Instance.SendPeakMatchRewardsInfo();
                    break;
                case MButtonEventID.btn_anchor_rank:
                    GameCommon.ColorDebug("devnote say btn_anchor_rank");
                    DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIPeakRaceRankingListView>(null, null);
                    break;
                case MButtonEventID.btn_fans_rank:
                    GameCommon.ColorDebug("devnote say btn_fans_rank");
                    DDZ.UI.DDZUIMgr.Instance.OpenWindow<UIPeakRaceFanListView>(null, null);
                    break;
                default:
                    break;
            }
        }

        protected void Awake()
        {
            // InitUi must run before InitView, which reads the bound day tile and star fields.
            this.InitUi();
            this.InitView();
            this.RegisterButton();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {

        }

        protected void OnDisable()
        {

        }

        protected void OnDestroy()
        {
            // Buttons are unhooked only on destroy; disabling the object leaves their listeners
            // attached.
            this.UnRegisterButton();
        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        /// <summary>
        /// Day tiles in day order; a tile's position is the zero-based day index that ShowUserUI
        /// uses for both the label and peakAnchorAvatarList.
        /// </summary>
        public List<GameObject> _userItemList = new List<GameObject>();

        /// <summary>
        /// Appends to the list, so each call adds six more entries; Awake calls it once, before the
        /// tiles are drawn by index.
        /// </summary>
        public void InitView()
        {
            _userItemList.Add(this.m_userItem1_GameObject);
            _userItemList.Add(this.m_userItem2_GameObject);
            _userItemList.Add(this.m_userItem3_GameObject);
            _userItemList.Add(this.m_userItem4_GameObject);
            _userItemList.Add(this.m_userItem5_GameObject);
            _userItemList.Add(this.m_userItem6_GameObject);

            for (int i = 0; i < _userItemList.Count; i++)
            {
                ShowUserUI(i);
            }

            UpdateSuperStar();
        }

        public void SetView()
        {
        }

        private void ShowUserUI(int index)
        {
            // An index of six or more logs and returns without touching any tile.
            if (index >= _userItemList.Count)
            {
                GameCommon.ColorDebug("devnote say 数据索引错误");
                return;
            }

            // Each tile carries its own runtime component, read in the fixed order normal,
            // selected, avatar, normal text, selected text.
            UIRuntimeComponents runtimeData = _userItemList[index].GetComponent<UIRuntimeComponents>();
            runtimeData.Reset();
            GameObject m_normal = runtimeData.CurrentObject() as GameObject;
            GameObject m_selected = runtimeData.CurrentObject() as GameObject;
            URLRawImage m_selectedAvatar_URLRawImage = runtimeData.CurrentObject() as URLRawImage;
            Text m_normalTxt_Text = runtimeData.CurrentObject() as Text;
            Text m_selectedTxt_Text = runtimeData.CurrentObject() as Text;

            // Default look before match data is applied: normal shown, selected hidden. This is
            // what remains when peakMatchInfo is null.
            GameObjectEx.SetActiveEx(m_normal, true);
            GameObjectEx.SetActiveEx(m_selected, false);

            // Indexes 0 to 5 map to the labels for days one to six; the same text goes on both the
            // normal and selected variants.
            string dayTxt = "";
            if (index == 0)
            {
                dayTxt = "第一天";
            }
            else if (index == 1)
            {
                dayTxt = "第二天";
            }
            else if (index == 2)
            {
                dayTxt = "第三天";
            }
            else if (index == 3)
            {
                dayTxt = "第四天";
            }
            else if (index == 4)
            {
                dayTxt = "第五天";
            }
            else if (index == 5)
            {
                dayTxt = "第六天";
            }

            m_normalTxt_Text.text = dayTxt;
            m_selectedTxt_Text.text = dayTxt;

            PeakMatchInfo data = PeakRaceMgr.Instance.peakMatchInfo;
            if (data == null)
            {
                return;
            }

            // currentDay is one-based: with currentDay 3, only index 2, the third tile, shows its
            // selected look. A currentDay of 0 or above 6 selects no tile.
            GameObjectEx.SetActiveEx(m_normal, index != data.currentDay - 1);
            GameObjectEx.SetActiveEx(m_selected, index == data.currentDay - 1);
            // The avatar shows for any tile whose entry in peakAnchorAvatarList is non-empty,
            // whether or not that tile is selected; an empty or null entry hides it.
            if (!string.IsNullOrEmpty(data.peakAnchorAvatarList[index]))
            {
                m_selectedAvatar_URLRawImage.imgSizeType = ImageSizeType.NativeSizeScale;
                m_selectedAvatar_URLRawImage.ImgUrl = data.peakAnchorAvatarList[index];
                GameObjectEx.SetActiveEx(m_selectedAvatar_URLRawImage.gameObject, true);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_selectedAvatar_URLRawImage.gameObject, false);
            }
        }

        private void UpdateSuperStar()
        {
            // Without match info the star objects are left as they were.
            PeakMatchInfo data = PeakRaceMgr.Instance.peakMatchInfo;
            if (data == null)
            {
                return;
            }

            // Days below 7 show the rest state; from day 7 the fight state shows; the avatar
            // appears only after day 7. For example, day 7 shows fight without an avatar, and day
            // 8 shows fight with the avatar from the seventh entry, index 6.
            int day = data.currentDay;
            GameObjectEx.SetActiveEx(m_star_rest_GameObject, day < 7);
            GameObjectEx.SetActiveEx(m_star_fight_GameObject, day >= 7);
            GameObjectEx.SetActiveEx(m_star_avatar_URLRawImage.gameObject, day > 7);
            if (day > 7)
            {
                m_star_avatar_URLRawImage.imgSizeType = ImageSizeType.NativeSizeScale;
                m_star_avatar_URLRawImage.ImgUrl = data.peakAnchorAvatarList[6];
            }
        }

        private void JumpTo()
        {
            // Sends tab value 2 when today's result reports a supported anchor, otherwise 1,
            // including when no result has arrived yet.
            PeakRaceTodayRankListResult result = PeakRaceMgr.Instance.peakRaceTodayRankListResult;
            if (result != null)
            {
                if (result.existSupportedAnchor)
                {
                    // Set before the event is sent, so the value is in place for whoever handles
                    // the tab change.
                    PeakRaceMgr.Instance.willShowAnchorTab = PeakRaceAnchorType.My;
                    EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_CHANGE_MAIN_TOGGLE, 2);
                }
                else
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_CHANGE_MAIN_TOGGLE, 1);
                }
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_CHANGE_MAIN_TOGGLE, 1);
            }
        }
    }
}
