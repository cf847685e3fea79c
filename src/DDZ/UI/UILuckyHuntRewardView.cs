/*
 * Runs the lucky-hunt box-opening screen. It shows seven boxes of the current type (copper, gold
 * or silver), the keys held for that type, the reward list and a landlord figure. Clicks go
 * through OnButtonClick, which branches on each MButton's eventID. A box click locks input through
 * canClickOther and asks UILuckyHuntMgr to open that box; the manager's result event arrives in
 * OpenBoxResult, which plays timed animations and then unlocks input. Every section is redrawn
 * from the manager's curOpenBoxType, luckyHuntInfo and GetBoxInfo data, so UpdateUI and its parts
 * only show what the manager holds at that moment. Event handlers are registered in OnEnable and
 * removed in OnDisable, while button listeners are attached in Awake and removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Window for the lucky-hunt reward room. The public m_ fields below are the scene references
    /// that InitUi reads from the UIRuntimeComponents on this object.
    /// </summary>
    public class UILuckyHuntRewardView : UIBaseView
    {
        public Text m_openTimeTxt_Text;
        public RectTransform m_container_RectTransform;
        public GameObject m_item_GameObject;
        public RectTransform m_rewardContent_RectTransform;
        public Image m_deskCloth_Image;
        public Image m_box1_Image;
        public Image m_box2_Image;
        public Image m_box3_Image;
        public Image m_box4_Image;
        public Image m_box5_Image;
        public Image m_box6_Image;
        public Image m_box7_Image;
        public DDZMirrorImage m_keyShop_MirrorImage;
        public Image m_prop_Image;
        public Text m_propCount_Text;
        public Text m_moreTxt_Text;

        public Outline m_propCount_Outline;
        public GameObject m_collectTip_GameObject;
        public Text m_coinCount_Text;
        public GameObject m_Goumai_bao_GameObject;
        public GameObject m_Treal_Jinxiang_jinbifei_GameObject;
        public GameObject m_fankui_GameObject;
        public GameObject m_Kaixiang_Key_GameObject;
        public Image m_keyImg_Image;
        public Image m_keyCollect_Image;
        public MButton m_keyCollect_MButton;
        public MButton m_dizhuBtn_MButton;
        public GameObject m_Dizhuz_Hecha_GameObject;
        public GameObject m_Dizhuz_Ku_GameObject;
        public MButton m_dizhuTip_MButton;
        public Text m_popTxt_Text;
        public Text m_tipName_Text;
        public Text m_tipDesc_Text;
        public RectTransform m_tipNode_RectTransform;
        public URLRawImage m_tipPic_URLRawImage;
        public Animator m_yaoshi_ani_Animator;
        public GameObject m_yasohi_huangyan_GameObject;
        public GameObject m_Eff_lizi_Key_GameObject;
        public GameObject m_Eff_lizi_Key_MX_GameObject;
        public GameObject m_Eff_lizi_Key_YX_GameObject;
        public GameObject m_Goumai_bao_mx_GameObject;
        public GameObject m_Goumai_bao_yx_GameObject;
        public GameObject m_LyckyHuntGuideComment_GameObject;
        /// <summary>
        /// Each value equals the integer eventID set on an MButton. OnButtonClick casts that
        /// integer to this enum, so changing a number here changes which button runs which branch.
        /// </summary>
        private enum MButtonEventID
        {
            mask = 1,
            guideMask = 2,
            _closeBtn = 3,
            _ruleBtn = 4,
            btnBox1 = 5,
            btnBox2 = 6,
            btnBox3 = 7,
            btnBox4 = 8,
            btnBox5 = 9,
            btnBox6 = 10,
            btnBox7 = 11,
            moreBtn = 12,
            keyCollect = 13,
            leftBtn = 14,
            rightBtn = 15,
            dizhuBtn = 16,
            dizhuTip = 17,
            effectMaskBtn = 18
        }

        /// <summary>
        /// RegisterButton replaces this with the component's own ButtonList reference, not a copy.
        /// Later Add, Remove and Clear calls on this field therefore change the list held by
        /// UIRuntimeComponents too.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// While true, OnButtonClick ignores every button except the guide mask. ShowGuide sets it;
        /// InitView and EndGuide clear it.
        /// </summary>
        public bool showSecondGuide = false;
        /// <summary>
        /// The order sets the arrow cycle: right goes copper → gold → silver → copper, and left
        /// goes the other way. The same strings are the keys of curKeyNum and are compared against
        /// curOpenBoxType.
        /// </summary>
        private List<string> _boxTypeList = new List<string>() { "copper", "gold", "silver" };
        /// <summary>
        /// Box images in on-screen order, where index 0 is box 1. The ??= in InitView builds the
        /// list only once, and later InitView calls keep it.
        /// </summary>
        private List<Image> _boxImageList;
        /// <summary>
        /// One state per box, indexed like _boxImageList. UpdateBoxes rebuilds it on each call and
        /// uses each value as the suffix of that box's image path.
        /// </summary>
        private List<int> _boxStateList;
        private Coroutine timer; //定时器 只用于清除小人气泡定时
        /// <summary>
        /// Last key count seen per box type, where -1 means no count has been seen yet. UpdateBoxes
        /// compares it with the fresh count to decide whether to play the key-purchase effect.
        /// </summary>
        private Dictionary<string, int> curKeyNum = new Dictionary<string, int>(4);
        /// <summary>
        /// Input lock. It is cleared before an open-box request is sent and set again in
        /// OpenBoxResult (or by InitView). While it is false, close, arrow and box clicks are
        /// refused.
        /// </summary>
        private bool canClickOther = true;
        /// <summary>
        /// True from the start of an open animation until its first delayed callback runs. During
        /// that time UpdateBoxes skips repainting the box sprites so the animated box keeps its
        /// look.
        /// </summary>
        private bool animPlaying = false;

        //mono默认函数
        #region Mono-Default
        public override void initView()
        {
            base.initView();
            
            // Binds the m_ fields through InitUi once the base class has done its own setup.
            this.InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents comp = transform.GetComponent<UIRuntimeComponents>();
            // Reset comes first so the CurrentObject reads below start from the beginning. Each
            // line takes the next object and casts it with as, so the order of these assignments
            // must match the order of objects on the component. A wrong type gives null rather
            // than an exception.
            comp.Reset();
            m_openTimeTxt_Text = (comp.CurrentObject() as Text);
            m_container_RectTransform = (comp.CurrentObject() as RectTransform);
            m_item_GameObject = (comp.CurrentObject() as GameObject);
            m_rewardContent_RectTransform = (comp.CurrentObject() as RectTransform);
            m_deskCloth_Image = (comp.CurrentObject() as Image);
            m_box1_Image = (comp.CurrentObject() as Image);
            m_box2_Image = (comp.CurrentObject() as Image);
            m_box3_Image = (comp.CurrentObject() as Image);
            m_box4_Image = (comp.CurrentObject() as Image);
            m_box5_Image = (comp.CurrentObject() as Image);
            m_box6_Image = (comp.CurrentObject() as Image);
            m_box7_Image = (comp.CurrentObject() as Image);
            m_keyShop_MirrorImage = (comp.CurrentObject() as DDZMirrorImage);
            m_prop_Image = (comp.CurrentObject() as Image);
            m_propCount_Text = (comp.CurrentObject() as Text);
            m_moreTxt_Text = (comp.CurrentObject() as Text);
            m_propCount_Outline = (comp.CurrentObject() as Outline);
            m_collectTip_GameObject = (comp.CurrentObject() as GameObject);
            m_coinCount_Text = (comp.CurrentObject() as Text);
            m_Goumai_bao_GameObject = (comp.CurrentObject() as GameObject);
            m_Treal_Jinxiang_jinbifei_GameObject = (comp.CurrentObject() as GameObject);
            m_fankui_GameObject = (comp.CurrentObject() as GameObject);
            m_Kaixiang_Key_GameObject = (comp.CurrentObject() as GameObject);
            m_keyImg_Image = (comp.CurrentObject() as Image);
            m_keyCollect_Image = (comp.CurrentObject() as Image);
            m_keyCollect_MButton = (comp.CurrentObject() as MButton);
            m_dizhuBtn_MButton = (comp.CurrentObject() as MButton);
            m_Dizhuz_Hecha_GameObject = (comp.CurrentObject() as GameObject);
            m_Dizhuz_Ku_GameObject = (comp.CurrentObject() as GameObject);
            m_dizhuTip_MButton = (comp.CurrentObject() as MButton);
            m_popTxt_Text = (comp.CurrentObject() as Text);
            m_tipName_Text = (comp.CurrentObject() as Text);
            m_tipDesc_Text = (comp.CurrentObject() as Text);
            m_tipNode_RectTransform = (comp.CurrentObject() as RectTransform);
            m_tipPic_URLRawImage = (comp.CurrentObject() as URLRawImage);
            m_yaoshi_ani_Animator = (comp.CurrentObject() as Animator);
            m_yasohi_huangyan_GameObject = (comp.CurrentObject() as GameObject);
            m_Eff_lizi_Key_GameObject = (comp.CurrentObject() as GameObject);
            m_Eff_lizi_Key_MX_GameObject = (comp.CurrentObject() as GameObject);
            m_Eff_lizi_Key_YX_GameObject = (comp.CurrentObject() as GameObject);
            m_Goumai_bao_mx_GameObject = (comp.CurrentObject() as GameObject);
            m_Goumai_bao_yx_GameObject = (comp.CurrentObject() as GameObject);
            m_LyckyHuntGuideComment_GameObject = (comp.CurrentObject() as GameObject);
        }

        private void RegisterButton()
        {
            UIRuntimeComponents comp = transform.GetComponent<UIRuntimeComponents>();
            // Because this is the component's list itself, AddButtonListener finds each button
            // already present. It only rewires the listener and adds nothing.
            this.ButtonList = comp.ButtonList;
            for (var i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Runs from the end because RemoveButtonListener removes the current element from this
            // same list. A forward loop would skip the element that shifts into the freed slot.
            for (var i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                var mButton = this.ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // ButtonList is the component's own list, so clearing it also empties the list on
            // UIRuntimeComponents.
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }
        
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Existing listeners are cleared first, so registering the same button twice
                // leaves OnButtonClick attached once.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }
        
        protected override void Awake()
        {
            base.Awake();
            // 注册常规Button事件
            RegisterButton();
            // Buttons are wired before InitView runs, so the boxes, arrows and guide mask respond
            // as soon as the first repaint and the guide appear.
            InitView();
        }
        //UI各种监听收发的消息在这个方法进行添加和移除
        public void RegisterEventHandler()
        {
            // Open-box results, refreshes after a key is used, and the end of the guide all arrive
            // as event-center messages. These handlers are present only while the window is
            // enabled.
            EventCenter.Instance.Register(UIEventType.UI_LUCKY_HUNT_OPEN_BOX_RESULE, OpenBoxResult);
            EventCenter.Instance.Register(UIEventType.UI_LUCKY_HUNT_UPDATE_MAIN, UpdateUIByUseKey);
            EventCenter.Instance.Register(UIEventType.UI_LUCKY_HUNT_REWARD_TIP_GUIDE_END, EndGuide);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_HUNT_OPEN_BOX_RESULE, OpenBoxResult);
            EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_HUNT_UPDATE_MAIN, UpdateUIByUseKey);
            EventCenter.Instance.Unregister(UIEventType.UI_LUCKY_HUNT_REWARD_TIP_GUIDE_END, EndGuide);
        }

        

        protected override void OnEnable()
        {
            base.OnEnable();
            // Registration here is paired with removal in OnDisable, so a hidden window does not
            // react to lucky-hunt events.
            RegisterEventHandler();
            this.SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Button listeners are removed only when the window is destroyed, so a window that is
            // merely disabled keeps its button wiring.
            UnRegisterButton();
        }
        #endregion

        // 构造函数定义 初始化成员变量
        #region Construct
        public UILuckyHuntRewardView()
        {

        }
        #endregion
        
        #region FpsUpdate

        public override void OnAddListener()
        {

        }

        public override void OnRemoveListener()
        {

        }

        /// <summary>
        /// 初始化窗口显示
        /// </summary>
        public void InitView()
        {
            // Resets the guide flag and the input lock, and hides the container while the content
            // is rebuilt.
            showSecondGuide = false;
            canClickOther = true;
            GameObjectEx.SetActiveEx(m_container_RectTransform.gameObject, false);
            _boxImageList ??= new List<Image> { m_box1_Image, m_box2_Image, m_box3_Image, m_box4_Image, m_box5_Image, m_box6_Image, m_box7_Image };
            _boxStateList ??= new List<int> { 0, 0, 0, 0, 0, 0, 0 }; // 0无状态 1已开启 2已领取
            // All three types start at -1, and the current type is then seeded with its real key
            // count. Opening the window therefore never counts as a key increase, and the first
            // visit to another type only records that type's count.
            curKeyNum["copper"] = -1;
            curKeyNum["silver"] = -1;
            curKeyNum["gold"] = -1;
            curKeyNum[UILuckyHuntMgr.Instance.curOpenBoxType] = UILuckyHuntMgr.Instance.GetBoxInfo(UILuckyHuntMgr.Instance.curOpenBoxType).keyNum;
            // The container is shown again after the full repaint, and ShowGuide runs last so the
            // guide overlay sits on a populated screen.
            UpdateUI();
            GameObjectEx.SetActiveEx(m_container_RectTransform.gameObject, true);
            ShowGuide();
        }

        /// <summary>
        /// 设置窗口显示
        /// </summary>
        public void SetView()
        {
            
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // A button that reports HasBeenClicked is ignored before any branch runs.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            var id = mButton.eventID;
            MButtonEventID buttonID = (MButtonEventID)id;
            // The guide mask advances the guide even while showSecondGuide is set, because this
            // check comes before the guide lock below.
            if (buttonID == MButtonEventID.guideMask)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_LUCKY_HUNT_GUIDE_PROCESS);
            }
            // While the guide is running, every other button stops here.
            if (showSecondGuide)
            {
                GameCommon.ColorDebug("fenrovia say 正在新手引导，不能点击按钮", null);
                return;
            }
            if (buttonID == MButtonEventID._ruleBtn)
            {
                // 规则
                string[] param1 = new string[] { "card1", "rule" };
                // Analytics event for opening the rules.
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_main", param1);
                
                // The rules window opens only when a "rule" entry exists in the "luckyHunt"
                // config. A missing title or content leaves that field of CommonRuleViewData at
                // its default.
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var resultConfig, "luckyHunt"))
                {
                    var data = new CommonRuleViewData();
                    if (resultConfig.TryGetString(out var title, new string[] { "title" }))
                    {
                        data.title = title;
                    }

                    if (resultConfig.TryGetString(out var content, new[] { "content" }))
                    {
                        data.content = content;
                    }
                    DDZUIMgr.Instance.OpenWindow<UICommonRule>(null, data);
                }
                
            }
            else if (buttonID == MButtonEventID._closeBtn)
            {
                // 关闭按钮
                if (this.canClickOther)
                {
                    this.CloseView();
                }
            }
            else if (buttonID == MButtonEventID.moreBtn)
            {
                // 去商店
                if (UILuckyHuntMgr.Instance.luckyHuntInfo != null && UILuckyHuntMgr.Instance.luckyHuntInfo.canOpen == 1)
                {
                    this.OpenShopWindow();
                }
            }
            else if (buttonID == MButtonEventID.leftBtn)
            {
                // 箱子左箭头
                OnClickArrow("left");
            }
            else if (buttonID == MButtonEventID.rightBtn)
            {
                // 箱子右箭头
                OnClickArrow("right");
            }
            else if (buttonID == MButtonEventID.dizhuBtn)
            {
                // 地主点击头像

                string[] param2 = new string[] { "card1", "landlord_talk" };
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_room", param2);

                // The text depends on which landlord pose RefreshDizhu left visible. The Ku pose
                // gets a fixed line; otherwise the line is chosen by box type, and an unknown type
                // shows empty text.
                GameObjectEx.SetActiveEx(m_dizhuTip_MButton.gameObject, true);
                if (this.m_Dizhuz_Ku_GameObject.activeSelf)
                {
                    this.m_popTxt_Text.text = "呜呜呜～\n我的宝贝去哪了......";
                }
                else
                {
                    string txt = "";
                    if (UILuckyHuntMgr.Instance.curOpenBoxType == "gold")
                    {
                        txt = "周天我要出去办点事情，\n你可别偷懒！";
                    }
                    else if (UILuckyHuntMgr.Instance.curOpenBoxType == "silver")
                    {
                        txt = "你怎么来这里了！快出去！";
                    }
                    else if (UILuckyHuntMgr.Instance.curOpenBoxType == "copper")
                    {
                        txt = "今天天气不错，\n这壶茶也好喝。";
                    }
                    this.m_popTxt_Text.text = txt;
                }
                // TimeCountDown(3) waits three one-second steps and then hides the bubble. The
                // handle is kept so a click on the bubble can stop it.
                timer = StartCoroutine(TimeCountDown(3)); //3s后消失
            }
            else if (buttonID == MButtonEventID.dizhuTip)
            {
                // 关闭气泡并停止定时器
                GameObjectEx.SetActiveEx(m_dizhuTip_MButton.gameObject, false);
                StopCoroutine(timer);
            }
            else if (buttonID == MButtonEventID.btnBox1)
            {
                // 箱子1
                OnClickBox(1);
            }
            else if (buttonID == MButtonEventID.btnBox2)
            {
                // 箱子2
                OnClickBox(2);
            }
            else if (buttonID == MButtonEventID.btnBox3)
            {
                // 箱子3
                OnClickBox(3);
            }
            else if (buttonID == MButtonEventID.btnBox4)
            {
                // 箱子4
                OnClickBox(4);
            }
            else if (buttonID == MButtonEventID.btnBox5)
            {
                // 箱子5
                OnClickBox(5);
            }
            else if (buttonID == MButtonEventID.btnBox6)
            {
                // 箱子6
                OnClickBox(6);
            }
            else if (buttonID == MButtonEventID.btnBox7)
            {
                // 箱子7
                OnClickBox(7);
            }
            else if (buttonID == MButtonEventID.effectMaskBtn)
            {
                // A click on the effect mask hides the item preview that an optional reward click
                // opened.
                GameObjectEx.SetActiveEx(m_tipNode_RectTransform.gameObject, false);
            }
        }
        /// <summary>
        /// Counts whole seconds. With time = 3 it yields three one-second waits and then hides the
        /// landlord bubble; a value of 0 or less hides it at once.
        /// </summary>
        IEnumerator TimeCountDown(long time) //定时器
        {
            while (time > 0)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1);
                time--;
            }
            GameObjectEx.SetActiveEx(m_dizhuTip_MButton.gameObject, false);
        }
        

        /// <summary>
        /// 中奖类型的长按回调
        /// </summary>
        /// <param name="btn"></param>
        private void OnPointerDown_Handler(MButton btn)
        {
            // Unity's object-to-bool check skips the tip when the reference is missing or
            // destroyed.
            if (m_collectTip_GameObject)
            {
                GameObjectEx.SetActiveEx(m_collectTip_GameObject, true);
            }
        }

        /// <summary>
        /// 中奖类型的释放回调
        /// </summary>
        /// <param name="btn"></param>
        private void OnPointerUp_Handler(MButton btn)
        {
            // Releasing the press records the analytics event and hides the tip that
            // OnPointerDown_Handler showed.
            string[] param1 = new string[] { "card1", "strongbox_show" };
            EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_room", param1);
            if (m_collectTip_GameObject)
            {
                GameObjectEx.SetActiveEx(m_collectTip_GameObject, false);
            }
        }

        /// <summary>
        /// 空类型的点击回回调
        /// </summary>
        /// <param name="btn"></param>
        private void OnPointerClick_Handler(MButton btn)
        {
            // UpdateNormalUI attaches this as the plain click handler once the current box's
            // reward has been taken.
            GameCommon.ShowTips("已经找到地主的小金库啦！");
        }
        #endregion

        // 工具方法，将方法集合到Util类
        #region FishUtil
        /// <summary>
        /// 获取当前箱子序号
        /// </summary>
        public int GetCurBoxIndex()
        {
            // IndexOf gives -1 for a type not in _boxTypeList, which falls back to 0 (copper).
            // Arrow clicks from an unknown type therefore move relative to copper.
            int index = _boxTypeList.IndexOf(UILuckyHuntMgr.Instance.curOpenBoxType);
            return index == -1 ? 0 : index;
        }

        public void CloseView()
        {
            // Closing goes through DDZUIMgr and only runs while the window is active.
            if (DDZUIMgr.Instance.GetWindowActive<UILuckyHuntRewardView>())
            {
                DDZUIMgr.Instance.CloseWindow<UILuckyHuntRewardView>(true, null);
            }
        }

        #endregion

        // 主功能逻辑方法 将方法集合到Biz类
        #region FishBiz
        /// <summary>
        /// 刷新ui界面
        /// </summary>
        public void UpdateUI()
        {
            // Full repaint order: the countdown text and key-collect listeners, then the reward
            // list, then the boxes and keys, then the landlord.
            UpdateNormalUI();
            UpdateRewards();
            UpdateBoxes();
            RefreshDizhu();
        }

        /// <summary>
        /// 刷新ui界面（用钥匙开箱子）
        /// </summary>
        public void UpdateUIByUseKey()
        {
            // 其他ui不刷新
            UpdateNormalUI();
            // Handler for UI_LUCKY_HUNT_UPDATE_MAIN. It leaves the reward list as already built,
            // so its clones are not destroyed and recreated.
            UpdateBoxes();
            RefreshDizhu();
        }

        /// <summary>
        /// 刷新常规ui界面
        /// </summary>
        public void UpdateNormalUI()
        {
            // 时间
            LuckyHuntInfo info = UILuckyHuntMgr.Instance.luckyHuntInfo;
            // With no info the countdown is cleared and nothing else changes, so the coin count
            // and key-collect listeners keep their earlier state.
            if (info == null)
            {
                this.m_openTimeTxt_Text.text = "";
                return;
            }
            string txt = "距离寻找真宝箱还有:" + UILuckyHuntMgr.Instance.GetTimeFormat(info.openWaitSeconds);
            // When canOpen is 1 the countdown line is replaced by empty text.
            if (UILuckyHuntMgr.Instance.luckyHuntInfo.canOpen == 1)
            {
                txt = "";
            }
            m_openTimeTxt_Text.text = txt;

            LuckyHuntBoxInfo boxInfo = UILuckyHuntMgr.Instance.GetBoxInfo(UILuckyHuntMgr.Instance.curOpenBoxType);
            if (boxInfo == null)
            {
                return;
            }
            // The coin counter shows recycleUsedkeyChipNum formatted by
            // ConvertLongNum2DisplayStrNew.
            string keyConver = GameCommon.ConvertLongNum2DisplayStrNew(boxInfo.recycleUsedkeyChipNum);
            m_coinCount_Text.text = keyConver;
            // Once the box is rewarded, a plain click shows the already-found tip. Otherwise the
            // listeners are cleared and replaced by press and release handlers, so the collect tip
            // shows only while the button is held.
            if (boxInfo.rewarded == 1)
            {
                m_keyCollect_MButton.AddListener(OnPointerClick_Handler);
            }
            else
            {
                m_keyCollect_MButton.RemoveAllListeners();
                m_keyCollect_MButton.AddPointerDownListener(OnPointerDown_Handler);
                m_keyCollect_MButton.AddPointerUpListener(OnPointerUp_Handler);
            }
        }

        /// <summary>
        /// 刷新地主UI
        /// </summary>
        private void RefreshDizhu()
        {
            // Everything starts hidden, so each call shows at most one pose plus the button.
            // canOpen 0 shows the Hecha pose; canOpen 1 with the current box rewarded shows the Ku
            // pose; canOpen 1 without the reward shows nothing; null info shows nothing.
            GameObjectEx.SetActiveEx(m_Dizhuz_Hecha_GameObject, false);
            GameObjectEx.SetActiveEx(m_Dizhuz_Ku_GameObject, false);
            GameObjectEx.SetActiveEx(m_dizhuBtn_MButton.gameObject, false);
            if (UILuckyHuntMgr.Instance.luckyHuntInfo == null)
            {
                return;
            }
            if (UILuckyHuntMgr.Instance.luckyHuntInfo.canOpen == 1)
            {
                if (UILuckyHuntMgr.Instance.GetBoxInfo(UILuckyHuntMgr.Instance.curOpenBoxType).rewarded == 1)
                {
                    GameObjectEx.SetActiveEx(m_Dizhuz_Ku_GameObject, true);
                    GameObjectEx.SetActiveEx(m_dizhuBtn_MButton.gameObject, true);
                }
            }
            else
            {
                GameObjectEx.SetActiveEx(m_Dizhuz_Hecha_GameObject, true);
                GameObjectEx.SetActiveEx(m_dizhuBtn_MButton.gameObject, true);
            }
        }

        /// <summary>
        /// 刷新奖励显示
        /// </summary>
        public void UpdateRewards()
        {
            LuckyHuntBoxInfo info = UILuckyHuntMgr.Instance.GetBoxInfo(UILuckyHuntMgr.Instance.curOpenBoxType);
            if (info == null)
            {
                return;
            }

            // The index never moves because i-- and i++ cancel out, so each pass destroys child 0.
            // DestroyImmediate detaches it at once and childCount drops, so the loop ends when the
            // container is empty. Plain Destroy defers removal until later in the frame and would
            // leave childCount unchanged within this loop.
            for (var i = 0; i < this.m_rewardContent_RectTransform.childCount; i--, i++)
            {
                GameObject.DestroyImmediate(this.m_rewardContent_RectTransform.GetChild(i).gameObject);
            }

            // Optional rewards are created first, with the optional badge and the 天 suffix, and
            // the fixed box rewards come after them. Creation order becomes sibling order under
            // the content node.
            for (int j = 0; j < info.optionalReward.Count; j++)
            {
                InitOneBoxRewardItem(info.optionalReward[j], true);
            }

            for (int j = 0; j < info.boxReward.Count; j++)
            {
                InitOneBoxRewardItem(info.boxReward[j], false);
            }

            // The key-collect icon is swapped to the sprite for the current box type.
            GameCommon.LoadImage(m_keyCollect_Image, "UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_lucky_" + UILuckyHuntMgr.Instance.curOpenBoxType + ".png");
        }

        /// <summary>
        /// 创建箱子奖励
        /// </summary>
        public void InitOneBoxRewardItem(LuckyHuntBoxReward reward, bool isOpt = false, bool isAdd = false)
        {
            // Each reward is a clone of m_item_GameObject parented to the content node and then
            // activated explicitly.
            GameObject itemClone = GameObject.Instantiate(this.m_item_GameObject, this.m_rewardContent_RectTransform);
            GameObjectEx.SetActiveEx(itemClone, true);
            UIRuntimeComponents comp = itemClone.GetComponent<UIRuntimeComponents>();
            // The clone's five parts are read in sequence from its own UIRuntimeComponents after
            // Reset, like InitUi does for the window.
            comp.Reset();
            var m_itemIcon_Image = (comp.CurrentObject() as Image);
            var m_num_Text = (comp.CurrentObject() as Text);
            var m_optional_GameObject = (comp.CurrentObject() as GameObject);
            var m_add_GameObject = (comp.CurrentObject() as GameObject);
            var m_optional_MButton = (comp.CurrentObject() as MButton);
            
            //图片
            GameCommon.LoadImageByItemId(m_itemIcon_Image, "item", reward.itemId, "imagePath");

            // The label is "x" plus the formatted count, with 天 added for optional rewards.
            string numText = "x" + GameCommon.ConvertLongNum2DisplayStrNew(reward.count);
            if (isOpt)
            {
                numText += "天";
            }

            m_num_Text.text = numText;
            GameObjectEx.SetActiveEx(m_optional_GameObject, isOpt);
            GameObjectEx.SetActiveEx(m_add_GameObject, isAdd);
            // Only optional items can be clicked. Their handler moves the tip node to the clicked
            // item's x position, keeps the node's own y and z, and fills it through
            // UpdateEffectTip.
            m_optional_MButton.interactable = isOpt;
            m_optional_MButton.onClick.AddListener(() =>
            {
                GameCommon.ColorDebug("fenrovia say 点中三选一", null);
                string[] param1 = new string[] { "card1", "prize_show" };
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_room", param1);

                // 点击道具试用
                GameObjectEx.SetActiveEx(m_tipNode_RectTransform.gameObject, true);
                m_tipNode_RectTransform.position = new Vector3(itemClone.transform.position.x, m_tipNode_RectTransform.position.y, m_tipNode_RectTransform.position.z);
                UpdateEffectTip(reward);
            });
        }

        /// <summary>
        /// 箱子奖励可选时更新提示效果图
        /// </summary>
        public void UpdateEffectTip(LuckyHuntBoxReward reward)
        {
            // A null reward leaves the tip as it was.
            if (reward == null)
            {
                return;
            }
            
            GameCommon.SetTextByItemId(m_tipName_Text, "item", reward.itemId, "name");
            GameCommon.SetTextByItemId(m_tipDesc_Text, "item", reward.itemId, "desc");
            var m_tipPic_Transform = m_tipPic_URLRawImage.transform;
            // The previous preview's child objects and image URL are cleared first, so previews
            // from earlier clicks do not pile up.
            GameCommon.DestroyAllChild(m_tipPic_Transform);
            m_tipPic_URLRawImage.ClearImgUrl();
            // Type 9 previews are scaled to 0.6 and all other types to 0.8.
            if (reward.type == 9)
            {
                m_tipPic_Transform.localScale = Vector3.one * 0.6f;
            }
            else
            {
                m_tipPic_Transform.localScale = Vector3.one * 0.8f;
            }

            // A configured prefabPath takes priority over imagePath. After the prefab loads, the
            // parent UICanvas recomputes its ordering so the new content is layered with the
            // canvas, and type 9 previews start LoopPlayEffect.
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var prefabPath, reward.itemId, "prefabPath"))
            {
                GameObjectEx.SetActiveEx(m_tipPic_Transform.gameObject, true);
                GameCommon.LoadPrefab(m_tipPic_Transform, prefabPath, delegate (GameObject go) 
                {
                    UICanvas uiCanvas = this.gameObject.GetComponentInParent<UICanvas>();
                    if (uiCanvas != null)
                    {
                        uiCanvas.ResetOrderArrayAfterInitView();
                    }
                    // 必须循环播放特效
                    if (reward.type == 9)
                    {
                        StartCoroutine(LoopPlayEffect(go));
                    }
                });
            }
            else
            {
                GameObjectEx.SetActiveEx(m_tipPic_Transform.gameObject, true);
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var texturePath, reward.itemId, "imagePath"))
                {
                    // The callback multiplies whatever localScale the transform has when loading
                    // finishes, on top of the 0.6 or 0.8 set above.
                    GameCommon.LoadRawImage(m_tipPic_Transform.GetComponent<RawImage>(), texturePath, ImageSizeType.NativeSizeScale, delegate 
                    {
                        m_tipPic_Transform.localScale *= 0.8f;
                    });
                }
            }
        }
        /// <summary>
        /// 道具类型的效果图需要循环播放
        /// </summary>
        /// <param name="effect"></param>
        /// <returns></returns>
        IEnumerator LoopPlayEffect(GameObject effect)
        {
            // Shows the effect, waits 2 s, hides it and starts a new copy of itself, which shows
            // it again in the same frame. The cycle repeats until the effect object is destroyed
            // or this view's coroutines stop.
            if (effect == null)
            {
                yield break;
            }
            GameObjectEx.SetActiveEx(effect, true);
            yield return new WaitForSeconds(2.0f);
            if (effect != null)
            {
                GameObjectEx.SetActiveEx(effect, false);
                StartCoroutine(LoopPlayEffect(effect));
            }
        }

        /// <summary>
        /// 刷新箱子
        /// </summary>
        public void UpdateBoxes()
        {
            // Nothing is repainted when the manager has no data for the current type.
            LuckyHuntBoxInfo info = UILuckyHuntMgr.Instance.GetBoxInfo(UILuckyHuntMgr.Instance.curOpenBoxType);
            if (info == null)
            {
                return;
            }

            // 箱子状态：0-无状态，1-待开启，2-待领取
            for (int j = 0; j < _boxStateList.Count; j++)
            {
                _boxStateList[j] = 0;
            }

            for (int j = 0; j < info.openedBox.Count; j++)
            {
                if (j == info.openedBox.Count - 1 && info.rewarded == 1) // 最后一个箱子
                {
                    _boxStateList[info.openedBox[j] - 1] = 2;
                }
                else
                {
                    _boxStateList[info.openedBox[j] - 1] = 1;
                }
            }
            // Both lists are built with seven entries in InitView.
            if (_boxStateList.Count != _boxImageList.Count) {
                return;
            }
            // Each image path ends with the box state, e.g. xyjk_icon_openbox_gold_2.png for a
            // gold box in state 2. The Open_baoxiang animation child is hidden, and for copper,
            // silver or gold only the matching particle child is left on.
            if(!animPlaying){ // 不刷新动画中的箱子
                for (int j = 0; j < _boxStateList.Count; j++)
                {
                    var curBoxImage = _boxImageList[j];
                    string imgPath = $"UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_{UILuckyHuntMgr.Instance.curOpenBoxType}_{_boxStateList[j]}.png";
                    GameCommon.LoadImage(curBoxImage, imgPath);
                    GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Open_baoxiang").GetComponent<Animator>().gameObject, false);
                    if (UILuckyHuntMgr.Instance.curOpenBoxType == "gold")
                    {
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_muxiang").gameObject, false);
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_yinxiang").gameObject, false);
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_jinxiang").gameObject, true);
                    }
                    else if (UILuckyHuntMgr.Instance.curOpenBoxType == "silver")
                    {
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_muxiang").gameObject, false);
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_yinxiang").gameObject, true);
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_jinxiang").gameObject, false);
                    }
                    else if (UILuckyHuntMgr.Instance.curOpenBoxType == "copper")
                    {
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_muxiang").gameObject, true);
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_yinxiang").gameObject, false);
                        GameObjectEx.SetActiveEx(curBoxImage.transform.Find("Eff_lizi_jinxiang").gameObject, false);
                    }
                }
            }
            
            // The desk cloth sprite is chosen by box type on every call, even while an animation
            // is playing.
            GameCommon.LoadImage(m_deskCloth_Image, "UI/Atlas/luckyHunt/storeHouse/xyjk_img_openbox_" + UILuckyHuntMgr.Instance.curOpenBoxType + ".png"); // 桌布
            // Once the box is rewarded the key-shop art is hidden. Otherwise it shows the type's
            // key art, and only the key particle for that type stays active.
            if (info.rewarded == 1) // 已领取宝箱
            {
                GameObjectEx.SetActiveEx(m_keyShop_MirrorImage.gameObject, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_keyShop_MirrorImage.gameObject, true);
                GameCommon.LoadImage(m_keyShop_MirrorImage, "UI/Atlas/luckyHunt/storeHouse/xyjk_img_openbox_key_" + UILuckyHuntMgr.Instance.curOpenBoxType + ".png");

                GameObjectEx.SetActiveEx(m_Eff_lizi_Key_GameObject, false);
                GameObjectEx.SetActiveEx(m_Eff_lizi_Key_YX_GameObject, false);
                GameObjectEx.SetActiveEx(m_Eff_lizi_Key_MX_GameObject, false);
                if (UILuckyHuntMgr.Instance.curOpenBoxType == "gold")
                {
                    GameObjectEx.SetActiveEx(m_Eff_lizi_Key_GameObject, true);
                }
                else if (UILuckyHuntMgr.Instance.curOpenBoxType == "silver")
                {
                    GameObjectEx.SetActiveEx(m_Eff_lizi_Key_YX_GameObject, true);
                }
                else if (UILuckyHuntMgr.Instance.curOpenBoxType == "copper")
                {
                    GameObjectEx.SetActiveEx(m_Eff_lizi_Key_MX_GameObject, true);
                }
            }

            // The key item's icon and image come from the item config by keyItemId. m_keyImg_Image
            // is only updated when the config has an imagePath.
            GameCommon.LoadImageByItemId(m_prop_Image, "item", info.keyItemId, "imagePath");
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var keyPicPath, info.keyItemId, "imagePath"))
            {
                GameCommon.LoadImage(m_keyImg_Image, keyPicPath);
            }

            m_propCount_Text.text = $"x{info.keyNum}";
            // Example with a cache of 2: keyNum 3 sets the cache to 3 and plays the purchase
            // effect for this type. A falling keyNum leaves the cache unchanged, so after a drop
            // from 3 to 2 the effect plays again only once keyNum goes above 3.
            if (curKeyNum[UILuckyHuntMgr.Instance.curOpenBoxType] == -1)
            {
                curKeyNum[UILuckyHuntMgr.Instance.curOpenBoxType] = info.keyNum;
            }
            if (curKeyNum[UILuckyHuntMgr.Instance.curOpenBoxType] < info.keyNum)
            {
                curKeyNum[UILuckyHuntMgr.Instance.curOpenBoxType] = info.keyNum;
                GameObjectEx.SetActiveEx(m_Goumai_bao_GameObject, false);
                GameObjectEx.SetActiveEx(m_Goumai_bao_yx_GameObject, false);
                GameObjectEx.SetActiveEx(m_Goumai_bao_mx_GameObject, false);
                if (UILuckyHuntMgr.Instance.curOpenBoxType == "gold")
                {
                    GameObjectEx.SetActiveEx(m_Goumai_bao_GameObject, true);
                }
                else if (UILuckyHuntMgr.Instance.curOpenBoxType == "silver")
                {
                    GameObjectEx.SetActiveEx(m_Goumai_bao_yx_GameObject, true);
                }
                else if (UILuckyHuntMgr.Instance.curOpenBoxType == "copper")
                {
                    GameObjectEx.SetActiveEx(m_Goumai_bao_mx_GameObject, true);
                }
            }



            // 把数量颜色转一下
            if (UILuckyHuntMgr.Instance.curOpenBoxType == "gold")
            {
                m_propCount_Outline.effectColor = new Color(255 / 255.0f, 175 / 255.0f, 250 / 255.0f, 255 / 255.0f);
                m_moreTxt_Text.color = new Color(255 / 255.0f, 175 / 255.0f, 250 / 255.0f, 255 / 255.0f);
            }
            else if (UILuckyHuntMgr.Instance.curOpenBoxType == "silver")
            {
                m_propCount_Outline.effectColor = new Color(175 / 255.0f, 226 / 255.0f, 255 / 255.0f, 255 / 255.0f);
                m_moreTxt_Text.color = new Color(175 / 255.0f, 226 / 255.0f, 255 / 255.0f, 255 / 255.0f);
            }
            else if (UILuckyHuntMgr.Instance.curOpenBoxType == "copper")
            {
                m_propCount_Outline.effectColor = new Color(232 / 255.0f, 183 / 255.0f, 139 / 255.0f, 255 / 255.0f);
                m_moreTxt_Text.color = new Color(232 / 255.0f, 183 / 255.0f, 139 / 255.0f, 255 / 255.0f);
            }
        }

        /// <summary>
        /// 点击开箱子
        /// </summary>
        /// <param name="boxIndex"></param>
        public void OnClickBox(int boxIndex)
        {
            // Without box data the click does nothing and input stays unlocked.
            LuckyHuntBoxInfo info = UILuckyHuntMgr.Instance.GetBoxInfo(UILuckyHuntMgr.Instance.curOpenBoxType);
            if (info == null)
            {
                return;
            }

            // Refused while an earlier request or its animation is still in progress.
            if (!this.canClickOther)
            {
                GameCommon.ColorDebug("fenrovia say 不能开箱子 canClickOther=" + this.canClickOther, null);
                return;
            }

            if (UILuckyHuntMgr.Instance.luckyHuntInfo.canOpen == 0)
            {
                // 未开启全服开箱
                GameCommon.ShowTips("地主还在家，无法开启宝箱~");
            }

            // Input is locked before the request is sent and unlocked again in OpenBoxResult.
            this.canClickOther = false;
            string boxName = UILuckyHuntMgr.Instance.GetBoxName();
            // The request carries the manager's box name and the 1-based box number; the reply
            // arrives through UI_LUCKY_HUNT_OPEN_BOX_RESULE.
            UILuckyHuntMgr.Instance.SendMsgOpenBox(boxName, boxIndex);
        }

        /// <summary>
        /// 开箱子结果消息回调
        /// </summary>
        public void OpenBoxResult()
        {
            // Branches on the result code: 0 and 1 play opening animations with delayed steps, 2
            // starts the shop request, 3 and 5 show tips, and 4 only unlocks input.
            LuckyHuntOpenBoxResult openBoxResult = UILuckyHuntMgr.Instance.luckyHuntOpenBoxResult;
            if (openBoxResult == null)
                return;

            if (openBoxResult.code == 0)
            {
                GameCommon.ShowTips("已经找到地主的小金库啦！");
                // animPlaying keeps UpdateBoxes from repainting the boxes until the first 2 s
                // callback clears it.
                animPlaying = true;
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("luckyHunt");
                // boxIndex is 1-based, like the numbers sent by OnClickBox.
                Image boxTran = _boxImageList[UILuckyHuntMgr.Instance.luckyHuntOpenBoxResult.boxIndex - 1];
                Animator anim = boxTran.transform.Find("Open_baoxiang").GetComponent<Animator>();
                
                SetEffectBoxImg(anim.transform, true, boxTran);

                Transform effectPos = boxTran.transform.Find("yaoshiPos");

                // The key animation is moved to the box's yaoshiPos child before it plays.
                this.m_Kaixiang_Key_GameObject.transform.position = effectPos.position;

                GameObjectEx.SetActiveEx(this.m_yaoshi_ani_Animator.gameObject, true);
                this.m_yaoshi_ani_Animator.Play("yaoshi_open_1");

                anim.Play("baoxiang_open_1");

                // The null check uses Unity's destroyed-object equality: if the window was
                // destroyed during the delay, the callback stops before touching UI. Otherwise it
                // requests fresh info, hides the key animation and sets the box to its state-2
                // sprite.
                GameCommon.DelayExecute(2f, delegate(object[] obj)
                {
                    if (this.m_Kaixiang_Key_GameObject == null)
                    {
                        return;
                    }

                    UILuckyHuntMgr.Instance.SendMsgGetInfo();
                    GameObjectEx.SetActiveEx(this.m_yaoshi_ani_Animator.gameObject, false);
                    animPlaying = false;
                    string imgPath = "UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_" + UILuckyHuntMgr.Instance.curOpenBoxType + "_2.png";
                    GameCommon.LoadImage(boxTran, imgPath);
                });

                GameCommon.DelayExecute(2f, delegate(object[] obj)
                {
                    // canClickOther is restored before the destroyed check, so the flag is reset
                    // even when the window is gone. A surviving window restores the box alpha that
                    // SetEffectBoxImg set to 0, hides the animation and opens
                    // UILuckyHuntSelectView.
                    this.canClickOther = true;
                    if (this.m_Kaixiang_Key_GameObject == null)
                    {
                        return;
                    }

                    boxTran.color = new Color(1,1,1, 1);
                    GameObjectEx.SetActiveEx(anim.gameObject, false);
                    GameObjectEx.SetActiveEx(m_yasohi_huangyan_GameObject, false);

                    DDZUIMgr.Instance.OpenWindow<UILuckyHuntSelectView>(null, null);
                });
                return;
            }
            if (openBoxResult.code == 1)
            {
                // Box data is read here, when the result arrives, and fresh info is requested
                // right away. Timeline: at 1.5 s the box gets its state-1 sprite and coins fly to
                // the key-collect icon over 0.2 s; at 1.7 s feedback appears; at 2.2 s input
                // unlocks.
                LuckyHuntBoxInfo info = UILuckyHuntMgr.Instance.GetBoxInfo(UILuckyHuntMgr.Instance.curOpenBoxType);
                animPlaying = true;
                MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("luckyHunt");
                UILuckyHuntMgr.Instance.SendMsgGetInfo();
                Image boxTran = _boxImageList[UILuckyHuntMgr.Instance.luckyHuntOpenBoxResult.boxIndex - 1];
                Animator anim = boxTran.transform.Find("Open_baoxiang").GetComponent<Animator>();

                SetEffectBoxImg(anim.transform, false, boxTran);

                Transform effectPos = boxTran.transform.Find("yaoshiPos");

                this.m_Kaixiang_Key_GameObject.transform.position = effectPos.position;

                GameObjectEx.SetActiveEx(this.m_yaoshi_ani_Animator.gameObject, true);
                this.m_yaoshi_ani_Animator.Play("yaoshi_open_0");

                anim.Play("baoxiang_open_0");
                GameCommon.DelayExecute(1.5f, delegate(object[] obj)
                {
                    if (this.m_Kaixiang_Key_GameObject == null)
                    {
                        return;
                    }
                    animPlaying = false;
                    GameObjectEx.SetActiveEx(this.m_yaoshi_ani_Animator.gameObject, false);
                    this.m_Treal_Jinxiang_jinbifei_GameObject.transform.position = boxTran.transform.position;
                    GameObjectEx.SetActiveEx(this.m_Treal_Jinxiang_jinbifei_GameObject, true);
                    this.m_Treal_Jinxiang_jinbifei_GameObject.transform.DOMove(this.m_keyCollect_Image.transform.position, 0.2f);
                    string imgPath = "UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_" + UILuckyHuntMgr.Instance.curOpenBoxType + "_1.png";
                    GameCommon.LoadImage(boxTran, imgPath);
                });

                GameCommon.DelayExecute(1.7f, delegate(object[] obj)
                {
                    if (this.m_Kaixiang_Key_GameObject == null)
                    {
                        return;
                    }

                    GameObjectEx.SetActiveEx(this.m_Treal_Jinxiang_jinbifei_GameObject, false);
                    GameObjectEx.SetActiveEx(this.m_fankui_GameObject, true);
                    GameObjectEx.SetActiveEx(anim.gameObject, false);
                    boxTran.color = new Color(1,1,1, 1);
                    // keyNum comes from the box data read when the result arrived; a value of 1 or
                    // less starts the shop request.
                    if (info != null && info.keyNum <= 1)
                    {
                        this.OpenShopWindow();
                    }
                });

                GameCommon.DelayExecute(2.2f, delegate(object[] obj)
                {
                    // Input unlocks before the destroyed check, as in the code 0 branch.
                    this.canClickOther = true;
                    if (this.m_Kaixiang_Key_GameObject == null)
                    {
                        return;
                    }

                    GameObjectEx.SetActiveEx(this.m_fankui_GameObject, false);
                });
                return;
            }
            if (openBoxResult.code == 2) // 进入商店
            {
                // Code 2 unlocks input and starts the shop request.
                this.canClickOther = true;
                this.OpenShopWindow();
                return;
            }
            if (openBoxResult.code == 3)
            {
                // Code 3 unlocks input and shows a tip.
                this.canClickOther = true;
                GameCommon.ShowTips("箱子已经打开了");
                return;
            }
            if (openBoxResult.code == 4) // 全服宝箱未开启
            {
                // Code 4 only unlocks input.
                this.canClickOther = true;
                return;
            }
            if (openBoxResult.code == 5)
            {
                // Code 5 unlocks input and shows the same tip as a successful code 0 open.
                this.canClickOther = true;
                GameCommon.ShowTips("已经找到地主的小金库啦！");
            }
        }

        /// <summary>
        /// Prepares the opening animation's two sprites. bx_J_1 gets the state-0 image, and bx_J_2
        /// gets the end-state image: _2 when isGold (code 0) or _1 otherwise (code 1). Each load
        /// callback shows the animation root and makes the real box image fully transparent, so
        /// only the animated copy is visible until OpenBoxResult sets its alpha back to 1.
        /// </summary>
        private void SetEffectBoxImg(Transform p, bool isGold, Image boxTran)
        {
            var bx_J_1 = p.Find("box_size/box_1/bx_J_1").GetComponent<Image>();
            var bx_size = p.Find("box_size/box_1/bx_J_2/bx_J_2").GetComponent<Image>();
            string imgPath = $"UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_{UILuckyHuntMgr.Instance.curOpenBoxType}_0.png";
            GameCommon.LoadImage(bx_J_1, imgPath, callback:delegate {
                GameObjectEx.SetActiveEx(p.gameObject, true);
                boxTran.color = new Color(1f,1f,1f,0);
            });
            if(isGold){
                imgPath = $"UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_{UILuckyHuntMgr.Instance.curOpenBoxType}_2.png";
                GameCommon.LoadImage(bx_size, imgPath, callback:delegate {
                    GameObjectEx.SetActiveEx(p.gameObject, true);
                    boxTran.color = new Color(1f,1f,1f,0);
                });
            }else{
                imgPath = $"UI/Atlas/luckyHunt/storeHouse/xyjk_icon_openbox_{UILuckyHuntMgr.Instance.curOpenBoxType}_1.png";
                GameCommon.LoadImage(bx_size, imgPath, callback:delegate {
                    GameObjectEx.SetActiveEx(p.gameObject, true);
                    boxTran.color = new Color(1f,1f,1f,0);
                });
            }
            
        }

        /// <summary>
        /// 进入商店
        /// </summary>
        public void OpenShopWindow()
        {
            // Only sends a key-items request for the current box name; this method opens no window
            // itself.
            string boxName = UILuckyHuntMgr.Instance.GetBoxName();
            UILuckyHuntMgr.Instance.SendMsgGetKeyItems(boxName);
        }

        /// <summary>
        /// 新手引导开箱
        /// </summary>
        public void ShowGuide()
        {
            // Runs only while the manager's showGuide flag is set. It locks all other buttons
            // through showSecondGuide and hands control to UILuckyHuntGuideComment.
            if (UILuckyHuntMgr.Instance.showGuide)
            {
                this.showSecondGuide = true;
                GameObjectEx.SetActiveEx(m_LyckyHuntGuideComment_GameObject, true);
                m_LyckyHuntGuideComment_GameObject.GetComponent<UILuckyHuntGuideComment>().StartOpenBoxGuide();
            }
        }

        /// <summary>
        /// 结束引导
        /// </summary>
        public void EndGuide()
        {
            // Clearing the manager's flag as well stops ShowGuide from starting the guide again on
            // the next InitView.
            UILuckyHuntMgr.Instance.showGuide = false;
            this.showSecondGuide = false;
            GameObjectEx.SetActiveEx(m_LyckyHuntGuideComment_GameObject, false);
        }

        /// <summary>
        /// 左右切换箱子
        /// </summary>
        public void OnClickArrow(string dir)
        {
            if (!this.canClickOther)
                return;
            // Example with three types: from copper (index 0), left gives (0 − 1 + 3) % 3 = 2
            // (silver) and right gives 1 (gold). From silver (index 2), right gives (2 + 1) % 3 =
            // 0 (copper). Adding Count before % keeps the left result from going negative.
            int curIndex = GetCurBoxIndex();
            int newIndex = 0;
            if (dir == "left")
            {
                newIndex = (curIndex - 1 + _boxTypeList.Count) % _boxTypeList.Count;
            }
            else if (dir == "right")
            {
                newIndex = (curIndex + 1) % (_boxTypeList.Count);
            }

            // Writing the manager's curOpenBoxType switches every later lookup to the new type,
            // and UpdateUI then repaints all sections for it.
            UILuckyHuntMgr.Instance.curOpenBoxType = _boxTypeList[newIndex];
            UpdateUI();
        }

        #endregion
    }
}
