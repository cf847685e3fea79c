/*
 * Drives a treasure-draw screen for one role item, reading everything from
 * Singleton<JiJiaChouJiangMgr>.Instance.MainData. Awake fills the view from that data through
 * InitView and hooks the prefab's button list to OnButtonClick. The UI_JIJIACHOUJIANG_MAIN_UPDATE
 * event re-runs the piece count, draw buttons and progress boxes through UpdateView, and a gift
 * payment success requests fresh main data. Draw and box buttons carry their parameter in their
 * name: the draw count for OnClickTanBao and the stage index for OnClickBox. Widgets are pulled
 * from UIRuntimeComponents entries by position, so the prefab's entry order and the order of reads
 * must agree.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniFramework.Event;
namespace DDZ.UI
{
   
    public class JiJiaChouJiangMain : UIBaseView
    {

        //探宝按钮总布局
        public RectTransform m_btn_chou_RectTransform;

        //详情弹窗 几率弹窗
        public GameObject m_BubbleTips_GameObject;
        /// <summary>
        /// Background, icon and count of the tip bubble; OnClickBox fills all three from the first
        /// reward of the tapped stage.
        /// </summary>
        public Image m_img_reward_bg_Image;

        public Image m_tips_img_reward_Image;
        public Text m_tips_count_Text;

        /// <summary>
        /// 宝箱进度显示文本
        /// </summary>
        public Text m_TextZaiTan_Text;
        /// <summary>
        /// 宝箱进度节点
        /// </summary>
        public RectTransform m_pointReward_RectTransform;
        /// <summary>
        /// 宝箱奖励展示节点
        /// </summary>
        public RectTransform m_centerReward_RectTransform;
        /// <summary>
        /// 跳过动画按钮
        /// </summary>
        public Toggle m_toggle_skip_Toggle;
        /// <summary>
        /// 宝箱进度条
        /// </summary>
        public Slider m_ui_Slider;


        /// <summary>
        /// 宝箱奖励详情 消失按钮
        /// </summary>
        public GameObject m_btn_empty_GameObject;

        /// <summary>
        /// 详情红点
        /// </summary>
        public GameObject m_xangQingRed_GameObject;

        public Text m_Text_suiPian_Text;


        /// <summary>
        /// Only binds the widget fields through InitUi; filling them with data is left to the
        /// capital-I InitView called from Awake.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// 替代控件查找
        /// </summary>
        public void InitUi()
        {
            // Reset rewinds the component, and each following CurrentObject call is taken as the
            // next stored entry, so these assignments must follow the prefab's entry order
            // exactly; a type mismatch gives null through the as cast rather than an exception.
            UIRuntimeComponents uiPointer = gameObject.GetComponent<UIRuntimeComponents>();
            uiPointer.Reset();
            m_btn_chou_RectTransform = uiPointer.CurrentObject() as RectTransform;

            m_BubbleTips_GameObject = uiPointer.CurrentObject() as GameObject;

            m_img_reward_bg_Image = uiPointer.CurrentObject() as Image;

            m_tips_img_reward_Image = uiPointer.CurrentObject() as Image;

            m_tips_count_Text = uiPointer.CurrentObject() as Text;

            m_TextZaiTan_Text = uiPointer.CurrentObject() as Text;

            m_pointReward_RectTransform = uiPointer.CurrentObject() as RectTransform;

            m_centerReward_RectTransform = uiPointer.CurrentObject() as RectTransform;

            m_toggle_skip_Toggle = uiPointer.CurrentObject() as Toggle;

            m_ui_Slider = uiPointer.CurrentObject() as Slider;

            m_btn_empty_GameObject = uiPointer.CurrentObject() as GameObject;

            m_xangQingRed_GameObject = uiPointer.CurrentObject() as GameObject;

            m_Text_suiPian_Text = uiPointer.CurrentObject() as Text;
        }


        #region 按钮事件
        /// <summary>
        /// Values match MButton.eventID set on the prefab buttons; any other id falls through the
        /// switch in OnButtonClick with no action.
        /// </summary>
        private enum MButtonEventID
        {
            btn_detail = 1,
            btn_empty = 2,
        }
        private void RegisterButton()
        {

            UIRuntimeComponents uiPointer = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList is replaced by the component's own list, so the empty list from the field
            // initializer only serves until Awake runs.
            ButtonList = uiPointer.ButtonList;


            // Each button gets OnButtonClick as its only listener; because every button comes from
            // ButtonList itself, the Contains check in AddButtonListener finds it and adds
            // nothing.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backwards because RemoveButtonListener removes each button from ButtonList;
            // walking forwards would skip the element after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                var mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Buttons not already tracked are appended, so UnRegisterButton detaches them too;
        /// clearing listeners first keeps a single OnButtonClick subscription when a button is
        /// added twice.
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


        #endregion
        private List<MButton> ButtonList = new List<MButton>();


        #region 生命周期函数


        /// <summary>
        /// InitView runs before RegisterButton and reads the widget fields, so those must already
        /// be set when Awake runs.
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

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }
        #endregion
        #region 事件监听
        public override void OnAddListener()
        {
            // UpdateView refreshes only piece count, buttons and boxes; BuySuccess requests fresh
            // main data for the current role.
            EventCenter.Instance.Register(UIEventType.UI_JIJIACHOUJIANG_MAIN_UPDATE, new EventCenter.EventNoneHandler(UpdateView));
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
        }



        public override void OnRemoveListener()
        {
            // A new delegate built from the same method and target compares equal to the
            // registered one, so removal by equality matches it.
            EventCenter.Instance.Unregister(UIEventType.UI_JIJIACHOUJIANG_MAIN_UPDATE, new EventCenter.EventNoneHandler(UpdateView));

            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));

        }
        #endregion
        #region 按钮点击处理

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // Clicks for which HasBeenClicked reports true are dropped before any action.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            var eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.btn_detail:
                    // Opens the role detail view for the current role, then sends an analytics
                    // event; the string array goes to track unchanged, with the role item id in
                    // its last slot.
                    GameCommon.ShowRoleDetailView(Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId);
                    string[] para = { "card1", "enter", "card2", "jijia_mibao", "card3", Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "jijia_xiangqing", para);
                    break;
                case MButtonEventID.btn_empty:
                    // btn_empty is the dismiss target shown together with the reward bubble in
                    // OnClickBox; tapping it hides both.
                    HideBoxDetail();
                    break;
            }
        }


        #endregion

        #region 数据处理
        public void InitView()
        {
            // With no MainData the whole setup is skipped, toggle binding included; UpdateView
            // later refreshes data only and does not bind the toggle.
            if (Singleton<JiJiaChouJiangMgr>.Instance.MainData == null)
            {
                return;
            }
            // The role's video plays only when MainData.cg is set and the app's channel name
            // differs from the one excluded here.
            if (Singleton<JiJiaChouJiangMgr>.Instance.MainData.cg && !Singleton<EvmeTia.AppInfoManager>.Instance.GetChannelName().Equals("TUYOOZB"))
            {
                GameCommon.PlayVideoByRoleItemId(Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId);
            }
            // The skip setting is stored in PlayerPrefs as 1 for on and 0 for off, defaulting to
            // 0; OnClickSkipAniToggle writes the same key, and clearing listeners before adding
            // leaves one handler if setup runs again.
            m_toggle_skip_Toggle.isOn = PlayerPrefs.GetInt("skip_JiJiaChouJiang_ani", 0) == 1;
            m_toggle_skip_Toggle.onValueChanged.RemoveAllListeners();
            m_toggle_skip_Toggle.onValueChanged.AddListener(OnClickSkipAniToggle);
            m_Text_suiPian_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(Singleton<JiJiaChouJiangMgr>.Instance.MainData.pieceCount);
            InitRewards();
            InitBtn();
            InitBox();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Ties the manager's data to this view being shown; InitView and UpdateView return
            // early whenever MainData is null.
            Singleton<JiJiaChouJiangMgr>.Instance.ClearData();
        }

        public void InitRewards()
        {
            // Iterates over display slots, not rewards: slots past rewards.Count keep what they
            // showed, and rewards past the slot count are not displayed. With 5 slots and 3
            // rewards, only slots 0 to 2 are filled.
            for (int i = 0; i < m_centerReward_RectTransform.childCount; i++)
            {
                if (i < Singleton<JiJiaChouJiangMgr>.Instance.MainData.rewards.Count)
                {

                    Rewards rewards = Singleton<JiJiaChouJiangMgr>.Instance.MainData.rewards[i];

                    UIRuntimeComponents uiPointer = m_centerReward_RectTransform.GetChild(i).GetComponent<UIRuntimeComponents>();
                    uiPointer.Reset();

                    // Each slot's component lists its count Text before its icon Image.
                    Text mtext = uiPointer.CurrentObject() as Text;
                    Image mimage = uiPointer.CurrentObject() as Image;


                    mtext.text = GameCommon.ConvertLongNum2DisplayStrNew(rewards.count);
                    GameCommon.LoadImageByItemId(mimage, "item", rewards.itemId, "imagePath");
                }
            }
        }

        /// <summary>
        /// 初始化三个探宝按钮
        /// </summary>
        public void InitBtn()
        {
            GameObject mxangQingRed_GameObject = m_xangQingRed_GameObject;
            mxangQingRed_GameObject.SetActiveEx(Singleton<JiJiaChouJiangMgr>.Instance.MainData.detailRedPoint);

            // Draw counts in button order: low, middle, high. The loop below reaches at most index
            // childCount - 2, so the button root can have no more than four children, the last
            // being the special low-count button.
            List<int> countList = new List<int>() { Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.low, Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.middle, Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.high };

            // With four children, children 0, 1 and 2 get low, middle and high, and child 3 is
            // left for the handling below.
            for (int i = 0; i < m_btn_chou_RectTransform.childCount - 1; i++)
            {
                UIRuntimeComponents uiPointer = m_btn_chou_RectTransform.GetChild(i).GetComponent<UIRuntimeComponents>();
                uiPointer.Reset();
                // Each paid button lists its caption Text and then its plain count Text; the
                // countdown code below skips these two entries to reach a third.
                Text tanText = uiPointer.CurrentObject() as Text;
                Text normalText = uiPointer.CurrentObject() as Text;

                tanText.text = $"探宝{countList[i]}次";
                normalText.text = countList[i].ToString();

                MButton mbutton = uiPointer.GetComponent<MButton>();
                // The name carries the draw count, which OnClickTanBao parses back and sends as
                // the draw type.
                mbutton.name = countList[i].ToString();
                mbutton.RemoveAllListeners();
                mbutton.AddListener(OnClickTanBao);
            }

            Transform lastChild = m_btn_chou_RectTransform.GetChild(m_btn_chou_RectTransform.childCount - 1);
            Transform firstChild = m_btn_chou_RectTransform.GetChild(0);

            // Both end children start hidden, and then one is shown: the last child, relabelled
            // with the low count, when lowFreeCountdown is 0, otherwise the first child, which is
            // also the paid low button.
            lastChild.gameObject.SetActiveEx(false);
            firstChild.gameObject.SetActiveEx(false);
            if (Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.lowFreeCountdown == 0)
            {
                lastChild.gameObject.SetActiveEx(true);
                UIRuntimeComponents uiPointer = lastChild.GetComponent<UIRuntimeComponents>();
                uiPointer.Reset();
                Text tanText = uiPointer.CurrentObject() as Text;
                tanText.text = $"探宝{countList[0]}次";
                MButton mbutton = uiPointer.GetComponent<MButton>();
                mbutton.name = countList[0].ToString();
                mbutton.RemoveAllListeners();
                mbutton.AddListener(OnClickTanBao);
            }
            else
            {
                firstChild.gameObject.SetActiveEx(true);
                // A negative countdown still shows the first child but leaves its countdown text
                // unchanged.
                if (Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.lowFreeCountdown > 0)
                {
                    UIRuntimeComponents uiPointer = firstChild.GetComponent<UIRuntimeComponents>();
                    uiPointer.Reset();
                    // Skips the caption and count Texts to reach the countdown Text, which shows
                    // GetTimeFormat(time) followed by the suffix.
                    uiPointer.CurrentObject();
                    uiPointer.CurrentObject();
                    Text timeText = uiPointer.CurrentObject() as Text;


                    int time = Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.lowFreeCountdown;

                    timeText.text = GameCommon.GetTimeFormat(time) + "后免费";
                }

            }
        }

        /// <summary>
        /// 初始化宝箱
        /// </summary>
        public void InitBox()
        {
           
            m_ui_Slider.value = GetSliderValue();
            bool haveCanClick = false;
            // Node i mirrors process[i]; nodes past process.Count are left as they were.
            for (int i = 0; i < m_pointReward_RectTransform.childCount; i++)
            {
                if (i < Singleton<JiJiaChouJiangMgr>.Instance.MainData.process.Count)
                {
                    ProcessDataResult processData = Singleton<JiJiaChouJiangMgr>.Instance.MainData.process[i];

                    UIRuntimeComponents uiPointer = m_pointReward_RectTransform.GetChild(i).GetComponent<UIRuntimeComponents>();
                    uiPointer.Reset();
                    // Node entries are read in order: opened marker, unopened marker, need-count
                    // Text, MButton, claimable marker.
                    GameObject openedGameObject = uiPointer.CurrentObject() as GameObject;
                    GameObject unopenedGameObject = uiPointer.CurrentObject() as GameObject;

                    Text tanText = uiPointer.CurrentObject() as Text;

                    MButton mButton = uiPointer.CurrentObject() as MButton;

                    GameObject canOpenGameObject = uiPointer.CurrentObject() as GameObject;
                    // State 2 shows the opened marker and hides the unopened one; any other state
                    // shows the unopened marker, and state 1 adds the claimable marker on top.
                    canOpenGameObject.SetActiveEx(processData.state == 1);
                    // The node index is stored as the button name for OnClickBox.
                    mButton.name = i.ToString();
                    openedGameObject.SetActiveEx(processData.state == 2);
                    unopenedGameObject.SetActiveEx(!(processData.state == 2));

                    tanText.text = processData.needCount.ToString();
                    mButton.RemoveAllListeners();
                    mButton.AddListener(OnClickBox);

                    // Latches true once any matched stage has state 1.
                    if (haveCanClick == false)
                    {
                        haveCanClick = (processData.state == 1);
                    }

                }

                // This status is set on every pass, so the text left is the one from the last
                // pass, when haveCanClick covers all matched stages. A last stage in state 2 gives
                // the all-claimed text, else a claimable stage asks for claiming, else it shows
                // the draws still needed from GetCount.
                if (Singleton<JiJiaChouJiangMgr>.Instance.MainData.process[Singleton<JiJiaChouJiangMgr>.Instance.MainData.process.Count - 1].state == 2)
                {
                    m_TextZaiTan_Text.text = "已全部领取";
                }
                else
                {
                    if (haveCanClick == true)
                    {
                        m_TextZaiTan_Text.text = "请领取奖励";
                    }
                    else
                    {
                        m_TextZaiTan_Text.text = $"<color=#FFFFFF>再探</color><color=#FFB300>{GetCount()}</color><color=#FFFFFF>次领宝箱</color>";
                    }
                }

            }
        }

        /// <summary>
        /// 获取进度条的比例
        /// </summary>
        /// <returns></returns>
        public float GetSliderValue()
        {
            // Each stage owns an equal 1/n share of the bar, filled linearly from the previous
            // stage's needCount up to its own. Example: needCounts 10, 30, 60 and lotteryCount 20;
            // stage 1 is the first still above 20, so value = 1/3 × (1 + (20 − 10) / (30 − 10)) =
            // 0.5.
            List<ProcessDataResult> processData = Singleton<JiJiaChouJiangMgr>.Instance.MainData.process;
            float value = 1;
            // With an empty list this float division gives infinity without throwing, the loop
            // never runs and the method returns 1.
            float lenth = 1f / processData.Count;


            for (int i = 0; i < processData.Count; i++)
            {
                if (processData[i].needCount - Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.lotteryCount > 0)
                {
                    int lastCount = i == 0 ? 0 : processData[i - 1].needCount;
                    value = lenth * (i + ((Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.lotteryCount - lastCount) * 1f) / (processData[i].needCount - lastCount));
                    return value;
                }
            }
            // Reached when every stage's needCount has been met: a full bar.
            return value;
        }

        public int GetCount()
        {
            // Returns the gap to the first stage, in list order, whose needCount still exceeds
            // lotteryCount, or 0 when none does; needCounts 10, 30, 60 with lotteryCount 20 give
            // 10.
            for (int i = 0; i < Singleton<JiJiaChouJiangMgr>.Instance.MainData.process.Count; i++)
            {
                int needCount = Singleton<JiJiaChouJiangMgr>.Instance.MainData.process[i].needCount - Singleton<JiJiaChouJiangMgr>.Instance.MainData.lottery.lotteryCount;
                if (needCount > 0)
                {
                    return needCount;
                }
            }
            return 0;
        }
        #endregion
        public void OnClickBox(MButton mButton)
        {
            // The name holds the node index written by InitBox; a name that is not an integer
            // makes int.Parse throw.
            int index = int.Parse(mButton.name);
            if (index < Singleton<JiJiaChouJiangMgr>.Instance.MainData.process.Count)
            {
                ProcessDataResult processData = Singleton<JiJiaChouJiangMgr>.Instance.MainData.process[index];

                if (processData.state == 1)
                {
                    m_BubbleTips_GameObject.SetActiveEx(false);
                    // A claimable stage closes any open bubble and sends a claim request keyed by
                    // the role item id only, not by the stage index.
                    Singleton<JiJiaChouJiangMgr>.Instance.SendReqLingQuJinDu(Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId);
                }
                else
                {
                    // Any other state shows the bubble at the tapped node along with the dismiss
                    // button, describing only the stage's first reward, so processData.rewards
                    // needs at least one entry here.
                    m_BubbleTips_GameObject.transform.position = mButton.transform.position;
                    m_BubbleTips_GameObject.SetActiveEx(true);
                    m_btn_empty_GameObject.SetActiveEx(true);

                    GameCommon.LoadItemQualityBgByItemId(m_img_reward_bg_Image, processData.rewards[0].itemId, processData.rewards[0].count);
                    GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item", processData.rewards[0].itemId, "imagePath");
                    m_tips_count_Text.text = processData.rewards[0].count.ToString();
                }

            }
        }

        public void OnClickTanBao(MButton mButton)
        {
            // The name holds the draw count set in InitBtn, sent as the draw type.
            int type = int.Parse(mButton.name);
            Singleton<JiJiaChouJiangMgr>.Instance.SendReqTanBao(type, Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId);
        }

        public void HideBoxDetail()
        {
            m_BubbleTips_GameObject.SetActiveEx(false);
            m_btn_empty_GameObject.SetActiveEx(false);
        }

        public void OnClickSkipAniToggle(bool isOn)
        {
            int onOff = isOn ? 1 : 0;
            // Writes under the same key InitView reads, then plays the click sound.
            PlayerPrefs.SetInt("skip_JiJiaChouJiang_ani", onOff);
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }

        /// <summary>
        /// Event-driven refresh that leaves reward slots, the video and the toggle untouched.
        /// </summary>
        public void UpdateView()
        {
            if (Singleton<JiJiaChouJiangMgr>.Instance.MainData == null)
            {
                return;
            }
            m_Text_suiPian_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(Singleton<JiJiaChouJiangMgr>.Instance.MainData.pieceCount);
            InitBtn();
            InitBox();
        }

        public void BuySuccess(string proId)
        {
            Singleton<JiJiaChouJiangMgr>.Instance.SendReqMainData(Singleton<JiJiaChouJiangMgr>.Instance.MainData.roleItemId);
        }


    }
}
