/*
 * Runs a two-stage prize wheel screen, a low wheel that upgrades to a luxury wheel, and reads all
 * its data from the TurntableGameMgr singleton. Awake fills labels and VIP items through InitView,
 * then hooks up the buttons and the EventCenter handlers. A draw button calls SendTurnReq, and the
 * UI_TURNTABLE_GAME_GET event then runs ShowRewardsDetail, which spins the wheel to the returned
 * index in PlayRotation and then opens the detail panel. Collecting opens the reward window, and
 * UI_TURNTABLE_GAME_GETREWARD runs ShowRewards, which either upgrades a low wheel to luxury or
 * closes the window. The isRotation flag is shared by all these steps and blocks button clicks
 * while any spin or upgrade animation runs.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Only one wheel is visible at a time, chosen by TurntableGameMgr.turntableGameType. That
    /// value is Low until a low-wheel reward finishes and is reset to Low again when this view is
    /// destroyed.
    /// </summary>
    public class UITurntableGame : UIBaseView
    {
        /// <summary>
        /// LuxuryTitle对象
        /// </summary>
        public GameObject m_LuxuryTitle_GameObject;

        /// <summary>
        /// ticketBtn对象
        /// </summary>
        public GameObject m_ticketBtn_GameObject;

        /// <summary>
        /// ticketTxt文本组件
        /// </summary>
        public Text m_ticketTxt_Text;

        /// <summary>
        /// vipImg图片组件
        /// </summary>
        public Image m_vipImg_Image;

        /// <summary>
        /// multiText文本组件
        /// </summary>
        public Text m_multiText_Text;

        /// <summary>
        /// bonusText文本组件
        /// </summary>
        public Text m_bonusText_Text;

        /// <summary>
        /// BgImageLow图片组件
        /// </summary>
        public DDZMirrorImage m_BgImageLow_MirrorImage;

        /// <summary>
        /// bonusPanelBg1对象
        /// </summary>
        public GameObject m_bonusPanelBg1_GameObject;

        /// <summary>
        /// bonusPanelBg2对象
        /// </summary>
        public GameObject m_bonusPanelBg2_GameObject;

        /// <summary>
        /// vipTxt文本组件
        /// </summary>
        public Text m_vipTxt_Text;

        /// <summary>
        /// RewardNumTxt文本组件
        /// </summary>
        public Text m_RewardNumTxt_Text;

        /// <summary>
        /// RewardVipNumTxt文本组件
        /// </summary>
        public Text m_RewardVipNumTxt_Text;

        /// <summary>
        /// RewardTotalNumTxt文本组件
        /// </summary>
        public Text m_RewardTotalNumTxt_Text;

        /// <summary>
        /// detailPanel对象
        /// </summary>
        public GameObject m_detailPanel_GameObject;

        /// <summary>
        /// detailPanel对象
        /// </summary>
        public RectTransform m_detailPanel_RectTransform;

        /// <summary>
        /// VipItem对象
        /// </summary>
        public GameObject m_VipItem_GameObject;

        /// <summary>
        /// detailScrollView组件
        /// </summary>
        public ScrollRect m_detailScrollView_ScrollRect;

        /// <summary>
        /// detailContent对象
        /// </summary>
        public RectTransform m_detailContent_RectTransform;

        /// <summary>
        /// Viewport图片组件
        /// </summary>
        public Image m_Viewport_Image;

        /// <summary>
        /// Eff_Title_Low对象
        /// </summary>
        public GameObject m_Eff_Title_Low_GameObject;

        /// <summary>
        /// Eff_Title_Luxury对象
        /// </summary>
        public GameObject m_Eff_Title_Luxury_GameObject;

        /// <summary>
        /// UIParticle_low_Get对象
        /// </summary>
        public GameObject m_UIParticle_low_Get_GameObject;

        /// <summary>
        /// UIParticle_Luxury_Get对象
        /// </summary>
        public GameObject m_UIParticle_Luxury_Get_GameObject;

        /// <summary>
        /// rewardPanelLow对象
        /// </summary>
        public RectTransform m_rewardPanelLow_RectTransform;

        /// <summary>
        /// pointerLow对象
        /// </summary>
        public RectTransform m_pointerLow_RectTransform;

        /// <summary>
        /// ZP_zhongjiang_Low对象
        /// </summary>
        public GameObject m_ZP_zhongjiang_Low_GameObject;

        /// <summary>
        /// ZP_zhongjiang_Luxury对象
        /// </summary>
        public GameObject m_ZP_zhongjiang_Luxury_GameObject;

        /// <summary>
        /// rewardPanelLuxury对象
        /// </summary>
        public RectTransform m_rewardPanelLuxury_RectTransform;

        /// <summary>
        /// panelLightLow组件
        /// </summary>
        public Animator m_panelLightLow_Animator;

        /// <summary>
        /// panelLightLuxury组件
        /// </summary>
        public Animator m_panelLightLuxury_Animator;

        /// <summary>
        /// pointerLuxury对象
        /// </summary>
        public RectTransform m_pointerLuxury_RectTransform;

        /// <summary>
        /// LowTurntablePanel对象
        /// </summary>
        public GameObject m_LowTurntablePanel_GameObject;

        /// <summary>
        /// LuxuryTurntablePanel对象
        /// </summary>
        public GameObject m_LuxuryTurntablePanel_GameObject;

        /// <summary>
        /// ZP_shuaxin_Low对象
        /// </summary>
        public GameObject m_ZP_shuaxin_Low_GameObject;

        /// <summary>
        /// ZP_shuaxin_Luxury对象
        /// </summary>
        public GameObject m_ZP_shuaxin_Luxury_GameObject;

        /// <summary>
        /// drawBtnImg图片组件
        /// </summary>
        public Image m_drawBtnImg_Image;

        /// <summary>
        /// getRewardEff对象
        /// </summary>
        public GameObject m_getRewardEff_GameObject;

        /// <summary>
        /// turnTableMaskLow对象
        /// </summary>
        public GameObject m_turnTableMaskLow_GameObject;

        /// <summary>
        /// turnTableMaskLuxury对象
        /// </summary>
        public GameObject m_turnTableMaskLuxury_GameObject;

        /// <summary>
        /// drawBtnLow组件
        /// </summary>
        public Animator m_drawBtnLow_Animator;

        /// <summary>
        /// drawBtnLuxury组件
        /// </summary>
        public Animator m_drawBtnLuxury_Animator;

        /// <summary>
        /// LuxuryTurntablePanel对象
        /// </summary>
        public RectTransform m_LuxuryTurntablePanel_RectTransform;

        /// <summary>
        /// drawBtnLowMask对象
        /// </summary>
        public GameObject m_drawBtnLowMask_GameObject;

        /// <summary>
        /// drawBtnLuxuryMask对象
        /// </summary>
        public GameObject m_drawBtnLuxuryMask_GameObject;

        /// <summary>
        /// UpgradeEff对象
        /// </summary>
        public GameObject m_UpgradeEff_GameObject;

        /// <summary>
        /// closeTurntableBtn组件
        /// </summary>
        public MButton m_closeTurntableBtn_MButton;

        /// <summary>
        /// detailPanelBg图片组件
        /// </summary>
        public DDZMirrorImage m_detailPanelBg_MirrorImage;

        /// <summary>
        /// LowTurntablePanelBg对象
        /// </summary>
        public RectTransform m_LowTurntablePanelBg_RectTransform;

        /// <summary>
        /// LuxuryTurntablePanelBg对象
        /// </summary>
        public RectTransform m_LuxuryTurntablePanelBg_RectTransform;

        /// <summary>
        /// coin图片组件
        /// </summary>
        public Image m_coin_Image;

        /// <summary>
        /// 旋转动画序列
        /// </summary>
        private Sequence rotationQuence = null;

        /// <summary>
        /// 指针动画序列
        /// </summary>
        private Sequence pointerQuence = null;

        /// <summary>
        /// OnButtonClick casts each button's eventID to this enum. The numeric values must match
        /// the IDs set on the buttons; an ID with no case here is ignored.
        /// </summary>
        private enum MButtonEventID
        {
            /// <summary>
            /// closeTurntableBtn点击事件
            /// </summary>
            closeTurntableBtn = 1,

            /// <summary>
            /// ruleBtn点击事件
            /// </summary>
            ruleBtn = 2,

            /// <summary>
            /// ticketBtn点击事件
            /// </summary>
            ticketBtn = 3,

            /// <summary>
            /// drawBtnLow点击事件
            /// </summary>
            drawBtnLow = 4,

            /// <summary>
            /// drawBtnLuxury点击事件
            /// </summary>
            drawBtnLuxury = 5,

            /// <summary>
            /// detailBtn点击事件
            /// </summary>
            _detailBtn = 6,

            /// <summary>
            /// detailPanelCloseBtn点击事件
            /// </summary>
            detailPanelCloseBtn = 7,

            /// <summary>
            /// btnCollect点击事件
            /// </summary>
            btnCollect = 8,
        }

        /// <summary>
        /// Replaced in RegisterButton with the buttons held by UIRuntimeComponents.
        /// AddButtonListener also appends to it, so UnRegisterButton can reach every button that
        /// got a listener.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// 停止旋转的系数,用变速缓停
        /// </summary>
        public float ratio = 0.04f;
        /// <summary>
        /// Base speed-up of the pointer tick. It is added to ratio times the wheel's per-frame
        /// angle to give rotationRatio, so even a slow wheel divides the tick durations by at least
        /// 1.5.
        /// </summary>
        public float initial = 1.5f;
        /// <summary>
        /// Base time of the pointer's forward swing before it is divided by rotationRatio. For
        /// example, at 10 degrees per frame, rotationRatio is 0.04*10+1.5 = 1.9, so the swing takes
        /// 0.08/1.9 ≈ 0.042 s.
        /// </summary>
        public float duration = 0.08f;
        /// <summary>
        /// Return-swing multiplier. With the example above, the pointer takes 0.08*3/1.9 ≈ 0.126 s
        /// to fall back, three times its forward swing.
        /// </summary>
        public float backMulti = 3;

        /// <summary>
        /// 记录是否已弹出挽留界面
        /// </summary>
        private bool hasShowWanliu = false;
        /// <summary>
        /// 旋转动画是否开始
        /// </summary>
        private bool isRotation = false;
        /// <summary>
        /// Binds the widget fields through InitUi after the base setup has run.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// 获取组件对象
        /// </summary>
        public void InitUi()
        {
            // Fields are read positionally. After Reset, each CurrentObject call hands out the
            // next stored object, so the assignment order below must match the order stored on the
            // component. Inserting or reordering a line shifts every later field. A type mismatch
            // makes the "as" cast yield null rather than throw.
            UIRuntimeComponents comp = this.gameObject.GetComponent<UIRuntimeComponents>();
            comp.Reset();
            this.m_LuxuryTitle_GameObject = comp.CurrentObject() as GameObject;
            this.m_ticketBtn_GameObject = comp.CurrentObject() as GameObject;
            this.m_ticketTxt_Text = comp.CurrentObject() as Text;
            this.m_vipImg_Image = comp.CurrentObject() as Image;
            this.m_multiText_Text = comp.CurrentObject() as Text;
            this.m_bonusText_Text = comp.CurrentObject() as Text;
            this.m_BgImageLow_MirrorImage = comp.CurrentObject() as DDZMirrorImage;
            this.m_bonusPanelBg1_GameObject = comp.CurrentObject() as GameObject;
            this.m_bonusPanelBg2_GameObject = comp.CurrentObject() as GameObject;
            this.m_vipTxt_Text = comp.CurrentObject() as Text;
            this.m_RewardNumTxt_Text = comp.CurrentObject() as Text;
            this.m_RewardVipNumTxt_Text = comp.CurrentObject() as Text;
            this.m_RewardTotalNumTxt_Text = comp.CurrentObject() as Text;
            this.m_detailPanel_GameObject = comp.CurrentObject() as GameObject;
            this.m_detailPanel_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_VipItem_GameObject = comp.CurrentObject() as GameObject;
            this.m_detailScrollView_ScrollRect = comp.CurrentObject() as ScrollRect;
            this.m_detailContent_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_Viewport_Image = comp.CurrentObject() as Image;
            this.m_Eff_Title_Low_GameObject = comp.CurrentObject() as GameObject;
            this.m_Eff_Title_Luxury_GameObject = comp.CurrentObject() as GameObject;
            this.m_UIParticle_low_Get_GameObject = comp.CurrentObject() as GameObject;
            this.m_UIParticle_Luxury_Get_GameObject = comp.CurrentObject() as GameObject;
            this.m_rewardPanelLow_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_pointerLow_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_ZP_zhongjiang_Low_GameObject = comp.CurrentObject() as GameObject;
            this.m_ZP_zhongjiang_Luxury_GameObject = comp.CurrentObject() as GameObject;
            this.m_rewardPanelLuxury_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_panelLightLow_Animator = comp.CurrentObject() as Animator;
            this.m_panelLightLuxury_Animator = comp.CurrentObject() as Animator;
            this.m_pointerLuxury_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_LowTurntablePanel_GameObject = comp.CurrentObject() as GameObject;
            this.m_LuxuryTurntablePanel_GameObject = comp.CurrentObject() as GameObject;
            this.m_ZP_shuaxin_Low_GameObject = comp.CurrentObject() as GameObject;
            this.m_ZP_shuaxin_Luxury_GameObject = comp.CurrentObject() as GameObject;
            this.m_drawBtnImg_Image = comp.CurrentObject() as Image;
            this.m_getRewardEff_GameObject = comp.CurrentObject() as GameObject;
            this.m_turnTableMaskLow_GameObject = comp.CurrentObject() as GameObject;
            this.m_turnTableMaskLuxury_GameObject = comp.CurrentObject() as GameObject;
            this.m_drawBtnLow_Animator = comp.CurrentObject() as Animator;
            this.m_drawBtnLuxury_Animator = comp.CurrentObject() as Animator;
            this.m_LuxuryTurntablePanel_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_drawBtnLowMask_GameObject = comp.CurrentObject() as GameObject;
            this.m_drawBtnLuxuryMask_GameObject = comp.CurrentObject() as GameObject;
            this.m_UpgradeEff_GameObject = comp.CurrentObject() as GameObject;
            this.m_closeTurntableBtn_MButton = comp.CurrentObject() as MButton;
            this.m_detailPanelBg_MirrorImage = comp.CurrentObject() as DDZMirrorImage;
            this.m_LowTurntablePanelBg_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_LuxuryTurntablePanelBg_RectTransform = comp.CurrentObject() as RectTransform;
            this.m_coin_Image = comp.CurrentObject() as Image;
        }

        /// <summary>
        /// 注册按钮点击事件
        /// </summary>
        private void RegisterButton()
        {
            // Takes the buttons collected on the prefab's UIRuntimeComponents. AddButtonListener's
            // Contains check keeps it from adding them a second time.
            UIRuntimeComponents comp = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = comp.ButtonList;
            // Each button has its old listeners removed and this view's OnButtonClick attached.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        /// <summary>
        /// 取消注册按钮点击事件
        /// </summary>
        private void UnRegisterButton()
        {
            // Iterates backwards because RemoveButtonListener removes the current element from
            // ButtonList. Going from the end keeps the lower indices valid while the list shrinks.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }
            // Clears any entries left over, then TrimExcess releases the list's spare capacity.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 注册MButton点击事件
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // The Contains guard keeps a button from being listed twice when it is registered
                // again.
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Listeners are cleared before one is added, so calling this again on the same
                // button leaves exactly one handler rather than stacking duplicate clicks.
                mButton.RemoveAllListeners();
                mButton.AddListener((btn) => { OnButtonClick(btn); });
            }
        }

        /// <summary>
        /// 注销MButton点击事件
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Drops the button's click listeners and stops tracking it, so UnRegisterButton
                // can call this for each entry in turn.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        /// <summary>
        /// InitView runs first so labels and VIP items are filled before any button or event can
        /// fire. InitView reads the widget fields, so they must already be assigned when Awake
        /// runs. Everything registered here is undone in OnDestroy.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// Maps the manager's events to this view. A play result spins the wheel, a finished reward
        /// upgrades or closes, an item or level change refreshes the VIP display, a closed shop is
        /// tracked, and a failed draw opens the shop.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_TURNTABLE_GAME_GET, ShowRewardsDetail);
            EventCenter.Instance.Register(UIEventType.UI_TURNTABLE_GAME_GETREWARD, ShowRewards);
            EventCenter.Instance.Register(UIEventType.UI_TURNTABLE_GAME_GETITEM, RefreshItem);
            EventCenter.Instance.Register(UIEventType.UI_BUYPRODUCT_CLOSE, CloseShop);
            EventCenter.Instance.Register(UIEventType.UI_TURNTABLE_GAME_GET_FAIL, OpenShop);
        }
        /// <summary>
        /// Must list the same event and handler pairs as RegisterEventHandler. Otherwise a
        /// destroyed view would keep receiving events.
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_TURNTABLE_GAME_GET, ShowRewardsDetail);
            EventCenter.Instance.Unregister(UIEventType.UI_TURNTABLE_GAME_GETREWARD, ShowRewards);
            EventCenter.Instance.Unregister(UIEventType.UI_TURNTABLE_GAME_GETITEM, RefreshItem);
            EventCenter.Instance.Unregister(UIEventType.UI_BUYPRODUCT_CLOSE, CloseShop);
            EventCenter.Instance.Unregister(UIEventType.UI_TURNTABLE_GAME_GET_FAIL, OpenShop);
        }
        /// <summary>
        /// Resetting the type to Low makes the next opening start on the low wheel even if this one
        /// ended on luxury. ClearData then drops the manager's state, and UI_TURNTABLE_GAME_EXIT
        /// tells other listeners that the screen is gone.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
            MonoSingleton<TurntableGameMgr>.Instance.turntableGameType = TurntableGameType.Low;
            MonoSingleton<TurntableGameMgr>.Instance.ClearData();
            EventCenter.Instance.SendEvent(UIEventType.UI_TURNTABLE_GAME_EXIT);
        }
        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }
        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            // Starts the low wheel's refresh effect. The luxury one is switched on later, at the
            // end of UpgradePanel.
            m_ZP_shuaxin_Low_GameObject.SetActiveEx(true);
            // The VIP icon path is built from currentLevel. For example, level 2 loads
            // vip_icon_2.png.
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel));
            // The draw button and the coin icon both show the image of the buff item, the item
            // that each draw uses up.
            GameCommon.LoadImageByItemId(m_drawBtnImg_Image, "item", MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.buffItem.itemId, "imagePath");
            GameCommon.LoadImageByItemId(m_coin_Image, "item", MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.buffItem.itemId, "imagePath");
            if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult != null)
            {
                if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList.Count > 0)
                {
                    // Guards the index, so a level at or beyond the bonus list's length leaves the
                    // bonus label unchanged.
                    if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel < MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList.Count)
                    {
                        m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList[MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel]);
                    }
                }
                m_ticketTxt_Text.text = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.buffItem.count.ToString();
                // Base reward shown before any VIP bonus; GameCommon formats the long number for
                // display.
                m_bonusText_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.baseRewardValue);//未达特权等级计算出的基础奖励
                m_multiText_Text.text = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.superMulti.ToString();
                // Writes the level-0 bonus straight onto the template item's third child.
                m_VipItem_GameObject.transform.GetChild(2).GetComponent<Text>().text = string.Format("特权0\n<color=#FAEC5D>{0}%</color>", MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList[0]);
                // Builds one VIP entry per bonus level. Entry 0 reuses the template itself, and
                // every later entry is a clone parented under the scroll content. The detail
                // content's children are therefore in level order, which RefreshItem and
                // UpgradePanel rely on when they index them.
                for (int i = 0; i < MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList.Count; i++)
                {
                    UIRuntimeComponents item;
                    if (i == 0)
                    {
                        item = m_VipItem_GameObject.transform.GetComponent<UIRuntimeComponents>();
                    }
                    else
                    {
                        GameObject go = GameObject.Instantiate(m_VipItem_GameObject, m_detailContent_RectTransform);
                        item = go.transform.GetComponent<UIRuntimeComponents>();
                    }
                    Text rewardTxt;
                    // Each part of an entry is looked up by name, so an entry missing a named part
                    // just skips that step.
                    if (item.TryGetComponentByName<Text>("RewardTxt", out rewardTxt))
                    {
                        rewardTxt.text = string.Format("特权{0}\n<color=#FAEC5D>{1}%</color>", i, MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList[i]);
                    }
                    Image imgHighLight;
                    if (item.TryGetComponentByName<Image>("ImgHighLight", out imgHighLight))
                    {
                        // Only the entry whose index equals currentLevel shows its highlight.
                        imgHighLight.gameObject.SetActiveEx(i == MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel);//判定取当前特权等级高亮显示
                        // The first and last entries get their own highlight sprites, and entries
                        // in between keep the template's sprite.
                        if (i == 0)
                        {
                            GameCommon.LoadImage(imgHighLight, "UI/Atlas/TurntableGame/TurntableGameCommon/light_vip1.png");
                        }
                        else if (i == MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList.Count - 1)
                        {
                            GameCommon.LoadImage(imgHighLight, "UI/Atlas/TurntableGame/TurntableGameCommon/light_vip3.png");
                        }
                    }
                    GameObject lineImg;
                    // The last entry hides its divider. With 5 levels, only entry 4 loses its
                    // line.
                    if (i == MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList.Count - 1)//最后一个item不需要分割线
                    {
                        if (item.TryGetComponentByName<GameObject>("LineImg", out lineImg))
                        {
                            lineImg.SetActiveEx(false);
                        }
                    }
                }
                // Multipliers are matched to slots by child position, so multiList needs at least
                // as many entries as the low panel has children. Each label reads "x" plus the
                // value, for example "x3".
                for (int i = 0; i < m_rewardPanelLow_RectTransform.childCount; i++)//低级转盘倍数显示
                {
                    Text multiTxt = m_rewardPanelLow_RectTransform.GetChild(i).GetComponentInChildren<Text>();
                    if (multiTxt != null)
                    {
                        multiTxt.text = "x" + MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.multiList[i].ToString();
                    }
                }
                // Same as above for the luxury wheel, using superMultiList against the luxury
                // panel's children.
                for (int i = 0; i < m_rewardPanelLuxury_RectTransform.childCount; i++)//豪华转盘倍数显示
                {
                    Text multiTxt = m_rewardPanelLuxury_RectTransform.GetChild(i).GetComponentInChildren<Text>();
                    if (multiTxt != null)
                    {
                        multiTxt.text = "x" + MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.superMultiList[i].ToString();
                    }
                }
            }
        }
        public override void OnButtonClick(MButton mButton)
        {
            // All clicks are ignored while isRotation is set, which covers the spin, the detail
            // panel's scale-in and the upgrade animation.
            if (mButton == null || isRotation == true)
            {
                return;
            }
            base.OnButtonClick(mButton);
            // Checked after the base handler runs; a button that reports it has already been
            // clicked is ignored.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            MButtonEventID id = (MButtonEventID)mButton.eventID;
            switch (id)
            {
                case MButtonEventID.closeTurntableBtn:
                    // On the luxury wheel the first close attempt shows a retention dialog instead
                    // of closing. The dialog quotes the best possible payout: the largest luxury
                    // multiplier times the base reward, raised by the current VIP bonus
                    // percentage.
                    if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameType == TurntableGameType.Luxury)//豪华弹出挽留
                    {
                        long maxMulti = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.superMultiList[0];
                        for (int i = 0; i < MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.superMultiList.Count; i++)
                        {
                            if (maxMulti < MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.superMultiList[i])
                            {
                                maxMulti = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.superMultiList[i];
                            }
                        }
                        // hasShowWanliu limits the retention dialog to one showing per view, so a
                        // second close press takes the direct close below.
                        if (!hasShowWanliu)
                        {
                            TurntableGameBasePackageResult info = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult;
                            if (info == null)
                            {
                                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurntableGame>();
                                string[] card4 = new string[] { "card1", "close" };
                                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card4);
                                return;
                            }
                            // Integer arithmetic on longs. For example, maxMulti 10,
                            // baseRewardValue 5000 and a 20 percent bonus give 10*5000*120/100 =
                            // 60000, which is then formatted for display.
                            string maxCoin = GameCommon.ConvertLongNum2DisplayStrNew(maxMulti * info.baseRewardValue * (100 + info.vipBonusList[info.currentLevel]) / 100);
                            // The dialog gets three callbacks. The first closes this window, the
                            // second spins the luxury wheel if buff items remain and otherwise
                            // shows a tip and opens the shop, and the third only records
                            // analytics. The flag is set inside the open callback, so it is set
                            // only once the dialog has been created.
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameRetain>(c =>
                            {
                                UITurntableGameRetain view = c as UITurntableGameRetain;
                                var _param = new TurntableGameRetainPackage()
                                {
                                    btnLeaveText = "狠心离开",
                                    btnPlayText = "立刻转动",
                                    leaveText = "当前转盘所有倍数",
                                    leaveTextMulti = $"x{info.superMulti}",
                                    totalNumText = maxCoin
                                };
                                view.SetData(_param, () =>
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurntableGame>();
                                    string[] card4 = new string[] { "card1", "detain", "card2", "go" };
                                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card4);
                                }, new Action(() => {
                                    string[] card2 = new string[] { "card1", "detain", "card2", "turn", "card3", "buy" };
                                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card2);
                                    if (info.buffItem.count > 0)
                                    {
                                        MonoSingleton<TurntableGameMgr>.Instance.SendTurnReq(true);
                                    }
                                    else
                                    {
                                        GameCommon.ShowTips("您的道具不足");
                                        OpenShop();
                                    }
                                }), new Action(() => {
                                    string[] card4 = new string[] { "card1", "detain", "card2", "close" };
                                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card4);
                                }));
                                hasShowWanliu = true;
                            });
                            
                            return;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurntableGame>();
                        string[] card3 = new string[] { "card1", "close" };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card3);
                        return;
                    }
                    // Reached only on the low wheel, which closes without a retention step.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurntableGame>();
                    string[] card1 = new string[] { "card1", "close" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card1);
                    break;
                case MButtonEventID.ruleBtn:
                    // Rule text comes from the "rule" item of the "turntableGame" config. If the
                    // item is missing nothing opens, and a missing title or content leaves that
                    // field at its default.
                    string configPath = "turntableGame";
                    BaseConfigItem configItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out configItem, configPath))
                    {
                        CommonRuleViewData _param = new CommonRuleViewData();
                        string title;
                        if (configItem.TryGetString(out title, "title"))
                        {
                            _param.title = title;
                        }
                        string content;
                        if (configItem.TryGetString(out content, "content"))
                        {
                            _param.content = content;
                        }
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, _param);
                    }
                    break;
                case MButtonEventID.ticketBtn:
                    OpenShop();
                    string[] card = new string[] { "card1", "buy", "card2", "buy" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card);
                    break;
                // Both draw buttons only send a request; the spin starts later, when
                // UI_TURNTABLE_GAME_GET reaches ShowRewardsDetail.
                case MButtonEventID.drawBtnLow:
                    MonoSingleton<TurntableGameMgr>.Instance.SendTurnReq(false);//低级转盘抽取
                    break;
                case MButtonEventID.drawBtnLuxury:
                    MonoSingleton<TurntableGameMgr>.Instance.SendTurnReq(true);//豪华转盘抽取
                    break;
                case MButtonEventID._detailBtn:
                    // The detail window is given the bonus list and told to build its content once
                    // it has opened.
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurntableGameDetailView>(view =>
                    {
                        (view as UITurntableGameDetailView).vipBonusList = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList;
                        (view as UITurntableGameDetailView).InitContent();
                    });
                    break;
                case MButtonEventID.detailPanelCloseBtn:
                    // Runs only when a play result exists. The panel shrinks to zero over 0.2 s,
                    // and only after that does it hide and the reward window open.
                    if (MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult != null)
                    {
                        m_detailPanel_RectTransform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).onComplete = () => {
                            m_detailPanel_GameObject.SetActiveEx(false);
                            MonoSingleton<TurntableGameMgr>.Instance.OpenRewardWindow();//打开抽奖界面
                        };
                    }
                    break;
                case MButtonEventID.btnCollect:
                    // Same result as detailPanelCloseBtn but without the shrink animation.
                    if (MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult != null)
                    {
                        m_detailPanel_GameObject.SetActiveEx(false);
                        MonoSingleton<TurntableGameMgr>.Instance.OpenRewardWindow();//打开抽奖界面
                    }
                    break;
            }
        }

        /// <summary>
        /// 回调打开商店
        /// </summary>
        private void OpenShop()
        {
            // The purchase window is filled with the product info that the manager stored for this
            // turntable.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBuyProductIndirection>(c =>
            {
                (c as UIBuyProductIndirection).SetData(MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.productInfo);
            });
        }

        /// <summary>
        /// 升级豪华界面
        /// </summary>
        private void UpgradePanel()
        {
            // isRotation is raised first so that no button works during the upgrade. Only the last
            // slot's highlight callback below clears it again.
            isRotation = true;
            MonoSingleton<TurntableGameMgr>.Instance.turntableGameType = TurntableGameType.Luxury;
            GameCommon.LoadImage(m_BgImageLow_MirrorImage, "UI/Atlas/TurntableGame/TurntableGameLuxury/bg_wheel_wall02.png");
            GameCommon.LoadImage(m_detailPanelBg_MirrorImage, "UI/Atlas/TurntableGame/TurntableGameLuxury/bg_wheelcollect2.png");
            GameCommon.LoadImage(m_Viewport_Image, "UI/Atlas/TurntableGame/TurntableGameLuxury/bg_vip2_1.png");
            m_bonusPanelBg1_GameObject.SetActiveEx(false);
            m_bonusPanelBg2_GameObject.SetActiveEx(true);
            m_multiText_Text.gameObject.SetActiveEx(true);
            m_LuxuryTitle_GameObject.SetActiveEx(true);
            m_ticketBtn_GameObject.SetActiveEx(true);
            m_Eff_Title_Low_GameObject.SetActiveEx(false);
            m_Eff_Title_Luxury_GameObject.SetActiveEx(true);
            m_LowTurntablePanel_GameObject.SetActiveEx(false);
            m_LuxuryTurntablePanel_GameObject.SetActiveEx(true);
            m_UpgradeEff_GameObject.SetActiveEx(true);
            m_ZP_zhongjiang_Low_GameObject.SetActiveEx(false);
            // Two tweens overlap in time. The first grows the panel to 1.2x over 0.2 s, and the
            // second waits 0.2 s and then settles it back to 1x over 0.1 s.
            m_LuxuryTurntablePanel_RectTransform.DOScale(Vector3.one * 1.2f, 0.2f).SetEase(Ease.OutBack);//尺寸变化动画
            m_LuxuryTurntablePanel_RectTransform.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutBack).SetDelay(0.2f);
            // Every VIP entry's divider is reskinned to the luxury sprite.
            for (int i = 0; i < m_detailContent_RectTransform.childCount; i++)
            {
                Image lineImg;
                if (m_detailContent_RectTransform.GetChild(i).GetComponent<UIRuntimeComponents>().TryGetComponentByName<Image>("LineImg", out lineImg))
                {
                    GameCommon.LoadImage(lineImg, "UI/Atlas/TurntableGame/TurntableGameLuxury/bg_vip2_2.png");
                }
            }
            // After 0.3 s the luxury slots light up one after another. Each slot's step lights the
            // effect on the next slot and pulses its multiplier label, so the final step wraps
            // round to slot 0.
            GameCommon.DelayExecute(0.3f, @params =>
            {
                for (int i = 0; i < m_rewardPanelLuxury_RectTransform.childCount; i++)
                {
                    // Both the spacing and the start delay shrink with i. Slot 3 uses time 0.17
                    // and starts at 0.51 s, and slot 14 uses 0.06 and starts at 0.84 s.
                    float time = 0.2f - 0.01f * i;
                    // The value is copied because a for-loop variable is shared across iterations.
                    // Without the copy every delayed callback would see the final value of i.
                    int vipallRatio = i;
                    // The modulo wraps the last slot onto slot 0. With 15 children, i = 14 gives
                    // nextindex 0.
                    int nextindex = (i + 1) % m_rewardPanelLuxury_RectTransform.childCount;
                    UIRuntimeComponents next = m_rewardPanelLuxury_RectTransform.GetChild(nextindex).GetComponent<UIRuntimeComponents>();
                    if (next != null)
                    {
                        RectTransform multiTil = null;
                        if (next.TryGetComponentByName<RectTransform>("multiNumText", out multiTil))
                        {
                            // The step runs only when the current slot has more than one child,
                            // and the effect it lights is child 1 of the next slot.
                            if (m_rewardPanelLuxury_RectTransform.GetChild(vipallRatio).childCount > 1)//检查框位置
                            {
                                GameObject nextEff = m_rewardPanelLuxury_RectTransform.GetChild(nextindex).GetChild(1).gameObject;
                                Timer.DelayCallBack(vipallRatio * time, a =>
                                {
                                    nextEff.SetActiveEx(true);
                                    multiTil.DOScale(Vector3.one * 1.6f, 0.2f).SetEase(Ease.OutBack).SetDelay(0.1f);
                                    multiTil.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutBack).SetDelay(0.3f);
                                    // Only the last slot's callback schedules the final step. That
                                    // step, one interval later, shows the luxury refresh effect
                                    // and releases isRotation.
                                    if (vipallRatio == m_rewardPanelLuxury_RectTransform.childCount - 1)
                                    {
                                        Timer.DelayCallBack(time, _ =>
                                        {
                                            m_ZP_shuaxin_Luxury_GameObject.SetActiveEx(true);
                                            isRotation = false;
                                        });
                                    }
                                });
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 横滚动条显示对应奖励
        /// </summary>
        private void ShowRewardsDetail()
        {
            // Does nothing until the manager holds a play result. The base, VIP and total reward
            // labels are filled before the spin starts, but the panel holding them is shown only
            // after the spin.
            if (MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult != null)
            {
                m_ticketTxt_Text.text = MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult.buffItem.count.ToString();
                m_RewardNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult.rewardBase);
                m_RewardVipNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult.rewardVip);
                m_RewardTotalNumTxt_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult.reward.count);
                if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameType == TurntableGameType.Low)
                {
                    // The draw button's idle animation is stopped for the spin. It is not switched
                    // back on anywhere in this class.
                    m_drawBtnLow_Animator.enabled = false;
                    // Both wheels are spun with 15 slots, which matches the 24 degree step used by
                    // the pointer logic in PlayRotation.
                    PlayRotation(MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult.turntableIndex, 15,
                        m_rewardPanelLow_RectTransform, m_LowTurntablePanelBg_RectTransform, m_pointerLow_RectTransform, m_panelLightLow_Animator);
                    string[] card = new string[] { "card1", "normal", "card2", "turn" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card);
                }
                else
                {
                    m_drawBtnLuxury_Animator.enabled = false;
                    PlayRotation(MonoSingleton<TurntableGameMgr>.Instance.turntableGamePlayResult.turntableIndex, 15,
                        m_rewardPanelLuxury_RectTransform, m_LuxuryTurntablePanelBg_RectTransform, m_pointerLuxury_RectTransform, m_panelLightLuxury_Animator);
                    string[] card = new string[] { "card1", "luxurious", "card2", "turn" };
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card);
                }
            }
        }
        /// <summary>
        /// 升级界面
        /// </summary>
        private void ShowRewards()
        {
            // After a low-wheel reward the screen waits 0.5 s and upgrades to luxury. After a
            // luxury reward the window closes.
            if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameType == TurntableGameType.Low)//低等级奖励结束,延迟升级
            {
                GameCommon.DelayExecute(0.5f, @params =>
                {
                    MonoSingleton<TurntableGameMgr>.Instance.turntableGameType = TurntableGameType.Luxury;
                    UpgradePanel();
                });
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurntableGame>();
            }
            // Turns the close button back on; the callback at the end of PlayRotation turned it
            // off when the detail panel appeared.
            m_closeTurntableBtn_MButton.interactable = true;//关闭按钮交互开启
        }
        /// <summary>
        /// 刷新特权等级
        /// </summary>
        private void RefreshItem()
        {
            // Rebuilds the VIP icon, bonus text and item count from the manager's current data.
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_icon_{0}.png", MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel));
            m_vipTxt_Text.text = string.Format("特权加赠<color=#faec5d>{0}%</color>", MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList[MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel]);
            m_ticketTxt_Text.text = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.buffItem.count.ToString();
            // Moves the highlight to the entry whose index equals the new level; this relies on
            // the entries being in level order.
            for (int i = 0; i < m_detailContent_RectTransform.childCount; i++)
            {
                Image highLight;
                if (m_detailContent_RectTransform.GetChild(i).GetComponent<UIRuntimeComponents>().TryGetComponentByName<Image>("ImgHighLight", out highLight))
                {
                    highLight.gameObject.SetActiveEx(i == MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel);
                }
            }
            // Passes the new level on to RedPointMgr.
            MonoSingleton<RedPointMgr>.Instance.PrivilegeLevel = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel;
        }
        /// <summary>
        /// Only records that the shop was closed; nothing on screen changes.
        /// </summary>
        private void CloseShop()
        {
            string[] card2 = new string[] { "card1", "buy", "card2", "close" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "good_luck_wheel", card2);
        }

        /// <summary>
        /// 转盘旋转
        /// </summary>
        /// <param name="rewardIndex"></param>
        /// <param name="gridNum"></param>
        /// <param name="rewardPanel"></param>
        /// <param name="rewardPanelBg"></param>
        /// <param name="pointer"></param>
        /// <param name="lightAnimator"></param>
        private void PlayRotation(int rewardIndex, int gridNum, RectTransform rewardPanel, RectTransform rewardPanelBg, RectTransform pointer, Animator lightAnimator)
        {
            // A second request while the wheel is turning is dropped, so only one spin runs at a
            // time.
            if (isRotation)
            {
                return;
            }
            if (rotationQuence != null)
            {
                // Any leftover sequence is killed without completing, so its OnComplete callback
                // does not fire.
                rotationQuence.Kill(false);
                rotationQuence = null;
            }
            //播放转盘音效
            SoundMgr.Instance.PlayVoice("turnplate");
            isRotation = true;
            rewardPanel.DOKill(false);
            // The light animation runs at double speed during the spin and drops back to normal
            // speed in OnComplete.
            lightAnimator.speed = 2f;
            // Converts the server's slot index into a count of slots measured the other way round.
            // With 15 slots, index 3 becomes 12 and index 0 stays 0.
            rewardIndex = (gridNum - rewardIndex) % gridNum;
            // Angle of one slot: 360/15 = 24 degrees.
            float multi = 360f / gridNum;
            // Adds whole turns so the spin looks long. gridNum/4 is integer division, so 15 gives
            // 3+1 = 4 turns. For index 12 the result is -12*24 - 4*360 = -1728 degrees.
            float toAngle = -rewardIndex * multi - (gridNum / 4 + 1) * 360f;

            // The current angle is read so the main spin can cancel it and always land on the same
            // absolute angle, whatever angle the last spin ended at.
            float startChoiWei = rewardPanel.localEulerAngles.z;
            rotationQuence = DOTween.Sequence();
            pointerQuence = DOTween.Sequence();
            // The wheel first winds back 50 degrees in 0.4 s.
            var quence11 = rewardPanel.DORotate(new Vector3(0, 0, 50), 0.4f, RotateMode.LocalAxisAdd);
            var quence12 = rewardPanelBg.DORotate(new Vector3(0, 0, 50), 0.4f, RotateMode.LocalAxisAdd);
            // The main spin subtracts the 50 degree wind-back and adds 360 minus the start angle.
            // The net end angle is therefore toAngle + 360, which for -1728 is -1368, equal to 72
            // degrees. The background layer gets identical tweens so it stays aligned.
            var quence21 = rewardPanel.DORotate(new Vector3(0, 0, toAngle - 50 + (360 - startChoiWei)), 4.1f, RotateMode.LocalAxisAdd);
            var quence22 = rewardPanelBg.DORotate(new Vector3(0, 0, toAngle - 50 + (360 - startChoiWei)), 4.1f, RotateMode.LocalAxisAdd);
            //指针动画
            Quaternion previousRotation = Quaternion.identity;
            float historyRotation = 0;
            float rotationRatio = 1f;
            bool complete = true;
            // The pointer is animated each frame of the main spin. Its flick speed follows how far
            // the wheel turned since the last frame.
            quence21.OnUpdate(() =>
            {
                // The first frame only records the rotation, since there is no earlier rotation to
                // compare with.
                if (previousRotation != Quaternion.identity)
                {
                    float rotationDelta = Quaternion.Angle(rewardPanel.rotation, previousRotation);
                    historyRotation += rotationDelta;
                    // A new flick starts only after the previous one has finished. rotationRatio
                    // is worked out from this frame's angle, so a faster wheel gives shorter
                    // flicks.
                    if (complete)
                    {
                        historyRotation = 0;
                        rotationRatio = ratio * rotationDelta + initial;
                        complete = false;
                        DOTween.Kill(pointerQuence, false);
                        // The pointer swings to 150 degrees with a fast ease-out and then falls
                        // back to 0 over backMulti times as long.
                        pointerQuence.Append(pointer.DORotate(new Vector3(0, 0, 150), duration / rotationRatio).SetEase(Ease.OutQuart));
                        pointerQuence.Append(pointer.DORotate(new Vector3(0, 0, 0), duration * backMulti / rotationRatio).SetEase(Ease.OutQuad));
                        pointerQuence.Play();
                    }
                    // The pointer may flick again once the wheel has moved more than 24 degrees,
                    // one slot on a 15-slot wheel, and the pointer has returned below 30 degrees.
                    if (historyRotation > 24f)
                    {
                        if (pointer.rotation.eulerAngles.z < 30)
                        {
                            complete = true;
                        }
                    }
                }
                previousRotation = rewardPanel.rotation;
            });
            // Wind-back and main spin play one after the other, and the wheel and background
            // layers are joined within each phase.
            rotationQuence.Append(quence11);
            rotationQuence.Join(quence12);
            rotationQuence.Append(quence21);
            rotationQuence.Join(quence22);
            rotationQuence.Play();
            // When the spin lands, the win effects for the current wheel are shown. One second
            // later the detail panel scales in from zero.
            rotationQuence.OnComplete(() =>
            {
                lightAnimator.speed = 1f;
                rotationQuence = null;
                m_getRewardEff_GameObject.SetActiveEx(true);
                if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameType == TurntableGameType.Low)
                {
                    m_UIParticle_low_Get_GameObject.SetActiveEx(true);
                    m_ZP_zhongjiang_Low_GameObject.SetActiveEx(true);
                    m_turnTableMaskLow_GameObject.SetActiveEx(true);
                    m_drawBtnLowMask_GameObject.SetActiveEx(true);
                }
                else
                {
                    m_UIParticle_Luxury_Get_GameObject.SetActiveEx(true);
                    m_ZP_zhongjiang_Luxury_GameObject.SetActiveEx(true);
                    m_turnTableMaskLuxury_GameObject.SetActiveEx(true);
                    m_drawBtnLuxuryMask_GameObject.SetActiveEx(true);
                }
                GameCommon.DelayExecute(1f, o =>
                {
                    m_detailPanel_RectTransform.localScale = Vector3.zero;
                    m_detailPanel_GameObject.SetActiveEx(true);
                    // isRotation is released only after the panel finishes scaling in. The close
                    // button is turned off here until ShowRewards turns it back on.
                    m_detailPanel_RectTransform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack).onComplete = () => {
                        isRotation = false;
                        m_closeTurntableBtn_MButton.interactable = false;
                        m_detailScrollView_ScrollRect.horizontalNormalizedPosition = 0;
                        m_getRewardEff_GameObject.SetActiveEx(false);//特效关闭
                        if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList.Count > 0)
                        {
                            if (MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel > 0)
                            {
                                // Scrolls the VIP list toward the current level. The int level is
                                // divided by a float, so with 10 levels and level 1 the position
                                // is 1/(10-7.7) ≈ 0.43. Level 0 keeps the position at 0, set just
                                // above.
                                m_detailScrollView_ScrollRect.horizontalNormalizedPosition = MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.currentLevel / (MonoSingleton<TurntableGameMgr>.Instance.turntableGameResult.vipBonusList.Count - 7.5f - 0.2f);//自动滚动到对应档位
                            }
                        }
                    };
                });
            });
        }
    }
}
