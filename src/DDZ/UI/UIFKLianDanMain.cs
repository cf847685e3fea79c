/*
 * Runs a furnace-style draw screen. On open it binds its widgets, registers button and event
 * listeners, and fills coin balances, the VIP bonus, the fire slots and the reward items from
 * FKLianDanMgr.MainData. The one-draw and ten-draw buttons check raffleCoin and either send a draw
 * request through FKLianDanMgr or open its shop; the LDResult event then plays the result back.
 * Playback clones orb images and chains DOTween sequences that fly each orb to its reward item or
 * to the next free fire slot. The last callback clears isShowingResult, writes the returned fire
 * and raffleCoin back, and pops the reward window. A skip toggle kept in PlayerPrefs removes the
 * furnace animation and shortens the delays.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFKLianDanMain : UIBaseView
    {
        public Text m_txtCoin_Text;

        public Text m_txtDiamond_Text;

        public Text m_txtActCoin_Text;

        public Text m_ui_leftTime_Text;

        public GameObject m_ui_jinbifeixing_zhongdian_GameObject;

        /// <summary>
        /// The four fire slots, filled in order 1 to 4. A slot counts as filled when active; a slot
        /// that is active but scaled to zero is held for a fire orb still in flight.
        /// </summary>
        public GameObject m_ObLD1_GameObject;

        public GameObject m_ObLD2_GameObject;

        public GameObject m_ObLD3_GameObject;

        public GameObject m_ObLD4_GameObject;

        /// <summary>
        /// Shown when fire.isFirst is false, while m_ObGoal_GameObject is shown when it is true;
        /// SetFireInfo switches the two.
        /// </summary>
        public GameObject m_ObGoalGold_GameObject;

        public Text m_Cost1txt_Text;

        public Text m_Cost2txt_Text;

        public MButton m_Mbtn1_MButton;

        public MButton m_Mbtn2_MButton;

        /// <summary>
        /// Its isSelect flag is the skip-animation switch that every playback method reads; it is
        /// restored from and saved to PlayerPrefs.
        /// </summary>
        public MButton m_SkipAnibtn_MButton;

        /// <summary>
        /// The four reward items receive gold, thunder, water and wood in order 1 to 4, and
        /// GetAnimationToPosition sends orbs of those kinds to the same items.
        /// </summary>
        public UIFKLianDanRewardItem m_Reward1_UIFKLianDanRewardItem;

        public UIFKLianDanRewardItem m_Reward2_UIFKLianDanRewardItem;

        public UIFKLianDanRewardItem m_Reward3_UIFKLianDanRewardItem;

        public UIFKLianDanRewardItem m_Reward4_UIFKLianDanRewardItem;

        /// <summary>
        /// Parent that orb clones are moved under, keeping their world position, so they can fly
        /// across the screen.
        /// </summary>
        public RectTransform m_Left_RectTransform;

        public RectTransform m_Right_RectTransform;

        public Image m_vipImg_Image;

        public Text m_detailTxt_Text;

        /// <summary>
        /// Template cloned under every orb that appears.
        /// </summary>
        public GameObject m_ObEffect_GameObject;

        public GameObject m_ObGoal_GameObject;

        public Text m_TitleDes_Text;

        /// <summary>
        /// The ten lindan images are start points for the orbs of a multi-draw, indexed by draw
        /// order. The first five also supply the fire, gold, thunder, water and wood textures.
        /// </summary>
        public RawImage m_lindan1_RawImage;

        public RawImage m_lindan2_RawImage;

        public RawImage m_lindan3_RawImage;

        public RawImage m_lindan4_RawImage;

        public RawImage m_lindan5_RawImage;

        public RawImage m_lindan6_RawImage;

        public RawImage m_lindan7_RawImage;

        public RawImage m_lindan8_RawImage;

        public RawImage m_lindan9_RawImage;

        public RawImage m_lindan10_RawImage;

        /// <summary>
        /// Start point for a single draw, and the point that multi-draw orbs pop out from.
        /// </summary>
        public RawImage m_lindanCenter_RawImage;

        /// <summary>
        /// Trail templates, one per item kind; GetAnimationTuoWeiEffect clones the one that matches
        /// an orb.
        /// </summary>
        public GameObject m_MoveWood_GameObject;

        public GameObject m_MoveGold_GameObject;

        public GameObject m_MoveThunder_GameObject;

        public GameObject m_MoveFire_GameObject;

        public GameObject m_MoveWater_GameObject;

        /// <summary>
        /// Enabled and played by CommonAni only when skip is off.
        /// </summary>
        public Animator m_DanLuEff_Animator;

        public GameObject m_BubbleTips_GameObject;

        public Image m_tips_img_reward_Image;

        public Text m_bubbleTips_text_name_Text;

        public Text m_bubbleTips_text_des_Text;

        public GameObject m_img_bg_n_GameObject;

        public GameObject m_img_bg_s_GameObject;

        public GameObject m_FireSpEffect_GameObject;

        /// <summary>
        /// Turned on when a fire orb lands while all four slots are active, and turned off again by
        /// HideRewardNumInfo.
        /// </summary>
        public GameObject m_FireKuangEff_GameObject;

        /// <summary>
        /// RegisterButton replaces this with the component's own list object, so the Clear in
        /// UnRegisterButton empties that same list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Filled by InitLingZhuObj. Its index order matters to CreateOneAppearObj and
        /// GetDefferentTexture.
        /// </summary>
        private List<RawImage> appearLingZhuList = new List<RawImage>();

        /// <summary>
        /// Set by CommonAni when a playback starts and cleared only in the final callback of a
        /// result sequence. While set, clicks only show a wait tip and LianDanAction does nothing.
        /// </summary>
        private bool isShowingResult ;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// Fields are read one after another after Reset, each with its own cast, so adding,
        /// removing or reordering a line shifts every later field onto the wrong component.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents componmentsInfo = gameObject.GetComponent<UIRuntimeComponents>();
            componmentsInfo.Reset();
            m_txtCoin_Text = (Text) componmentsInfo.CurrentObject();
            m_txtDiamond_Text = (Text) componmentsInfo.CurrentObject();
            m_txtActCoin_Text = (Text) componmentsInfo.CurrentObject();
            m_ui_leftTime_Text = (Text) componmentsInfo.CurrentObject();
            m_ui_jinbifeixing_zhongdian_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_ObLD1_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_ObLD2_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_ObLD3_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_ObLD4_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_ObGoalGold_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_Cost1txt_Text = (Text) componmentsInfo.CurrentObject();
            m_Cost2txt_Text = (Text) componmentsInfo.CurrentObject();
            m_Mbtn1_MButton = (MButton) componmentsInfo.CurrentObject();
            m_Mbtn2_MButton = (MButton) componmentsInfo.CurrentObject();
            m_SkipAnibtn_MButton = (MButton) componmentsInfo.CurrentObject();
            m_Reward1_UIFKLianDanRewardItem = (UIFKLianDanRewardItem) componmentsInfo.CurrentObject();
            m_Reward2_UIFKLianDanRewardItem = (UIFKLianDanRewardItem) componmentsInfo.CurrentObject();
            m_Reward3_UIFKLianDanRewardItem = (UIFKLianDanRewardItem) componmentsInfo.CurrentObject();
            m_Reward4_UIFKLianDanRewardItem = (UIFKLianDanRewardItem) componmentsInfo.CurrentObject();
            m_Left_RectTransform = (RectTransform) componmentsInfo.CurrentObject();
            m_Right_RectTransform = (RectTransform) componmentsInfo.CurrentObject();
            m_vipImg_Image = (Image) componmentsInfo.CurrentObject();
            m_detailTxt_Text = (Text) componmentsInfo.CurrentObject();
            m_ObEffect_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_ObGoal_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_TitleDes_Text = (Text) componmentsInfo.CurrentObject();
            m_lindan1_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan2_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan3_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan4_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan5_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan6_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan7_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan8_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan9_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindan10_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_lindanCenter_RawImage = (RawImage) componmentsInfo.CurrentObject();
            m_MoveWood_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_MoveGold_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_MoveThunder_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_MoveFire_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_MoveWater_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_DanLuEff_Animator = (Animator) componmentsInfo.CurrentObject();
            m_BubbleTips_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_tips_img_reward_Image = (Image) componmentsInfo.CurrentObject();
            m_bubbleTips_text_name_Text = (Text) componmentsInfo.CurrentObject();
            m_bubbleTips_text_des_Text = (Text) componmentsInfo.CurrentObject();
            m_img_bg_n_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_img_bg_s_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_FireSpEffect_GameObject = (GameObject) componmentsInfo.CurrentObject();
            m_FireKuangEff_GameObject = (GameObject) componmentsInfo.CurrentObject();
        }

        /// <summary>
        /// Adds OnButtonClick to each button the component lists. Because ButtonList is that same
        /// list, the Contains check in AddButtonListener adds nothing new.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents componmentsInfo = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = componmentsInfo.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Goes backwards because RemoveButtonListener removes each entry from the list being
            // walked.
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears the button's listeners first, so registering twice still leaves exactly one
        /// OnButtonClick handler.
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
        /// Sends the tracking event for this screen, then wires the buttons and events before
        /// InitView fills the UI. OnDestroy sends the tracking event back to "hall".
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            EventCenter.Instance.SendEvent(EGameEvent.TrackingSystemOptions, "huodong_liandan"); 
            RegisterButton();
            RegisterEventHandler();
            InitView();
        }

        /// <summary>
        /// Each Register here has a matching Unregister in UnRegisterEventHandler; keep the two
        /// lists in step so no handler outlives the view.
        /// </summary>
        public void RegisterEventHandler()
        {
            // 监听VIP升级
            EventCenter.Instance.Register(EGameEvent.User_UpdateUserVipLevel, OnRecUpdateVip);
            EventCenter.Instance.Register(EGameEvent.TopUserDataChange, UpdateTopUserData);
            EventCenter.Instance.Register(EGameEvent.LDResult, ShowLDResult);
            EventCenter.Instance.Register(EGameEvent.UpdateMainUI, UpdateMainData);
            EventCenter.Instance.Register(EGameEvent.TurntableReopenCoinBubbleTips, ResetBubble);
        }
                
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EGameEvent.User_UpdateUserVipLevel, OnRecUpdateVip);
            EventCenter.Instance.Unregister(EGameEvent.TopUserDataChange, UpdateTopUserData);
            EventCenter.Instance.Unregister(EGameEvent.LDResult, ShowLDResult);
            EventCenter.Instance.Unregister(EGameEvent.UpdateMainUI, UpdateMainData);
            EventCenter.Instance.Unregister(EGameEvent.TurntableReopenCoinBubbleTips, ResetBubble);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
            EventCenter.Instance.SendEvent(EGameEvent.TrackingSystemOptions, "hall"); 
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        /// <summary>
        /// 界面控件初始化
        /// </summary>
        public void InitView()
        {
            InitLingZhuObj();
            UpdateTopUserData();
            UpdateVip();
            UpdateMainData();
        }

        /// <summary>
        /// 界面控件赋值
        /// </summary>
        public void SetView()
        {
        }

        /// <summary>
        /// These values must match the eventID set on each button. ui_bg and btn_back have no
        /// matching case, so clicking ui_bg only hides the bubble tip.
        /// </summary>
        private enum MButtonEventID
        {
            ui_bg = 1,
            btn_back = 2,
            ui_help = 3,
            _detailBtn = 4,
            Mbtn1 = 5,
            Mbtn2 = 6,
            SkipAnibtn = 7,
            btn_coin = 8,
            btn_diamond = 9,
            btn_act_coin = 10,
        }

        /// <summary>
        /// Order of checks: ignore null, ignore a repeat click, hide the bubble tip on any click,
        /// then refuse everything while a result is playing. Only after that does it dispatch by
        /// eventID.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, false);

            if (isShowingResult)
            {
                GameCommon.ShowTips("请稍候");
                return;
            }
            switch (mButton.eventID)
            {
                case (int) MButtonEventID.btn_back:
                    // Asks for fresh activity collection info before closing, so the screen
                    // underneath can refresh.
                    Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFKLianDanMain>();
                    break;
                case (int) MButtonEventID.ui_help:
                    // Reads the "liandanlu" item from the "rule" config. A missing title or
                    // content keeps CommonRuleViewData's default; if the item is missing, no
                    // window opens.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out var rule, "liandanlu"))
                    {
                        CommonRuleViewData data = new CommonRuleViewData();
                        if (rule.TryGetString(out var title, "title"))
                        {
                            data.title = title;
                        }

                        if (rule.TryGetString(out var content, "content"))
                        {
                            data.content = content;
                        }

                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
                    }
                    break;
                case (int) MButtonEventID.Mbtn1:
                    // Single draw; Mbtn2 below asks for ten.
                    LianDanAction(1);
                    break;
                case (int) MButtonEventID.Mbtn2:
                    LianDanAction(10);
                    break;
                case (int) MButtonEventID.SkipAnibtn:
                    SkipAnimation();
                    break;
                case (int) MButtonEventID.btn_coin:
                    // After the store opens, its callback sends TopUserDataChange, which this view
                    // also listens for, and jumps to the coin tab. The diamond case does the same
                    // with its own tab.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(view =>
                    {
                        EventCenter.Instance.SendEvent(EGameEvent.TopUserDataChange); 
                        EventCenter.Instance.SendEvent(EGameEvent.JumpToGameStore, "coin");  
                    });
                    break;
                case (int) MButtonEventID.btn_diamond:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIStoreViewInGame>(view =>
                    {
                        EventCenter.Instance.SendEvent(EGameEvent.TopUserDataChange); 
                        EventCenter.Instance.SendEvent(EGameEvent.JumpToGameStore, "diamond");  
                    });
                    break;
                case (int) MButtonEventID.btn_act_coin:
                    Singleton<FKLianDanMgr>.Instance.OpenShopView(1);
                    break;
                case (int) MButtonEventID._detailBtn:
                    // The detail view gets MainData's vipK list, or null if MainData is null,
                    // before InitContent builds its content.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(view =>
                    {
                        (view as UITurntableGameDetailView).vipBonusList=Singleton<FKLianDanMgr>.Instance.MainData?.vipK;
                        (view as UITurntableGameDetailView).InitContent();
                    });
                    break;
            }
        }

        private void InitLingZhuObj()
        {
            appearLingZhuList.Add(m_lindan1_RawImage);
            appearLingZhuList.Add(m_lindan2_RawImage);
            appearLingZhuList.Add(m_lindan3_RawImage);
            appearLingZhuList.Add(m_lindan4_RawImage);
            appearLingZhuList.Add(m_lindan5_RawImage);
            appearLingZhuList.Add(m_lindan6_RawImage);
            appearLingZhuList.Add(m_lindan7_RawImage);
            appearLingZhuList.Add(m_lindan8_RawImage);
            appearLingZhuList.Add(m_lindan9_RawImage);
            appearLingZhuList.Add(m_lindan10_RawImage);
        }

        /// <summary>
        /// VIP改变时的监听
        /// </summary>
        public void OnRecUpdateVip()
        {
            Singleton<FKLianDanMgr>.Instance.GetFKLianDanMsg();
            UpdateVip();
        }

        /// <summary>
        /// Both the icon path and the bonus index use PrivilegeLevel. At level 3 it loads vip_3.png
        /// and shows vipK[3] as a percent, so vipK must have an entry for every level.
        /// </summary>
        public void UpdateVip()
        {
            GameCommon.LoadImage(m_vipImg_Image,
                string.Format("UI/Atlas/privilege/vip_{0}.png", MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel),
                ImageSizeType.None);
            m_detailTxt_Text.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>",Singleton<FKLianDanMgr>.Instance.MainData.vipK[MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel]);
        }

        private void UpdateTopUserData()
        {
            // The coin balance shown is chip plus tableChip.
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip+UserData.Instance.tableChip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
            m_txtActCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.raffleCoin);
        }

        /// <summary>
        /// Does nothing while MainData is null. Otherwise it starts a countdown on the time text,
        /// lays out fire slots and rewards, shows the ten-draw cost, and restores the skip toggle
        /// from PlayerPrefs.
        /// </summary>
        private void UpdateMainData()
        {
            var data = Singleton<FKLianDanMgr>.Instance.MainData;
            if(data == null)
                return;

            StartCoroutine(GameCommon.IELeftTimeCountdown(m_ui_leftTime_Text, data.leftTime,"剩余时间："));
            // SetFireInfo reads fire without a null check, so data.info must be present here;
            // SetRewardInfos below returns early on a null info.
            SetFireInfo(data.info?.fire);
            SetRewardInfos(data.info);
            m_Cost2txt_Text.text = "x" + data.tenConsume;
            m_SkipAnibtn_MButton.isSelect = GetOrSaveSkipOperation();
            m_SkipAnibtn_MButton.selectShow.SetActive(m_SkipAnibtn_MButton.isSelect);
        }

        /// <summary>
        /// Example: with now = 2, slots 1 and 2 are active and 3 and 4 hidden. Every slot's scale
        /// goes back to one, which also releases any slot held at scale zero during playback.
        /// </summary>
        private void SetFireInfo(FKLianDanMainFireInfo fireInfo)
        {
            m_ObLD1_GameObject.SetActive(fireInfo.now >= 1);
            m_ObLD1_GameObject.transform.localScale = Vector3.one;
            m_ObLD2_GameObject.SetActive(fireInfo.now >= 2);
            m_ObLD2_GameObject.transform.localScale = Vector3.one;
            m_ObLD3_GameObject.SetActive(fireInfo.now >= 3);
            m_ObLD3_GameObject.transform.localScale = Vector3.one;
            m_ObLD4_GameObject.SetActive(fireInfo.now >= 4);
            m_ObLD4_GameObject.transform.localScale = Vector3.one;
            m_ObGoal_GameObject.SetActive(fireInfo.isFirst);
            m_ObGoalGold_GameObject.SetActive(!fireInfo.isFirst);
            if (fireInfo.isFirst)
            {
                m_TitleDes_Text.text = "集齐4颗火灵丹获得稀有称号";
            }
            else
            {
                m_TitleDes_Text.text = "集齐4颗火灵丹获得" + GameCommon.ConvertLongNum2DisplayStr(fireInfo.userChipCount) + "金币";
            }
        }

        /// <summary>
        /// Returns early on null; each item gets its own part of the info, in the same order as the
        /// reward fields.
        /// </summary>
        private void SetRewardInfos(FKLianDanMainInfo rewardInfo)
        {
            if(rewardInfo == null)
                return;
            m_Reward1_UIFKLianDanRewardItem.SetData(rewardInfo.gold);
            m_Reward2_UIFKLianDanRewardItem.SetData(rewardInfo.thunder);
            m_Reward3_UIFKLianDanRewardItem.SetData(rewardInfo.water);
            m_Reward4_UIFKLianDanRewardItem.SetData(rewardInfo.wood);
        }
        /// <summary>
        /// Flips the toggle, updates its check mark, and saves the new state straight away.
        /// </summary>
        private void SkipAnimation()
        {
            m_SkipAnibtn_MButton.isSelect = !m_SkipAnibtn_MButton.isSelect;
            m_SkipAnibtn_MButton.selectShow.SetActive(m_SkipAnibtn_MButton.isSelect);
            GetOrSaveSkipOperation(false);
        }

        /// <summary>
        /// Get mode returns whether the stored value is above zero, with 0 as the default. Save
        /// mode writes 1 or 0 from the button and returns false, which callers ignore.
        /// </summary>
        private bool GetOrSaveSkipOperation(bool isGet = true)
        {
            if (isGet)
            {
                return PlayerPrefs.GetInt("FkLianDanSkipAni", 0) > 0;
            }
            else
            {
                PlayerPrefs.SetInt("FkLianDanSkipAni",m_SkipAnibtn_MButton.isSelect ? 1 : 0);
                return false;
            }
        }

        /// <summary>
        /// Example for ten: with tenConsume 90 and raffleCoin 30 it opens the shop with 60, the
        /// shortfall. If MainData is null the request is sent without a cost check. A single draw
        /// needs at least 1 raffleCoin; otherwise the shop opens with 1.
        /// </summary>
        private void LianDanAction(int num)
        {
            if(isShowingResult)
                return;
            
            if (num == 10)
            {
                if (Singleton<FKLianDanMgr>.Instance.MainData != null)
                {
                    if (UserData.Instance.raffleCoin >= Singleton<FKLianDanMgr>.Instance.MainData.tenConsume)
                    {
                        Singleton<FKLianDanMgr>.Instance.SendFKLianDanMsg(10);
                    }
                    else
                    {
                        Singleton<FKLianDanMgr>.Instance.OpenShopView(Singleton<FKLianDanMgr>.Instance.MainData.tenConsume - (int)UserData.Instance.raffleCoin);
                    }
                }
                else
                {
                    Singleton<FKLianDanMgr>.Instance.SendFKLianDanMsg(10);
                }
            }
            else
            {
                if (UserData.Instance.raffleCoin >= 1)
                {
                    Singleton<FKLianDanMgr>.Instance.SendFKLianDanMsg(1);
                }
                else
                {
                    Singleton<FKLianDanMgr>.Instance.OpenShopView(1);
                }
            }
        }


        /// <summary>
        /// Copies the server's fire state into MainData and redraws the slots from it, which undoes
        /// the temporary slot changes made during playback. It also stores and shows the new
        /// raffleCoin.
        /// </summary>
        private void RefreshInfoByResData(FKLianDanResResult resData)
        {
            Singleton<FKLianDanMgr>.Instance.MainData.info.fire = resData.fire;
            SetFireInfo(Singleton<FKLianDanMgr>.Instance.MainData.info.fire);
            m_txtActCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(resData.raffleCoin); ;
            UserData.Instance.raffleCoin = resData.raffleCoin;
        }

        /// <summary>
        /// Fills the first slot that is hidden or held at zero scale. In a multi-draw, held slots
        /// are active at zero scale, so a landing fire orb fills the first held slot rather than
        /// skipping it.
        /// </summary>
        private void OpenOneFireInfo()
        {
            if (!m_ObLD1_GameObject.activeSelf || (m_ObLD1_GameObject.activeSelf && m_ObLD1_GameObject.transform.localScale == Vector3.zero))
            {
                m_ObLD1_GameObject.SetActive(true);
                m_ObLD1_GameObject.transform.localScale = Vector3.one;
            }
            else if (!m_ObLD2_GameObject.activeSelf || (m_ObLD2_GameObject.activeSelf && m_ObLD2_GameObject.transform.localScale == Vector3.zero))
            {
                m_ObLD2_GameObject.SetActive(true);
                m_ObLD2_GameObject.transform.localScale = Vector3.one;
            }
            else if (!m_ObLD3_GameObject.activeSelf  || (m_ObLD3_GameObject.activeSelf && m_ObLD3_GameObject.transform.localScale == Vector3.zero))
            {
                m_ObLD3_GameObject.SetActive(true);
                m_ObLD3_GameObject.transform.localScale = Vector3.one;
            }
            else if (!m_ObLD4_GameObject.activeSelf || (m_ObLD4_GameObject.activeSelf && m_ObLD4_GameObject.transform.localScale == Vector3.zero))
            {
                m_ObLD4_GameObject.SetActive(true);
                m_ObLD4_GameObject.transform.localScale = Vector3.one;
            }
        }

        private void HideRewardNumInfo()
        {
            m_Reward1_UIFKLianDanRewardItem.ShowReceiveAni(false);
            m_Reward2_UIFKLianDanRewardItem.ShowReceiveAni(false);
            m_Reward3_UIFKLianDanRewardItem.ShowReceiveAni(false);
            m_Reward4_UIFKLianDanRewardItem.ShowReceiveAni(false);
            m_FireKuangEff_GameObject.SetActive(false);
        }

        /// <summary>
        /// Takes the single path only when there is exactly one result entry with a count of 1. One
        /// entry with a count of 10, or several entries, goes through ShowMultiNumResult.
        /// </summary>
        private void ShowLDResult()
        {
            if(Singleton<FKLianDanMgr>.Instance.ResData != null)
            {
                var resData = Singleton<FKLianDanMgr>.Instance.ResData;
                if (resData.stoveResult.Count == 1 && resData.stoveResult[0].count == 1)
                {
                    ShowOneNumResult(resData);
                }
                else
                {
                    ShowMultiNumResult(resData);
                }
            }
        }

        /// <summary>
        /// Fills each reward's picture and description from the "item" config by itemId, changing
        /// the reward objects themselves. A missing key keeps the value already on the reward.
        /// </summary>
        private void PopRewardWindow(FKLianDanResResult resData)
        {
            List<RewardItem> rewardItems = new List<RewardItem>();
            foreach (Reward reward in resData.rewards)
            {
                string itemId = reward.itemId;
                //icon描述
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string icon, itemId, "imagePath"))
                {
                    reward.pic = icon;
                }

                //name描述
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string name, itemId, "desc"))
                {
                    reward.desc = name;
                }

                string icon1 = reward.pic;
                string desc = reward.desc;
                long count = reward.count;
                rewardItems.Add(new RewardItem(itemId, icon1, desc, count));
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, null, "确定");
        }


        /// <summary>
        /// Timeline: the furnace delay (2.3 s, or 0 with skip), then the appear-and-fly animation,
        /// then 1.55 s, then cleanup. The single orb is cloned at the center image because no index
        /// is passed.
        /// </summary>
        private void ShowOneNumResult(FKLianDanResResult resData)
        {
            float preDelayTime = CommonAni();
            
            GameObject oneObj = CreateOneAppearObj(resData.stoveResult[0].itemId);
            
            Sequence seq1 = DOTween.Sequence();
            seq1.AppendInterval(preDelayTime);
            CreateAppearAni(oneObj.transform,seq1,resData.stoveResult[0].itemId);
            seq1.AppendInterval(1.55f);
            seq1.AppendCallback(() =>
            {
                isShowingResult = false;
                Destroy(oneObj);
                RefreshInfoByResData(resData);
                PopRewardWindow(resData);
                HideRewardNumInfo();
            });
        }

        /// <summary>
        /// Builds one independent sequence per orb. Orb k waits the furnace delay plus k times
        /// appearInterval before popping in, then waits again before flying, so all orbs appear
        /// first and then fly 0.1 s apart.
        /// </summary>
        private void ShowMultiNumResult(FKLianDanResResult resData)
        {
            float preDelayTime = CommonAni();
            float appearInterval = 0.2f;
            float flyInterval = 0.1f;
            int goalCount = 0;
           
            for (int i = 0; i < resData.stoveResult.Count; i++)
            {
                // goalCount is the total orbs across all entries; the hold before flying uses it
                // to line up the flights.
                goalCount += (int)resData.stoveResult[i].count;
            }

            int allCount = 0;
            
            for (int i = 0; i < resData.stoveResult.Count; i++)
            {
                string itemId = resData.stoveResult[i].itemId;
                for (int j = 0; j < resData.stoveResult[i].count; j++)
                {
                    GameObject oneObj = CreateOneAppearObj(itemId, allCount);
                    Sequence seq1 = DOTween.Sequence();
                    if (!m_SkipAnibtn_MButton.isSelect)
                    {
                        seq1.AppendInterval(preDelayTime + allCount * appearInterval);
                        CreateMultiAppearAni(oneObj.transform, seq1);
                    }
                    else
                    {
                        // With skip on, the appear stagger is dropped, leaving only the fly
                        // stagger of allCount times 0.1 s.
                        appearInterval = 0f;
                    }
                    // Example, ten orbs, no skip: orb k holds (9 − k) × 0.2 + k × 0.1 s. Counting
                    // from the start, its flight begins at 2.3 + 0.2k + 0.2 + (9 − k) × 0.2 + 0.1k
                    // = 4.3 + 0.1k s, from 4.3 s for orb 0 to 5.2 s for orb 9.
                    CreateAppearAni(oneObj.transform, seq1, itemId, false,
                        (goalCount - 1 - allCount) * appearInterval + allCount * flyInterval);

                    Transform fireToOpened = null;
                    // CreateAppearAni has already chosen the first hidden slot as this orb's
                    // target. Turning that slot on at zero scale holds it, so the next fire orb
                    // targets the slot after. If all four are already active, the target is
                    // Vector3.zero and nothing is held.
                    if (itemId == "fakeItem:stoveFire")
                    {
                        fireToOpened = GetFireToOpen();
                        if (fireToOpened != null)
                        {
                            fireToOpened.gameObject.SetActive(true);
                            fireToOpened.localScale = Vector3.zero;
                        }
                    }
                    // Runs when this orb's animation ends: removes the clone and shows its held
                    // slot at full size.
                    seq1.AppendCallback(() =>
                    {
                        Destroy(oneObj);
                        if (fireToOpened != null)
                        {
                            fireToOpened.localScale = Vector3.one;
                        }
                    });

                    // Only the last orb gets the closing wait and cleanup. Its flight starts
                    // latest (see the timing above), so its callback is the last to run.
                    if (i == resData.stoveResult.Count - 1 && j == resData.stoveResult[i].count - 1)
                    {
                        seq1.AppendInterval(1.55f);
                        seq1.AppendCallback(() =>
                        {
                            isShowingResult = false;
                            RefreshInfoByResData(resData);
                            PopRewardWindow(resData);
                            HideRewardNumInfo();
                        });
                    }
                    allCount++;
                }
            }
        }

        /// <summary>
        /// Starts every playback by setting isShowingResult. Returns the time to wait for the
        /// furnace animation and sound, or 0 with skip on, in which case the animator is not
        /// started.
        /// </summary>
        private float CommonAni()
        {
            isShowingResult = true;
            if (m_SkipAnibtn_MButton.isSelect)
            {
                return 0f;
            }
            m_DanLuEff_Animator.enabled = true;
            m_DanLuEff_Animator.Play("liandanlu_choujiang");
            SoundMgr.Instance.PlayVoice("audio_fkliandan_luzi");
            return 2.3f;
        }

        /// <summary>
        /// An index inside the lindan list clones that image; -1 or an index of 10 or more clones
        /// the center image. The clone is placed on its template, then moved under
        /// m_Left_RectTransform keeping its world position, and given the item's texture, the
        /// shared effect, a trail and, for fire, an extra effect.
        /// </summary>
        private GameObject CreateOneAppearObj(string itemId,int num = -1)
        {
            GameObject carbob = m_lindanCenter_RawImage.gameObject;
            if (num >= 0 && num < appearLingZhuList.Count)
            {
                carbob = appearLingZhuList[num].gameObject;
            }

            var objTransform = Instantiate(carbob);
            if (objTransform.TryGetComponent<RawImage>(out var image))
            {
                objTransform.SetActive(true);
                objTransform.transform.SetParent(carbob.transform);
                objTransform.transform.localScale = Vector3.zero;
                objTransform.transform.localPosition = Vector3.zero;
                objTransform.transform.SetParent(m_Left_RectTransform, true);
                image.texture = GetDefferentTexture(itemId);
                
                var effect1 = Instantiate(m_ObEffect_GameObject);
                effect1.transform.SetParent(objTransform.transform);
                effect1.transform.localPosition = Vector3.zero;
                effect1.transform.localScale = Vector3.one;
                var effect2 = GetAnimationTuoWeiEffect(itemId);
                effect2.transform.SetParent(objTransform.transform);
                effect2.transform.localPosition = Vector3.zero;
                effect2.transform.localScale = Vector3.one;
                effect2.SetActive(true);
                if (itemId == "fakeItem:stoveFire")
                {
                    GameObject effect3 = Instantiate(m_FireSpEffect_GameObject, objTransform.transform);
                    effect3.SetActive(true);
                    effect3.transform.localPosition = Vector3.zero;
                    effect3.transform.localScale = Vector3.one;
                }

                return objTransform;
            }

            return null;
        }

        /// <summary>
        /// Timeline added to seq: jump to full scale, fade in over 0.6 s unless skip is on or
        /// hasFadeIn is false, hold beforeMoveTime, play the fly sound, move and shrink to half
        /// over 0.5 s, hide and reset the scale, then run the landing callback.
        /// </summary>
        private void CreateAppearAni(Transform objTransform,Sequence seq,string itemId,bool hasFadeIn = true,float beforeMoveTime = 0.2f)
        {
            if (objTransform.TryGetComponent<MaskableGraphic>(out var image1))
            {
                seq.Append(objTransform.DOScale(1f, 0f));
                Color goalColor = image1.color;
                Color initColor = new Color(goalColor.r, goalColor.g, goalColor.b, 0);
                if (!m_SkipAnibtn_MButton.isSelect)
                {
                    if (hasFadeIn)
                    {
                        image1.color = initColor;
                        seq.Append(image1.DOColor(goalColor, 0.6f));
                    }
                }
                else
                {
                    if (hasFadeIn)
                    {
                        // With skip on, only the single-draw path (hasFadeIn true) drops its hold;
                        // the multi path keeps its computed hold.
                        beforeMoveTime = 0f;
                    }
                }

                seq.AppendInterval(beforeMoveTime);
                seq.AppendCallback(PlayFlyVoice);
                UIFKLianDanRewardItem rewardContainer = null;
                // The target is worked out now, while the sequence is being built, not when the
                // flight starts; the fire-slot holding in ShowMultiNumResult depends on this.
                var targetPosition  =  GetAnimationToPosition(itemId, out rewardContainer);
                seq.Append(objTransform.DOMove(targetPosition, 0.5f).SetEase(Ease.InOutExpo));
                seq.Join(objTransform.DOScale(0.5f, 0.5f).SetEase(Ease.InOutExpo));
                
                seq.Append(image1.DOColor(initColor, 0.01f));
                seq.Join(objTransform.DOScale(1f, 0f));
                // On landing the first child of the clone is shown. An orb bound for a reward item
                // plays that item's receive animation; a fire orb, or any item with no reward
                // item, goes to the fire-slot handling.
                seq.AppendCallback(() =>
                {
                    objTransform.GetChild(0).gameObject.SetActive(true);
                    if (rewardContainer != null)
                    {
                        rewardContainer.ShowReceiveAni();
                    }
                    else
                    {
                        // Checked before the slot is filled. In a multi-draw, held slots are
                        // already active and count as collected here.
                        if (CollectFireAll())
                        {
                            m_FireKuangEff_GameObject.SetActive(true);
                        }
                        OpenOneFireInfo();
                    }
                });
            }
        }

        /// <summary>
        /// DOMove saves the orb's current position, its lindan image, as the end point; the last
        /// line then moves the orb to the center. So it pops from the center to its spot over 0.2 s
        /// while growing from 0.2 to full scale.
        /// </summary>
        private void CreateMultiAppearAni(Transform objTransform, Sequence seq)
        {
            objTransform.localScale = Vector3.zero;
            seq.Append(objTransform.DOScale(0.2f, 0f));
            seq.AppendCallback(PlayMultiAppearOneVoice);
            seq.Append(objTransform.DOMove(objTransform.position, 0.2f).SetEase(Ease.InOutExpo));
            seq.Join(objTransform.DOScale(1f, 0.2f));
            objTransform.position = m_lindanCenter_RawImage.transform.position;
        }

        /// <summary>
        /// Fire goes to the first hidden slot, or to Vector3.zero when all four are active.
        /// rewardContainer stays null for fire and for unknown items, whose target is also
        /// Vector3.zero.
        /// </summary>
        private Vector3 GetAnimationToPosition(string itemId,out UIFKLianDanRewardItem rewardContainer)
        {
            rewardContainer = null;
            switch (itemId)
            {
                case "fakeItem:stoveFire":
                    Transform f = GetFireToOpen();
                    if (f != null)
                    {
                        return f.position;
                    }
                    return Vector3.zero;
                case "fakeItem:stoveGold":
                    rewardContainer = m_Reward1_UIFKLianDanRewardItem;
                    return m_Reward1_UIFKLianDanRewardItem.GetHeadWorldPosition();
                case "fakeItem:stoveThunder":
                    rewardContainer = m_Reward2_UIFKLianDanRewardItem;
                    return m_Reward2_UIFKLianDanRewardItem.GetHeadWorldPosition();
                case "fakeItem:stoveWater":
                    rewardContainer = m_Reward3_UIFKLianDanRewardItem;
                    return m_Reward3_UIFKLianDanRewardItem.GetHeadWorldPosition();
                case "fakeItem:stoveWood":
                    rewardContainer = m_Reward4_UIFKLianDanRewardItem;
                    return m_Reward4_UIFKLianDanRewardItem.GetHeadWorldPosition();
                default:
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// Checks slots 1 to 4 in order and returns the first inactive one, or null when all are
        /// active. Zero-scale held slots are active and so are skipped.
        /// </summary>
        private Transform GetFireToOpen()
        {
            if (!m_ObLD1_GameObject.activeSelf)
            {
                return m_ObLD1_GameObject.transform;
            }
            if (!m_ObLD2_GameObject.activeSelf)
            {
                return m_ObLD2_GameObject.transform;
            }
            if (!m_ObLD3_GameObject.activeSelf)
            {
                return m_ObLD3_GameObject.transform;
            }
            if (!m_ObLD4_GameObject.activeSelf)
            {
                return m_ObLD4_GameObject.transform;
            }
            return null;
        }

        /// <summary>
        /// Returns a new clone of the trail for the item's kind; the caller attaches it to the orb.
        /// </summary>
        private GameObject GetAnimationTuoWeiEffect(string itemId)
        {
            switch (itemId)
            {
                case "fakeItem:stoveFire":
                    return Instantiate(m_MoveFire_GameObject);
                case "fakeItem:stoveGold":
                    return Instantiate(m_MoveGold_GameObject);
                case "fakeItem:stoveThunder":
                    return Instantiate(m_MoveThunder_GameObject);
                case "fakeItem:stoveWater":
                    return Instantiate(m_MoveWater_GameObject);
                case "fakeItem:stoveWood":
                    return Instantiate(m_MoveWood_GameObject);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The indexes follow the order InitLingZhuObj adds images, so lindan1 to lindan5 must hold
        /// the fire, gold, thunder, water and wood textures.
        /// </summary>
        private Texture GetDefferentTexture(string itemId)
        {
            switch (itemId)
            {
                case "fakeItem:stoveFire":
                    return appearLingZhuList[0].texture;
                case "fakeItem:stoveGold":
                    return appearLingZhuList[1].texture;
                case "fakeItem:stoveThunder":
                    return appearLingZhuList[2].texture;
                case "fakeItem:stoveWater":
                    return appearLingZhuList[3].texture;
                case "fakeItem:stoveWood":
                    return appearLingZhuList[4].texture;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 4火焰丹是否已集齐
        /// </summary>
        /// <returns></returns>
        private bool CollectFireAll()
        {
            return m_ObLD1_GameObject.activeSelf && 
                   m_ObLD2_GameObject.activeSelf && 
                   m_ObLD3_GameObject.activeSelf &&
                   m_ObLD4_GameObject.activeSelf;
        }

        private void PlayFlyVoice()
        {
            SoundMgr.Instance.PlayVoice("audio_fkliandan_fly");
        }

        private void PlayMultiAppearOneVoice()
        {
            SoundMgr.Instance.PlayVoice("audio_fkliandan_one");
        }
        
        /// <summary>
        /// Opens the bubble tip at the world position stored in PopPosition. If that lands more
        /// than 400 units left in local space, it moves right by 152 and uses the s background
        /// instead of n. Example: local x −450 becomes −298 and bg_s is shown.
        /// </summary>
        private void ResetBubble()
        {
            GameObjectEx.SetActiveEx(m_BubbleTips_GameObject, true);
            bool showGood = true;
            var rectTransform = m_BubbleTips_GameObject.GetComponent<RectTransform>();
            rectTransform.position = Singleton<FKLianDanMgr>.Instance.PopPosition;
            if (rectTransform.localPosition.x < -400)
            {
                rectTransform.localPosition = new Vector3(rectTransform.localPosition.x + 152, rectTransform.localPosition.y, rectTransform.localPosition.z);
                showGood = false;
            }

            m_img_bg_n_GameObject.SetActive(showGood);
            m_img_bg_s_GameObject.SetActive(!showGood);
            
            string itemDataId = Singleton<FKLianDanMgr>.Instance.PopItemId;
            // With an empty item id, the previous image and texts stay in place. A config entry
            // missing name or desc leaves that text unchanged.
            if (!string.IsNullOrEmpty(itemDataId))
            {
                GameCommon.LoadImageByItemId(m_tips_img_reward_Image, "item",itemDataId, "imagePath");
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("item", out var item, itemDataId))
                {
                    if (item.TryGetString(out var name, "name"))
                    {
                        m_bubbleTips_text_name_Text.text = name;
                    }
                    if (item.TryGetString(out var desc, "desc"))
                    {
                        m_bubbleTips_text_des_Text.text = desc;
                    }
                }
            }
        }
    }
}
