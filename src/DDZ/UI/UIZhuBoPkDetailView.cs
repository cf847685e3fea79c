/*
 * Shows the live panel of a two-player coin contest. It reads the current AnchorInPkInfo from the
 * ZhuBoPkMgr singleton, splits its entries into the local user and the rival, and writes names,
 * avatars, coin totals, progress sliders, fire effects and a record list for each player. InitUi
 * binds the widget fields from UIRuntimeComponents, and RefreshView must only run after that
 * binding because it dereferences those fields. RefreshView runs once from Awake and again
 * whenever the EventCenter raises either contest update event, and each run restarts a real-time
 * countdown coroutine. Buttons come from the same UIRuntimeComponents and are routed to
 * OnButtonClick, which closes the window or asks the player to confirm before sending the concede
 * request.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using DDZ.UI;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIZhuBoPkDetailView : UIAniBaseView
    {
        /// <summary>
        /// Holds the buttons wired to OnButtonClick. RegisterButton replaces it with the list
        /// object owned by UIRuntimeComponents, so this empty list is only used until then.
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();

        //在此声明按钮id
        private enum MButtonEventID
        {
            /// <summary>
            /// OnButtonClick compares these values with MButton.eventID, so each one must equal the
            /// eventID set on its button. A button whose id matches none of them is ignored.
            /// </summary>
            btn_close = 1,
            btn_renshu = 2,
        }
        /// <summary>
        /// These widget references are filled by InitUi rather than by the Inspector, and they stay
        /// null until InitUi has run.
        /// </summary>
        [HideInInspector]
        public Text m_LeftWinText_Text;
		[HideInInspector]
		public Text m_RightWinText_Text;
		[HideInInspector]
		public Text m_LeftLoseText_Text;
		[HideInInspector]
		public Text m_RightLoseText_Text;
		[HideInInspector]
		public Text m_Goal_Text;
		[HideInInspector]
		public URLRawImage m_MyHead_URLRawImage;
		[HideInInspector]
		public URLRawImage m_EnemyHead_URLRawImage;
		[HideInInspector]
		public Slider m_SliderMe_Slider;
		[HideInInspector]
		public Slider m_SliderEnemy_Slider;
		[HideInInspector]
		public GameObject m_MyFire_GameObject;
		[HideInInspector]
		public GameObject m_EnemyFire_GameObject;
		[HideInInspector]
		public GameObject m_flag_GameObject;
		[HideInInspector]
		public Text m_EnemyName_Text;
		[HideInInspector]
		public Text m_MyName_Text;
		[HideInInspector]
		public Text m_MyCoin_Text;
		[HideInInspector]
		public Text m_EnemyCoin_Text;
		[HideInInspector]
		public Text m_LeftTime_Text;
		[HideInInspector]
		public Text m_PlayMode_Text;
		[HideInInspector]
		public Text m_PkMode_Text;
		[HideInInspector]
		public RectTransform m_qipaoEnemy_RectTransform;
		[HideInInspector]
		public RectTransform m_qipaoMe_RectTransform;
		[HideInInspector]
		public Text m_qipaoEnemyCoin_Text;
		[HideInInspector]
		public Text m_qipaoMyCoin_Text;
		[HideInInspector]
		public MScrollView m_LeftRecord_MScrollView;
		[HideInInspector]
		public MScrollView m_RightRecord_MScrollView;
		[HideInInspector]
		public GameObject m_ListInfoItem_GameObject;
		[HideInInspector]
		public GameObject m_btn_renshu_GameObject;
		[HideInInspector]
		public Text m_LeftHelpCoin_Text;
		[HideInInspector]
		public Text m_RightHelpCoin_Text;
		/// <summary>
		/// RefreshView dereferences the fields bound here, so they must be bound before InitView
		/// runs from Awake.
		/// </summary>
		public override void initView()
        {
            base.initView();

            //初始化
            InitUi();

        }
        public void InitUi()
        {
			UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
			// Reset rewinds the component, and each following CurrentObject call is taken as the
			// next stored object. The assignment order below must therefore match the stored
			// order. Inserting or removing one line shifts every later field, and an object of the
			// wrong type becomes null through the as cast.
			runtimeComponents.Reset();
			m_LeftWinText_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_RightWinText_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_LeftLoseText_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_RightLoseText_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_Goal_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_MyHead_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
			m_EnemyHead_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
			m_SliderMe_Slider = runtimeComponents.CurrentObject() as UnityEngine.UI.Slider;
			m_SliderEnemy_Slider = runtimeComponents.CurrentObject() as UnityEngine.UI.Slider;
			m_MyFire_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_EnemyFire_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_flag_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_EnemyName_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_MyName_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_MyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_EnemyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_LeftTime_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_PlayMode_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_PkMode_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_qipaoEnemy_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
			m_qipaoMe_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
			m_qipaoEnemyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_qipaoMyCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_LeftRecord_MScrollView = runtimeComponents.CurrentObject() as MScrollView;
			m_RightRecord_MScrollView = runtimeComponents.CurrentObject() as MScrollView;
			m_ListInfoItem_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_btn_renshu_GameObject = runtimeComponents.CurrentObject() as UnityEngine.GameObject;
			m_LeftHelpCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
			m_RightHelpCoin_Text = runtimeComponents.CurrentObject() as UnityEngine.UI.Text;
		}

        #region 按钮
        /// <summary>
        /// Adopts the component's own button list and hooks each button. Because ButtonList is now
        /// that same list, AddButtonListener's Contains check finds every button already present,
        /// so the list does not grow while it is walked.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            MButton mbutton;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                mbutton = ButtonList[i];
                AddButtonListener(mbutton);
            }
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        private void UnRegisterButton()
        {
            MButton mbutton;
            // Walks backwards because RemoveButtonListener removes the current button from
            // ButtonList, and a forward index would skip the entry that shifts into its place.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                mbutton = ButtonList[i];
                RemoveButtonListener(mbutton);
            }
            // ButtonList is the list object taken from UIRuntimeComponents in RegisterButton, so
            // clearing and trimming it here also empties the component's list.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        // 按钮监听
        /// <summary>
        /// 添加按钮监听
        /// </summary> 
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // A null button is ignored. RemoveAllListeners runs before AddListener so that
            // repeated calls for one button do not stack OnButtonClick handlers.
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

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            // Clears the button's onClick listeners and drops it from ButtonList. A null button is
            // ignored.
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion

        protected override void Awake()
        {
            base.Awake();

            // The first refresh happens before any button is registered, and it needs the widget
            // fields already bound.
            InitView();

            RegisterButton();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
            // Both the full and the partial update event run the same complete RefreshView.
            // Opening the login view closes this window.
            EventCenter.Instance.Register(UIEventType.UI_ZHUBOPKCONTROL_UPDATE, RefreshView);
            EventCenter.Instance.Register(UIEventType.UI_ZHUBOPKCONTROL_UPDATE_PARTIAL, RefreshView);
            EventCenter.Instance.Register(UIEventType.UI_OPEN_LOGINVIEW, Close);
        }

        public override void OnRemoveListener()
        {
            // Mirrors OnAddListener, so each event and handler pair registered there is removed
            // here.
            EventCenter.Instance.Unregister(UIEventType.UI_ZHUBOPKCONTROL_UPDATE, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.UI_ZHUBOPKCONTROL_UPDATE_PARTIAL, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.UI_OPEN_LOGINVIEW, Close);
        }

        private void Close()
        {
            // Closes through DDZUIMgr without raising the tip event that the close button raises.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkDetailView>();
        }

        private void InitView()
        {
            RefreshView();
        }

        private void RefreshView()
        {
            // The mode text and the concede button are set before the null check, so they update
            // even when no contest data exists yet. When AnchorInPkInfoResult is null, the rest of
            // the view keeps its previous content.
            m_PkMode_Text.text = MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1 ? "比赛模式：金币夺旗赛" : "比赛模式：金币竞速赛";
            m_btn_renshu_GameObject.SetActiveEx(MonoSingleton<ZhuBoPkMgr>.Instance.mode == 1);
            AnchorInPkInfo info = MonoSingleton<ZhuBoPkMgr>.Instance.AnchorInPkInfoResult;
            if (info != null)
            {
                // A running countdown is stopped before a new one starts from the manager's
                // pKLeftTime, so repeated refreshes do not leave two coroutines writing the time
                // text.
                if (countDown != null)
                    StopCoroutine(countDown);
                countDown = StartCoroutine(CountdownCoroutineRealtime(MonoSingleton<ZhuBoPkMgr>.Instance.pKLeftTime));
                m_PlayMode_Text.text = "比赛玩法：" + info.playMode;
                // An entry whose userId equals the local user's becomes myInfo, and any other
                // entry becomes rivalInfo; with several other entries, the last one wins. Both are
                // fields so that the record list callbacks can read them later.
                foreach (var item in info.anchorInfos)
                {
                    if (item.userId == UserData.Instance.userId)
                    {
                        myInfo = item;
                    }
                    else
                    {
                        rivalInfo = item;
                    }
                }
                if (myInfo != null && rivalInfo != null)
                {
                    float left, right;
                    string mycoin, rivalcoin;
                    // Each slider shows that side's share of the combined chips. Example: 300 and
                    // 100 give a total of 400 and slider values of 0.75 and 0.25. A negative side
                    // shows 0, and a side that is positive while the other is not is forced to 1.
                    // With -50 and 100 the total is 50, so right is 2 before being set to 1.
                    if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)//竞速赛
                    {
                        long total = myInfo.chips + rivalInfo.chips;
                        left = total == 0 || myInfo.chips < 0 ? 0 : myInfo.chips / (float)total;
                        right = total == 0 || rivalInfo.chips < 0 ? 0 : rivalInfo.chips / (float)total;
                        if (myInfo.chips <= 0 && rivalInfo.chips > 0)
                            right = 1;
                        if (myInfo.chips > 0 && rivalInfo.chips <= 0)
                            left = 1;
                        m_flag_GameObject.SetActiveEx(false);
                        // Ties count as leading, so equal totals show 领先 with a difference of 0.
                        m_Goal_Text.text = myInfo.chips >= rivalInfo.chips ? "领先" + GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips - rivalInfo.chips) : "落后" +
                            GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.chips - myInfo.chips);
                        m_SliderMe_Slider.value = left;
                        m_SliderEnemy_Slider.value = right;
                    }
                    else
                    {
                        // Each side is measured against info.flagGoal, and its slider receives
                        // half the ratio, so a side exactly at the goal fills its slider to 0.5.
                        // Example: a goal of 1000 and 600 chips give left 0.6 and a slider value
                        // of 0.3. Negative chips show 0.
                        left = myInfo.chips < 0 ? 0 : myInfo.chips / (float)info.flagGoal;
                        right = rivalInfo.chips < 0 ? 0 : rivalInfo.chips / (float)info.flagGoal;
                        m_flag_GameObject.SetActiveEx(true);
                        m_Goal_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(info.flagGoal);
                        m_SliderMe_Slider.value = left / 2;
                        m_SliderEnemy_Slider.value = right / 2;
                    }
                    mycoin = GameCommon.ConvertLongNum2DisplayStrNew(myInfo.chips);
                    rivalcoin = GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.chips);
                    m_MyName_Text.text = myInfo.name;
                    m_EnemyName_Text.text = rivalInfo.name;
                    m_qipaoMyCoin_Text.text = mycoin;
                    m_qipaoEnemyCoin_Text.text = rivalcoin;
                    m_MyCoin_Text.text = mycoin;
                    m_EnemyCoin_Text.text = rivalcoin;
                    m_MyHead_URLRawImage.ImgUrl = myInfo.pic;
                    m_EnemyHead_URLRawImage.ImgUrl = rivalInfo.pic;

                    // A positive total goes to the win text and zero or a negative total goes to
                    // the lose text. The other text is blanked, so only one of the two shows for
                    // each side.
                    if (myInfo.chips > 0)
                    {
                        m_LeftWinText_Text.text = "当前金流：" + mycoin;
                        m_LeftLoseText_Text.text = "";
                    }
                    else
                    {
                        m_LeftWinText_Text.text = "";
                        m_LeftLoseText_Text.text = "当前金流：" + mycoin;
                    }
                    if (rivalInfo.chips > 0)
                    {
                        m_RightWinText_Text.text = "当前金流：" + rivalcoin;
                        m_RightLoseText_Text.text = "";
                    }
                    else
                    {
                        m_RightWinText_Text.text = "";
                        m_RightLoseText_Text.text = "当前金流：" + rivalcoin;
                    }
                    m_LeftHelpCoin_Text.text = "助力:" + GameCommon.ConvertLongNum2DisplayStrNew(myInfo.assistChips);
                    m_RightHelpCoin_Text.text = "助力:" + GameCommon.ConvertLongNum2DisplayStrNew(rivalInfo.assistChips);
                    // The bubbles are rebuilt right after their coin text changes, so their size
                    // matches the new text in this frame.
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoEnemy_RectTransform);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(m_qipaoMe_RectTransform);
                    //火光效果
                    if (left > 0.8f)
                    {
                        // A ratio above 0.8 lights that side's fire, and in mode 0 it also swaps
                        // the opposite side's plain coin text for that side's bubble. Example: 900
                        // against 100 gives left 0.9, which lights the left fire and shows the
                        // enemy bubble. At 0.8 or below, the fire and bubble are hidden and the
                        // plain text is shown again.
                        m_MyFire_GameObject.SetActiveEx(true);
                        if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)//竞速赛
                        {
                            m_qipaoEnemy_RectTransform.gameObject.SetActiveEx(true);
                            m_EnemyCoin_Text.gameObject.SetActiveEx(false);
                        }
                    }
                    else
                    {
                        m_qipaoEnemy_RectTransform.gameObject.SetActiveEx(false);
                        m_MyFire_GameObject.SetActiveEx(false);
                        m_EnemyCoin_Text.gameObject.SetActiveEx(true);
                    }
                    if (right > 0.8f)
                    {
                        m_EnemyFire_GameObject.SetActiveEx(true);
                        if (MonoSingleton<ZhuBoPkMgr>.Instance.mode == 0)//竞速赛
                        {
                            m_qipaoMe_RectTransform.gameObject.SetActiveEx(true);
                            m_MyCoin_Text.gameObject.SetActiveEx(false);
                        }
                    }
                    else
                    {
                        m_qipaoMe_RectTransform.gameObject.SetActiveEx(false);
                        m_EnemyFire_GameObject.SetActiveEx(false);
                        m_MyCoin_Text.gameObject.SetActiveEx(true);
                    }

                    // Both lists share one item template and are sized by each player's record
                    // count. Rows are filled later through RefreshLeftItem and RefreshRightItem,
                    // which read myInfo and rivalInfo as they are at that moment.
                    m_LeftRecord_MScrollView.InitForLoop(m_ListInfoItem_GameObject, 1, myInfo.records.Count, RefreshLeftItem);
                    m_RightRecord_MScrollView.InitForLoop(m_ListInfoItem_GameObject, 1, rivalInfo.records.Count, RefreshRightItem);
                }
            }
        }
        /// <summary>
        /// Null buttons and clicks reported by HasBeenClicked are dropped before the switch on
        /// eventID.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            //防误触检测
            bool has = mButton.HasBeenClicked();
            if (has == true)
            {
                return;
            }
            switch ((MButtonEventID)mButton.eventID)
            {
                case MButtonEventID.btn_close:
                    {
                        // Unlike Close, the close button also raises UI_ZHUBOPKCONTROL_SHOWTIP
                        // after closing.
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIZhuBoPkDetailView>();
                        EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPKCONTROL_SHOWTIP);
                    }
                    break;
                case MButtonEventID.btn_renshu:
                    {
                        // Only the confirm callback acts: it sends the request through ZhuBoPkMgr
                        // and logs a tracking event with two fixed parameters. The other two
                        // callbacks do nothing.
                        MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示",
                            "您确定要认输吗？", "取消", "确定", 
                        () => { }, () =>
                        {
                            MonoSingleton<ZhuBoPkMgr>.Instance.SendRenShuReq();
                            string[] pams = new string[2] { "card1", "renshu" };
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "zhuboPk", pams);
                        }, () => { });
                    }
                    break;
            }
        }

        /// <summary>
        /// Holds the last whole number of seconds written to the time text. Its start value of -1
        /// can never equal a truncated positive remainder, so the first frame always writes. The
        /// value is kept across restarts, so a new countdown starting on the same second leaves the
        /// text as it is.
        /// </summary>
        int pkLeftTime = -1;
        /// <summary>
        /// Handle of the running countdown, kept so that RefreshView can stop it before starting
        /// another.
        /// </summary>
        Coroutine countDown = null;

        AnchorInPkUserInfo myInfo;
        AnchorInPkUserInfo rivalInfo;


        /// <summary>
        /// Uses Time.realtimeSinceStartup, so the countdown keeps its pace when Time.timeScale
        /// changes. The remaining time is truncated to whole seconds, and the text is written only
        /// when that number changes: 59.7 seconds left shows 59, and the last value shown before
        /// the loop ends is 0. A waitTime of zero or less skips the loop and leaves the text
        /// unchanged.
        /// </summary>
        private System.Collections.IEnumerator CountdownCoroutineRealtime(float waitTime)
        {
            float startTime = Time.realtimeSinceStartup;
            float endTime = startTime + waitTime;

            while (Time.realtimeSinceStartup < endTime)
            {
                if ((int)(endTime - Time.realtimeSinceStartup) != pkLeftTime)
                {
                    pkLeftTime = (int)(endTime - Time.realtimeSinceStartup);
                    m_LeftTime_Text.text = "剩余时间：" + GameCommon.FormatTimeByMMSS(pkLeftTime);
                }
                yield return null;
            }
        }

        /// <summary>
        /// Fills one row of the left list from myInfo; RefreshRightItem does the same from
        /// rivalInfo.
        /// </summary>
        private void RefreshLeftItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject itemObject = itemInfo.itemGO;
            int itemIndex = itemInfo.itemIndex;
            RefreshItem(itemObject, itemIndex, myInfo);
        }

        private void RefreshRightItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject itemObject = itemInfo.itemGO;
            int itemIndex = itemInfo.itemIndex;
            RefreshItem(itemObject, itemIndex, rivalInfo);
        }

        /// <summary>
        /// Rows without UIRuntimeComponents, a null info, or an index at or past the record count
        /// are left untouched. The four objects are read in stored order, as in InitUi. A record of
        /// zero or more fills the plus text, sets m_pulsGiftIcon_Image to white and sets the other
        /// to clear. A negative record, such as -500, fills the decrease text with the colours
        /// swapped.
        /// </summary>
        private void RefreshItem(GameObject go, int index, AnchorInPkUserInfo info)
        {
            if (go.TryGetComponent<UIRuntimeComponents>(out UIRuntimeComponents uIRuntimeComponents))
            {
                if (info != null)
                {
                    uIRuntimeComponents.Reset();

                    var m_pulsCoin_Text = uIRuntimeComponents.CurrentObject() as Text;
                    var m_decreasCoin_Text = uIRuntimeComponents.CurrentObject() as Text;
                    var m_pulsGiftIcon_Image = uIRuntimeComponents.CurrentObject() as Text;
                    var m_decreasGiftIcon_Image = uIRuntimeComponents.CurrentObject() as Text;
                    if (index < info.records.Count)
                    {
                        if (info.records[index] >= 0)
                        {
                            m_pulsCoin_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(info.records[index]) ?? "";
                            m_decreasCoin_Text.text = "";
                            m_pulsGiftIcon_Image.color = Color.white;
                            m_decreasGiftIcon_Image.color = Color.clear;
                        }
                        else
                        {
                            m_pulsCoin_Text.text = "";
                            m_decreasCoin_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(info.records[index]) ?? "";
                            m_pulsGiftIcon_Image.color = Color.clear;
                            m_decreasGiftIcon_Image.color = Color.white;
                        }
                    }
                }
            }
        }
    }
}
