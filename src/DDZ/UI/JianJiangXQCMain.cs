/*
 * Runs a full-screen activity panel in which the player spends a counted item to send flowers at a
 * boss character, then animates the server's result. InitUi binds the UI references in a fixed
 * order, and Awake hooks buttons and event-center handlers, then draws the screen from the
 * JiangJiangXQCMgr singleton. Button clicks only send requests through that manager. When the
 * manager raises its base-info, task or attack-result events, the matching Refresh or
 * AttackBossResult method redraws the screen from the manager's data. A boss death sets the
 * manager's isReborn flag, so the next RefreshBaseInfo plays the next-stage animation once. While
 * the manager's isAttacking flag is set, every button click is ignored.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine.Unity;
using System;

namespace DDZ.UI
{
    /// <summary>
    /// The panel's state lives in the JiangJiangXQCMgr singleton. This view keeps only animation
    /// pools, tip timers and the references bound by InitUi.
    /// </summary>
    public class JianJiangXQCMain : UIBaseView
    {
        //------------------------------------定义变量区------------------------------------
        private enum MButtonEventID
        {
            /// <summary>
            /// Each MButton's eventID is cast to this enum in OnButtonClick, so these numbers must
            /// match the ids set on the buttons. An id that is not listed here matches no case, and
            /// its click does nothing.
            /// </summary>
            closeBtn = 1,
            ruleBtn = 2,
            getItemBtn = 3,
            levelImg = 4,
            rankBtn = 5,
            currTaskBtn = 6,
            getTaskRewardBtn = 7,
            hitBtn1 = 8,
            hitBtn10 = 9,
            coinBtn = 10,
            diamondBtn = 11,
        }
        /// <summary>
        /// RegisterButton replaces this list with the list taken from the root UIRuntimeComponents,
        /// and UnRegisterButton empties it again.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// These public references are overwritten by InitUi, each from the next entry of the root
        /// UIRuntimeComponents, so the order of the fields bound there matters.
        /// </summary>
        public RectTransform m_ContentRoot_RectTransform;
        public Text m_leftTimeTxt_Text;
        public RectTransform m_zhadanEndPos_RectTransform;
        public SkeletonGraphic m_boss_SkeletonGraphic;
        public Text m_costNumTxt1_Text;
        public Text m_hitNumTxt1_Text;
        public Text m_costNumTxt10_Text;
        public Text m_hitNumTxt10_Text;
        public Text m_itemNumTxt_Text;
        public Slider m_hpSlider_Slider;
        public Text m_hpProgressTxt_Text;
        public GameObject m_box1_GameObject;
        public GameObject m_box2_GameObject;
        public GameObject m_box3_GameObject;
        public GameObject m_box4_GameObject;
        public Image m_levelImg_Image;
        public GameObject m_currTaskBtn_GameObject;
        public RectTransform m_currTaskRewardContent_RectTransform;
        public Text m_attackNumTxt_Text;
        public GameObject m_getTaskReward_GameObject;
        public RectTransform m_rewardContent_RectTransform;
        public GameObject m_rewardItem4_GameObject;
        public GameObject m_item_GameObject;
        public GameObject m_hitNumTxt_GameObject;
        public GameObject m_tipNode_GameObject;
        public MText m_tipTxt_MText;
        public GameObject m_boxItem1_GameObject;
        public GameObject m_boxItem2_GameObject;
        public GameObject m_boxItem3_GameObject;
        public GameObject m_boxItem4_GameObject;
        public GameObject m_boxItem5_GameObject;
        public GameObject m_boxItem6_GameObject;
        public GameObject m_boxItem7_GameObject;
        public GameObject m_boxItem8_GameObject;
        public GameObject m_boxItem9_GameObject;
        public GameObject m_boxItem10_GameObject;
        public GameObject m_boxItem11_GameObject;
        public GameObject m_boxItem12_GameObject;
        public GameObject m_tuoWei_GameObject;
        public GameObject m_jinbi_fly_GameObject;
        public RectTransform m_targetpoint1_RectTransform;
        public GameObject m_diamond_fly_GameObject;
        public RectTransform m_targetpoint2_RectTransform;
        public Text m_getCoin_Text;
        public Text m_getDiamond_Text;
        public UIRuntimeComponents m_rewardPreView_UIRuntimeComponents;
        public GameObject m_levelTip_GameObject;
        public GameObject m_boxRoot_GameObject;
        public GameObject m_redPoint1_GameObject;
        public GameObject m_redPoint10_GameObject;
        public Text m_txtCoin_Text;
        public Text m_txtDiamond_Text;
        public GameObject m_coinImg_GameObject;
        public GameObject m_diamondImg_GameObject;
        public GameObject m_DDZ_jianjiangxiangqianchong_hua_fly_GameObject;
        public GameObject m_DDZ_jianjiangxiangqianchong_effect_SongHua_GameObject;
        public GameObject m_jieshou_GameObject;
        public GameObject m_Eff_yundongyuan_shengji_GameObject;
        public Animator m_C01_Cloth_101_Animator;
        public Animator m_C01_Cloth_101IdleB_long_Animator;

        /// <summary>
        /// Set only when one of the two attack buttons is clicked. AttackBossResult reads its
        /// localPosition as the launch point for every flower, so an attack click must come before
        /// the attack-result event is handled.
        /// </summary>
        private Transform clickAttackBtn;

        /// <summary>
        /// Holds the four box objects, indexed by the boxIndex that the manager's rewardsPool and
        /// boxRewards use.
        /// </summary>
        private List<GameObject> boxList = new List<GameObject>();
        /// <summary>
        /// Holds twelve reward slots, three per box: the slot for box b, reward r is at b * 3 + r.
        /// </summary>
        private List<GameObject> boxItemList = new List<GameObject>();
        /// <summary>
        /// showIdeTip picks one of these idle tips at random every five seconds.
        /// </summary>
        private string[] tipIdleStrArr = { "每次送出人气鲜花都有奖励", "人气增长到位，自动获得奖励", "完成第三阶段，获得全部奖励", "进入新阶段，送花将大幅增加", "超出本阶段所需的人气鲜花会返还"};
        /// <summary>
        /// One of these tips is picked at random after an attack that did not finish the boss.
        /// </summary>
        private string[] tipHitStrArr = { "我是人气之王。", "人气越高，帮行奖励越好！" };
        /// <summary>
        /// Shown once by RefreshBaseInfo when a new stage starts after a boss death.
        /// </summary>
        private string tipLiveStr = "哈哈，新的阶段开始啦！";
        /// <summary>
        /// AttackBossResult sets the font size and color from the size of the attack.
        /// ZhadanAnimation reads them when each floating number appears, not when its flower was
        /// launched.
        /// </summary>
        private int hitNumfontSize = 30;
        private Color hitNumColor = Color.white;
        /// <summary>
        /// Holds the pending callback that hides the tip bubble. It is killed before a new tip is
        /// forced on, so an older timer cannot hide the new tip early.
        /// </summary>
        Tween tip_tween;
        /// <summary>
        /// The flying-flower, burst and floating-number objects are reused through these queues. An
        /// object is enqueued only when its animation ends, so each pool grows to the largest
        /// number shown at one time.
        /// </summary>
        Queue<GameObject> zhadan_fei_pool = new Queue<GameObject>();
        Queue<GameObject> zhadan_baozha_pool = new Queue<GameObject>();
        Queue<GameObject> piaozi_pool = new Queue<GameObject>();
        /// <summary>
        /// Holds the countdown coroutine that runs when less than a day remains. It is stopped
        /// before a new one starts and in CloseView, so two countdowns never write the same label.
        /// </summary>
        Coroutine tCoroutine;
        /// <summary>
        /// While this is true, ShowGetFlowerAni does nothing. It is cleared 4.5 seconds after the
        /// animation starts.
        /// </summary>
        private bool ShowIdleB = false;

        //------------------------------------重载方法区------------------------------------
        public override void initView()
        {
            // Binds the references right after the base view setup, so the fields hold the
            // component's objects before the other setup code reads them.
            base.initView();
            InitUi();
        }

        //------------------------------------定义方法区------------------------------------
        public void InitUi()
        {
            // Reset rewinds the component's cursor, and each CurrentObject call returns the next
            // stored object. The lines below must stay in the same order as the component's list.
            // If a type does not match, `as` gives null.
            UIRuntimeComponents rootRun = gameObject.GetComponent<UIRuntimeComponents>();
            rootRun.Reset();
            m_ContentRoot_RectTransform = rootRun.CurrentObject() as RectTransform;
            m_leftTimeTxt_Text = rootRun.CurrentObject() as Text;
            m_zhadanEndPos_RectTransform = rootRun.CurrentObject() as RectTransform;
            m_boss_SkeletonGraphic = rootRun.CurrentObject() as SkeletonGraphic;
            m_costNumTxt1_Text = rootRun.CurrentObject() as Text;
            m_hitNumTxt1_Text = rootRun.CurrentObject() as Text;
            m_costNumTxt10_Text = rootRun.CurrentObject() as Text;
            m_hitNumTxt10_Text = rootRun.CurrentObject() as Text;
            m_itemNumTxt_Text = rootRun.CurrentObject() as Text;
            m_hpSlider_Slider = rootRun.CurrentObject() as Slider;
            m_hpProgressTxt_Text = rootRun.CurrentObject() as Text;
            m_box1_GameObject = rootRun.CurrentObject() as GameObject;
            m_box2_GameObject = rootRun.CurrentObject() as GameObject;
            m_box3_GameObject = rootRun.CurrentObject() as GameObject;
            m_box4_GameObject = rootRun.CurrentObject() as GameObject;
            m_levelImg_Image = rootRun.CurrentObject() as Image;
            m_currTaskBtn_GameObject = rootRun.CurrentObject() as GameObject;
            m_currTaskRewardContent_RectTransform = rootRun.CurrentObject() as RectTransform;
            m_attackNumTxt_Text = rootRun.CurrentObject() as Text;
            m_getTaskReward_GameObject = rootRun.CurrentObject() as GameObject;
            m_rewardContent_RectTransform = rootRun.CurrentObject() as RectTransform;
            m_rewardItem4_GameObject = rootRun.CurrentObject() as GameObject;
            m_item_GameObject = rootRun.CurrentObject() as GameObject;
            m_hitNumTxt_GameObject = rootRun.CurrentObject() as GameObject;
            m_tipNode_GameObject = rootRun.CurrentObject() as GameObject;
            m_tipTxt_MText = rootRun.CurrentObject() as MText;
            m_boxItem1_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem2_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem3_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem4_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem5_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem6_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem7_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem8_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem9_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem10_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem11_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxItem12_GameObject = rootRun.CurrentObject() as GameObject;
            m_tuoWei_GameObject = rootRun.CurrentObject() as GameObject;
            m_jinbi_fly_GameObject = rootRun.CurrentObject() as GameObject;
            m_targetpoint1_RectTransform = rootRun.CurrentObject() as RectTransform;
            m_diamond_fly_GameObject = rootRun.CurrentObject() as GameObject;
            m_targetpoint2_RectTransform = rootRun.CurrentObject() as RectTransform;
            m_getCoin_Text = rootRun.CurrentObject() as Text;
            m_getDiamond_Text = rootRun.CurrentObject() as Text;
            m_rewardPreView_UIRuntimeComponents = rootRun.CurrentObject() as UIRuntimeComponents;
            m_levelTip_GameObject = rootRun.CurrentObject() as GameObject;
            m_boxRoot_GameObject = rootRun.CurrentObject() as GameObject;
            m_redPoint1_GameObject = rootRun.CurrentObject() as GameObject;
            m_redPoint10_GameObject = rootRun.CurrentObject() as GameObject;
            m_txtCoin_Text = rootRun.CurrentObject() as Text;
            m_txtDiamond_Text = rootRun.CurrentObject() as Text;
            m_coinImg_GameObject = rootRun.CurrentObject() as GameObject;
            m_diamondImg_GameObject = rootRun.CurrentObject() as GameObject;
            m_DDZ_jianjiangxiangqianchong_hua_fly_GameObject = rootRun.CurrentObject() as GameObject;
            m_DDZ_jianjiangxiangqianchong_effect_SongHua_GameObject = rootRun.CurrentObject() as GameObject;
            m_jieshou_GameObject = rootRun.CurrentObject() as GameObject;
            m_Eff_yundongyuan_shengji_GameObject = rootRun.CurrentObject() as GameObject;
            m_C01_Cloth_101_Animator = rootRun.CurrentObject() as Animator;
            m_C01_Cloth_101IdleB_long_Animator = rootRun.CurrentObject() as Animator;
        }

        /// <summary>
        /// Takes the root component's button list as this view's list. Because it is the same list,
        /// the Contains check in AddButtonListener finds each button and adds nothing, and each
        /// button simply gets one OnButtonClick handler.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents runButton = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runButton.ButtonList;
            // The loop walks backward, matching UnRegisterButton, where removing items during the
            // loop makes a backward walk necessary.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// RemoveButtonListener removes each button from ButtonList inside this loop. A backward
        /// walk keeps the indexes that have not been visited yet valid.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Can also register buttons outside the root list. Clearing the listeners before adding
        /// one keeps repeated calls from stacking several click handlers on one button.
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

        /// <summary>
        /// Clears every listener on the button's onClick, including listeners that other code
        /// added, and drops the button from ButtonList.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Sends the full-screen message with this activity's key, builds the box lists and starts
        /// the tip timer, hooks buttons and events, and then draws from whatever the manager holds
        /// now. OnDestroy sends the matching message with the "hall" key.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            EventCenter.Instance.SendEvent(EventType.UIFullScreenSystemMsg, "huodong_jianJiangXiangQianChong");
            InitView();
            RegisterButton();
            RegisterEventHandler();
            RefreshBaseInfo();
        }

        /// <summary>
        /// Each Register here has a matching Unregister in UnRegisterEventHandler, which OnDestroy
        /// calls. Add or remove a handler in both places.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventType.DataUpChanged, UpdateUserTopAssets);
            EventCenter.Instance.Register(EventType.JianJiangXQC_BaseInfo, RefreshBaseInfo);
            EventCenter.Instance.Register(EventType.JianJiangXQC_Task, RefreshCurrTaskInfo);
            EventCenter.Instance.Register(EventType.JianJiangXQC_BossAttack, AttackBossResult);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventType.DataUpChanged, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventType.JianJiangXQC_BaseInfo, RefreshBaseInfo);
            EventCenter.Instance.Unregister(EventType.JianJiangXQC_Task, RefreshCurrTaskInfo);
            EventCenter.Instance.Unregister(EventType.JianJiangXQC_BossAttack, AttackBossResult);
        }

        /// <summary>
        /// Unhooks the buttons and events before sending the "hall" full-screen message, so this
        /// view does not react to events raised while the screen changes.
        /// </summary>
        protected override void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterEventHandler();
            
            EventCenter.Instance.SendEvent(EventType.UIFullScreenSystemMsg, "hall");
            base.OnDestroy();
        }

        /// <summary>
        /// The order of these Add calls defines the box and slot indexes that RefreshBoxInfo and
        /// AttackBossResult compute. Reordering them would open or fill the wrong box.
        /// </summary>
        public void InitView()
        {
            //下面这些要从UIComponents赋值
            boxList.Add(m_box1_GameObject);
            boxList.Add(m_box2_GameObject);
            boxList.Add(m_box3_GameObject);
            boxList.Add(m_box4_GameObject);

            boxItemList.Add(m_boxItem1_GameObject);
            boxItemList.Add(m_boxItem2_GameObject);
            boxItemList.Add(m_boxItem3_GameObject);
            boxItemList.Add(m_boxItem4_GameObject);
            boxItemList.Add(m_boxItem5_GameObject);
            boxItemList.Add(m_boxItem6_GameObject);
            boxItemList.Add(m_boxItem7_GameObject);
            boxItemList.Add(m_boxItem8_GameObject);
            boxItemList.Add(m_boxItem9_GameObject);
            boxItemList.Add(m_boxItem10_GameObject);
            boxItemList.Add(m_boxItem11_GameObject);
            boxItemList.Add(m_boxItem12_GameObject);

            // The first idle tip appears after five seconds and then again every five seconds,
            // until CloseView cancels it by method name.
            this.InvokeRepeating(nameof(showIdeTip), 5, 5);
            UpdateUserTopAssets();
        }

        /// <summary>
        /// Runs at startup and on each DataUpChanged event, showing the user's chip and diamond
        /// totals in the short display format.
        /// </summary>
        private void UpdateUserTopAssets()
        {
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        /// <summary>
        /// Returns early while any tip is visible, so an idle tip never replaces a hit tip or a
        /// stage tip. An idle tip it does show hides itself after two seconds.
        /// </summary>
        private void showIdeTip()
        {
            if (m_tipNode_GameObject.activeSelf)
            {
                return;
            }
            int rdm = UnityEngine.Random.Range(0, tipIdleStrArr.Length);
            m_tipTxt_MText.text = tipIdleStrArr[rdm];
            GameObjectEx.SetActiveEx(m_tipNode_GameObject, true);
            tip_tween = GameCommon.DelayCallBack(2f, () =>
            {
                GameObjectEx.SetActiveEx(m_tipNode_GameObject, false);
            });
        }

        /// <summary>
        /// leftTime is in seconds. Whole days are rounded up by adding one to the integer division.
        /// For example, 90000 gives 90000 / 86400 = 1, plus 1, so "2" days. Exactly 86400 also
        /// shows 2.
        /// </summary>
        public void RefreshBaseInfo()
        {
            long secondOfDay = 24 * 60 * 60;
            if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.leftTime >= secondOfDay)
            {
                m_leftTimeTxt_Text.text = string.Format("剩余时间：{0}天", Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.leftTime / secondOfDay + 1);
            }
            else
            {
                // Stops the earlier countdown before starting a new one, so a repeated base-info
                // event does not leave two coroutines writing the label.
                if (tCoroutine != null)
                    StopCoroutine(tCoroutine);
                tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_leftTimeTxt_Text, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.leftTime, "剩余时间：", ""));
            }

            // isReborn is set by AttackBossResult when the boss dies. This branch empties the
            // slider, shows the new boss's damage and total, and clears the flag so the stage
            // animation plays only once. ShowNextStageAni then calls RefreshBossInfo, so boss
            // costs and the level image refresh in this branch too.
            if (Singleton<JiangJiangXQCMgr>.Instance.isReborn)
            {
                m_hpSlider_Slider.value = 0.0f;
                m_hpProgressTxt_Text.text = string.Format("{0}/{1}", Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.damage, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.hpTotal);
                // Kills any pending hide timer so an earlier tip cannot hide the stage tip before
                // its own two seconds are up.
                tip_tween?.Kill();
                Singleton<JiangJiangXQCMgr>.Instance.isReborn = false;
                m_tipTxt_MText.text = tipLiveStr;
                GameObjectEx.SetActiveEx(m_tipNode_GameObject, true);
                tip_tween = GameCommon.DelayCallBack(2f, () =>
                {
                    GameObjectEx.SetActiveEx(m_tipNode_GameObject, false);
                });
                ShowNextStageAni();
            }
            else
            {
                RefreshBossInfo();
            }

            // The task and boxes are redrawn on every base-info refresh, whether or not a new
            // stage started.
            RefreshCurrTaskInfo();
            RefreshBoxInfo();
        }

        /// <summary>
        /// Redraws everything that depends on the current boss: the round's level image, the box
        /// row (shown only for rounds up to 3), the two attack costs and counts, the item count,
        /// the red dots and the slider.
        /// </summary>
        private void RefreshBossInfo()
        {
            GameCommon.LoadImage(m_levelImg_Image, string.Format("Extend/Minigame/JianJiangXiangQianChong/JJXQCAtlas/lion_title_main_level{0}.png", Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.round), setNativeSize: ImageSizeType.None);
            GameObjectEx.SetActiveEx(m_boxRoot_GameObject, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.round <= 3);

            m_hitNumTxt1_Text.text = string.Format("送{0}次", Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.minAttack);
            m_costNumTxt1_Text.text = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.minAttack.ToString();
            m_hitNumTxt10_Text.text = string.Format("送{0}次", Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.maxAttack);
            m_costNumTxt10_Text.text = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.maxAttack.ToString();

            m_itemNumTxt_Text.text = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount.ToString();

            // A red dot shows when the item count covers that button's cost. For example,
            // itemCount 5 with minAttack 1 and maxAttack 10 lights only the first dot.
            GameObjectEx.SetActiveEx(m_redPoint1_GameObject, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount >= Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.minAttack);
            GameObjectEx.SetActiveEx(m_redPoint10_GameObject, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount >= Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.maxAttack);

            // The slider shows the damage already dealt as a fraction of the total. For example,
            // damage 250 with hpTotal 1000 gives 0.25.
            float progress = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.damage * 1.0f / Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.hpTotal;
            m_hpSlider_Slider.value = progress;
            m_hpProgressTxt_Text.text = string.Format("{0}/{1}", Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.damage, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.hpTotal);
        }

        /// <summary>
        /// Handles the attack-result event. It updates counts, launches capped flower animations,
        /// tweens the slider, shows a hit tip and reward effects once the tween ends, and then
        /// refreshes or, after a boss death, asks for new base info. The exact timings are chained
        /// through DelayCallBack.
        /// </summary>
        public void AttackBossResult()
        {
            // Shows a tip with the spent count only when the count actually spent differs from the
            // planned count.
            if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.attackInfo.attackCount != Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.attackInfo.planAttackCount)
            {
                GameCommon.ShowTips(string.Format("本次消耗{0}个鲜花", Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.attackInfo.attackCount));
            }

            GameObjectEx.SetActiveEx(m_redPoint1_GameObject, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount >= Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.minAttack);
            GameObjectEx.SetActiveEx(m_redPoint10_GameObject, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount >= Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.maxAttack);

            m_itemNumTxt_Text.text = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount.ToString();

            // From here on, attackCount is the number of flowers launched on screen, not the
            // number spent. Attacks of 1 to 9 launch one flower each in the default style. Larger
            // attacks are capped in three bands. For example, 250 falls in the over-99 band and
            // launches 20 flowers at font size 32.
            hitNumfontSize = 26;
            hitNumColor = new Color32(102, 232, 111, 255);

            int attackCount = Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.attackInfo.attackCount;
            if (attackCount > 999)
            {
                attackCount = 30;
                hitNumfontSize = 35;
                hitNumColor = new Color32(255, 253, 99, 255);
            }
            else if (attackCount > 99)
            {
                attackCount = 20;
                hitNumfontSize = 32;
                hitNumColor = new Color32(249, 81, 255, 255);
            }
            else if (attackCount > 9)
            {
                attackCount = 10;
                hitNumfontSize = 30;
                hitNumColor = new Color32(48, 228, 255, 255);
            }
            // The launch point is taken once, so every flower starts at the clicked button even if
            // the lambdas run later. The end point is read when each flower fires.
            Vector3 fromPos = clickAttackBtn.localPosition;
            // Flowers are launched 0.1 seconds apart. For example, 20 flowers start between 0 and
            // 1.9 seconds. An attack count of 0 launches none.
            for (int i = 0; i < attackCount; i++)
            {
                GameCommon.DelayCallBack(0.1f * i, () =>
                {
                    ZhadanAnimation(attackCount, fromPos, m_zhadanEndPos_RectTransform.localPosition);
                });
            }

            float newProgress = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.damage * 1.0f / Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.hpTotal;
            // On a death the bar is driven to full and isReborn is set, so the next
            // RefreshBaseInfo resets the bar and plays the new-stage animation.
            if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.isDie)
            {
                Singleton<JiangJiangXQCMgr>.Instance.isReborn = true;
                newProgress = 1;
            }

            // The tween lasts 0.1 seconds per flower launched. The label is computed from the
            // slider's current value, so it counts up with the bar. For example, hpTotal 1000 at
            // value 0.4567 shows 456/1000.
            m_hpSlider_Slider.DOValue(newProgress, 0.1f * attackCount).OnUpdate(() =>
            {
                int totalDamage = Mathf.FloorToInt(Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.hpTotal * m_hpSlider_Slider.value);
                m_hpProgressTxt_Text.text = string.Format("{0}/{1}", totalDamage, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.hpTotal);
            });

            // Waits for the slider tween plus 0.4 seconds. With 20 flowers, the rest of the
            // sequence starts at 2.4 seconds.
            GameCommon.DelayCallBack(0.1f * attackCount + 0.4f, () =>
            {
                if (!Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.isDie)
                {
                    tip_tween?.Kill();
                    int rdm = UnityEngine.Random.Range(0, tipHitStrArr.Length);
                    m_tipTxt_MText.text = tipHitStrArr[rdm];
                    GameObjectEx.SetActiveEx(m_tipNode_GameObject, true);
                    tip_tween = GameCommon.DelayCallBack(2f, () =>
                    {
                        GameObjectEx.SetActiveEx(m_tipNode_GameObject, false);
                    });
                }

                //弹出奖励
                for (int i = 0; i < Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.attackInfo.rewards.Count; i++)
                {
                    MonsterRewardInfo itemInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.attackInfo.rewards[i];
                    // Only these two reward ids get a fly effect here, and any other id is
                    // skipped. The coin effect starts at the flower end point, and its attractor
                    // target is moved onto the coin icon. The "+count" label appears at 0.5
                    // seconds, and both are hidden at 2 seconds.
                    if (itemInfo.itemId == "user:chip")
                    {
                        m_jinbi_fly_GameObject.transform.localPosition = m_zhadanEndPos_RectTransform.localPosition;
                        m_targetpoint1_RectTransform.position = m_coinImg_GameObject.transform.position;
                        m_jinbi_fly_GameObject.GetComponentInChildren<UIParticleAttractor_DDZ>().maxSpeed = 20; //金币飞行速度变慢
                        GameObjectEx.SetActiveEx(m_jinbi_fly_GameObject, true);

                        GameCommon.DelayCallBack(0.5f, () =>
                        {
                            m_getCoin_Text.text = "+" + GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                            GameObjectEx.SetActiveEx(m_getCoin_Text.gameObject, true);
                        });

                        GameCommon.DelayCallBack(2.0f, () =>
                        {
                            GameObjectEx.SetActiveEx(m_jinbi_fly_GameObject, false);
                            GameObjectEx.SetActiveEx(m_getCoin_Text.gameObject, false);
                        });
                    }

                    // Rewards with this id use the same pattern as the coin branch, but with the
                    // diamond effect and label, aimed at the diamond icon.
                    if (itemInfo.itemId == "item:1311")
                    {
                        m_diamond_fly_GameObject.transform.localPosition = m_zhadanEndPos_RectTransform.localPosition;
                        m_targetpoint2_RectTransform.position = m_diamondImg_GameObject.transform.position;
                        m_diamond_fly_GameObject.GetComponentInChildren<UIParticleAttractor_DDZ>().maxSpeed = 20;
                        GameObjectEx.SetActiveEx(m_diamond_fly_GameObject, true);

                        GameCommon.DelayCallBack(0.5f, () =>
                        {
                            m_getDiamond_Text.text = "+" + GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                            GameObjectEx.SetActiveEx(m_getDiamond_Text.gameObject, true);
                        });

                        GameCommon.DelayCallBack(2.0f, () =>
                        {
                            GameObjectEx.SetActiveEx(m_diamond_fly_GameObject, false);
                            GameObjectEx.SetActiveEx(m_getDiamond_Text.gameObject, false);
                        });
                    }
                }

                // Each box reward names a box and a slot inside rewardsPool. The entries are
                // gathered for one popup, the box is switched to its opened look, and a trail is
                // flown to the matching slot.
                if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.boxRewards != null && Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.boxRewards.Count > 0)
                {
                    List<RewardItem> rewardList = new List<RewardItem>();
                    for (int i = 0; i < Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.boxRewards.Count; i++)
                    {
                        int boxIndex = Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.boxRewards[i].boxIndex;
                        int rewardIndex = Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.boxRewards[i].index;
                        MonsterRewardInfo itemInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.rewardsPool[boxIndex].rewards[rewardIndex];
                        string itemId = itemInfo.itemId;
                        string pic = itemInfo.pic;
                        string desc = itemInfo.desc;
                        long rewardCount = itemInfo.count;
                        rewardList.Add(new RewardItem(itemId, pic, desc, rewardCount));

                        GameObject boxGO = boxList[boxIndex];
                        UIRuntimeComponents run = boxGO.GetComponent<UIRuntimeComponents>();
                        run.Reset();
                        // Each box's component lists the closed object first, then the opened one.
                        // RefreshBoxInfo reads them in the same order.
                        GameObject noOpen = run.CurrentObject() as GameObject;
                        var open = run.CurrentObject() as GameObject;
                        GameObjectEx.SetActiveEx(noOpen, false);
                        GameObjectEx.SetActiveEx(open, true);
                        
                        // Three slots per box. For example, box 2, reward 1 gives slot 7, which is
                        // the eighth box item.
                        int aniItemIndex = boxIndex * 3 + rewardIndex;
                        GameObject boxItem = boxItemList[aniItemIndex];
                        // The trail is placed under this view's transform and moved in world space
                        // with DOMove, so it needs the world positions of the box and the slot.
                        Vector3 oPos = boxGO.transform.position; //坐标是场景里挂的节点的坐标，不是UI坐标Transform.anchoredPosition
                        Vector3 ePos = boxItem.transform.position;
                        GameObject tuowei = GameObject.Instantiate(m_tuoWei_GameObject, transform);
                        tuowei.transform.position = oPos;
                        GameObjectEx.SetActiveEx(tuowei, true);
                        // After the 0.5-second flight, the trail is destroyed, the receive effect
                        // is shown at the slot for 0.2 seconds, and the slot's third component
                        // entry, its received marker, is switched on.
                        tuowei.transform.DOMove(ePos, 0.5f).OnComplete(() =>
                        {
                            GameObject.Destroy(tuowei);
                            GameObjectEx.SetActiveEx(m_jieshou_GameObject, true);
                            m_jieshou_GameObject.transform.position = ePos;
                            GameCommon.DelayCallBack(0.2f, () =>
                            {
                                GameObjectEx.SetActiveEx(m_jieshou_GameObject, false);
                            });
                            run = boxItem.GetComponent<UIRuntimeComponents>();
                            run.Reset();
                            var icon = run.CurrentObject() as Image;
                            var count = run.CurrentObject() as Text;
                            var hasRecive = run.CurrentObject() as GameObject;
                            GameObjectEx.SetActiveEx(hasRecive, true);
                        });
                    }

                    // The popup opens 2.5 seconds after this point. When the boss survived,
                    // isAttacking is cleared at the 1-second mark, before the popup, and the boss
                    // and task views refresh as the popup opens.
                    GameCommon.DelayCallBack(1f, () =>
                    {
                        if (!Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.isDie)
                        {
                            GameCommon.DelayCallBack(1.5f, () =>
                            {
                                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, null, "确定");
                                RefreshBossInfo();
                                RefreshCurrTaskInfo();
                            });
                            Singleton<JiangJiangXQCMgr>.Instance.isAttacking = false;
                        }
                        else
                        {
                            // When the boss died, the popup's confirm callback closes the popup
                            // and then requests fresh base info. This branch does not clear
                            // isAttacking.
                            GameCommon.DelayCallBack(1.5f, () =>
                            {
                                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, new RewardPopupsCallback(
                                    () =>
                                    {
                                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                        Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterBaseInfo();
                                    }), "确定");
                            });
                        }
                    });
                }
                else if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.isDie)
                {
                    GameCommon.DelayCallBack(1.5f, () =>
                    {
                        Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterBaseInfo();
                    });
                }
                else
                {
                    RefreshBossInfo();
                    RefreshCurrTaskInfo();
                    Singleton<JiangJiangXQCMgr>.Instance.isAttacking = false;
                }
            });
        }

        /// <summary>
        /// Animates one flower, in three stages that use the pools. The flower flies for 0.3
        /// seconds to a jittered point near the boss, then a burst shows there for 0.2 seconds,
        /// then a floating damage number rises and fades. Each object goes back to its pool when
        /// its stage ends.
        /// </summary>
        public void ZhadanAnimation(int attackNum, Vector3 fromPos, Vector3 toPos)
        {
            // The integer Random.Range excludes its upper bound, so each end point is offset by
            // -100 to 99 units on each axis, which spreads out the flowers of one attack.
            float endX = toPos.x + UnityEngine.Random.Range(-100, 100);
            float endY = toPos.y + UnityEngine.Random.Range(-100, 100);
            toPos = new Vector3(endX, endY, toPos.z);
            GameObject zhadan_fei;
            if (zhadan_fei_pool.Count > 0)
            {
                zhadan_fei = zhadan_fei_pool.Dequeue();
            }
            else
            {
                zhadan_fei = GameObject.Instantiate(m_DDZ_jianjiangxiangqianchong_hua_fly_GameObject, m_ContentRoot_RectTransform);
            }

            // The sound plays once per flower, so a capped attack plays it up to 30 times in
            // 0.1-second steps.
            SoundMgr.Instance.PlayVoice("bomb", null);
            zhadan_fei.transform.localPosition = fromPos;
            GameObjectEx.SetActiveEx(zhadan_fei, true);
            zhadan_fei.transform.DOLocalMove(toPos, 0.3f).OnComplete(() =>
            {
                GameObjectEx.SetActiveEx(zhadan_fei, false);
                zhadan_fei_pool.Enqueue(zhadan_fei);

                GameObject zhadan_baozha;
                if (zhadan_baozha_pool.Count > 0)
                {
                    zhadan_baozha = zhadan_baozha_pool.Dequeue();
                }
                else
                {
                    zhadan_baozha = GameObject.Instantiate(m_DDZ_jianjiangxiangqianchong_effect_SongHua_GameObject, m_ContentRoot_RectTransform);
                }

                zhadan_baozha.transform.localPosition = toPos;
                GameObjectEx.SetActiveEx(zhadan_baozha, true);

                // Each burst asks for the character's reaction animation. The ShowIdleB gate keeps
                // quick bursts from restarting it.
                ShowGetFlowerAni();

                GameCommon.DelayCallBack(0.2f, () =>
                {
                    GameObjectEx.SetActiveEx(zhadan_baozha, false);
                    zhadan_baozha_pool.Enqueue(zhadan_baozha);

                    GameObject piaozi;
                    if (piaozi_pool.Count > 0)
                    {
                        piaozi = piaozi_pool.Dequeue();
                    }
                    else
                    {
                        piaozi = GameObject.Instantiate(m_hitNumTxt_GameObject, m_ContentRoot_RectTransform);
                    }

                    // Placed at the same jittered point where the flower landed.
                    piaozi.transform.localPosition = toPos;
                    // Each flower shows an equal integer share of the attack's total damage, with
                    // the remainder dropped. Example: damage 100 over 30 flowers shows +3 each, 90
                    // in all. attackNum is the capped flower count, never below 1 here, because
                    // the loop that calls this method only runs for attackCount > 0.
                    long onceDamage = Singleton<JiangJiangXQCMgr>.Instance.JianJiangAttackResult.attackInfo.damage / attackNum;
                    var hitNumTxt = piaozi.transform.GetComponent<MText>();
                    hitNumTxt.text = string.Format("+{0}", onceDamage);
                    // Setting the full color restores the alpha to 255. A pooled number that faded
                    // to 0 last time is visible again.
                    hitNumTxt.color = hitNumColor;
                    hitNumTxt.fontSize = hitNumfontSize;
                    GameObjectEx.SetActiveEx(piaozi, true);

                    GameCommon.DelayCallBack(0.3f, () =>
                    {
                        // DOLocalMoveY moves to an absolute local y of 300, not 300 above the
                        // start, while the text fades out over the same 0.5 seconds.
                        piaozi.transform.DOLocalMoveY(300, 0.5f);
                        piaozi.transform.GetComponent<MText>().DOFade(0, 0.5f).OnComplete(() =>
                        {
                            GameObjectEx.SetActiveEx(piaozi, false);
                            piaozi_pool.Enqueue(piaozi);
                        });
                    });
                });
            });
        }

        /// <summary>
        /// Fills the reward preview bubble, the four boxes and their slots from rewardsPool. The
        /// preview component lists its icon, count, name and close button in that order, and the
        /// close button hides the bubble and clears its icon.
        /// </summary>
        public void RefreshBoxInfo()
        {
            m_rewardPreView_UIRuntimeComponents.Reset();
            var rewardPreView_icon = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
            var rewardPreView_count = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            var rewardPreView_name = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            (m_rewardPreView_UIRuntimeComponents.CurrentObject() as MButton).AddListener((btn) =>
            { GameObjectEx.SetActiveEx(m_rewardPreView_UIRuntimeComponents.gameObject, false); rewardPreView_icon.Clear(); });
            // boxList has four entries and boxItemList twelve, so rewardsPool may hold at most
            // four boxes with at most three rewards each. More would index past the lists.
            for (int i = 0; i < Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.rewardsPool.Count; i++)
            { //每个宝箱
                MonsterRewardsPoolInfo item = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.rewardsPool[i];
                GameObject boxGO = boxList[i];
                UIRuntimeComponents run = boxGO.GetComponent<UIRuntimeComponents>();
                run.Reset();
                GameObject noOpen = run.CurrentObject() as GameObject;
                var open = run.CurrentObject() as GameObject;
                // A box shows the closed look for state 0 and the opened look for state 2. Any
                // other state shows neither object.
                GameObjectEx.SetActiveEx(noOpen, item.state == 0);
                GameObjectEx.SetActiveEx(open, item.state == 2);

                for (int j = 0; j < item.rewards.Count; j++)
                { //每个宝箱内的物品
                    int aniItemIndex = i * 3 + j;
                    GameObject boxItem = boxItemList[aniItemIndex];
                    var run2 = boxItem.GetComponent<UIRuntimeComponents>();
                    run2.Reset();
                    var icon = run2.CurrentObject() as Image;
                    var count = run2.CurrentObject() as Text;
                    var hasRecive = run2.CurrentObject() as GameObject;
                    MonsterRewardInfo itemInfo = item.rewards[j];
                    GameCommon.LoadImageByItemId(icon, "item", itemInfo.itemId, "imagePath");
                    count.text = GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);

                    MButton mBtn = boxItem.GetComponent<MButton>();
                    if (mBtn != null)
                        mBtn.AddListener((btn) =>
                        {
                            if (string.IsNullOrEmpty(itemInfo.itemId))
                            {
                                rewardPreView_icon.Clear();
                                GameObjectEx.SetActiveEx(m_rewardPreView_UIRuntimeComponents.gameObject, false);
                                return;
                            }
                            GameCommon.LoadImageByItemId(rewardPreView_icon, "item", itemInfo.itemId, "imagePath");
                            rewardPreView_count.text = "x" + GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                            GameCommon.SetTextByItemId(rewardPreView_name, "item", itemInfo.itemId, "name");
                            m_rewardPreView_UIRuntimeComponents.transform.position = btn.transform.position;
                            GameObjectEx.SetActiveEx(m_rewardPreView_UIRuntimeComponents.gameObject, true);
                        });

                    // A slot shows its received marker only when the reward's state is 2, the same
                    // value that marks an opened box.
                    GameObjectEx.SetActiveEx(hasRecive, itemInfo.state == 2);
                }
            }
        }

        /// <summary>
        /// Redraws the item count and the current task. The task button is hidden when there is no
        /// task or it has no reward list. A needCount above zero shows the remaining count;
        /// otherwise the claim button and each reward's mask are shown.
        /// </summary>
        public void RefreshCurrTaskInfo()
        {
            m_itemNumTxt_Text.text = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount.ToString();

            if (null == Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.task || Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.task.rewards == null)
            {
                GameObjectEx.SetActiveEx(m_currTaskBtn_GameObject, false);
                GameObjectEx.SetActiveEx(m_attackNumTxt_Text.gameObject, false);
                GameObjectEx.SetActiveEx(m_getTaskReward_GameObject, false);
            }
            else
            {
                GameObjectEx.SetActiveEx(m_currTaskBtn_GameObject, true);
                if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.task.needCount > 0)
                {
                    m_attackNumTxt_Text.text = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.task.needCount.ToString();
                    GameObjectEx.SetActiveEx(m_attackNumTxt_Text.gameObject, true);
                    GameObjectEx.SetActiveEx(m_getTaskReward_GameObject, false);
                }
                else
                {
                    GameObjectEx.SetActiveEx(m_attackNumTxt_Text.gameObject, false);
                    GameObjectEx.SetActiveEx(m_getTaskReward_GameObject, true);
                }

                var count = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.task.rewards.Count;
                // Existing children under the content are reused in order, and new ones are cloned
                // from the item template only when more rewards than children exist.
                for (int i = 0; i < count; i++)
                {
                    GameObject rewardGO = null;
                    if (i < m_currTaskRewardContent_RectTransform.childCount)
                    {
                        rewardGO = m_currTaskRewardContent_RectTransform.GetChild(i).gameObject;
                    }
                    else
                    {
                        rewardGO = GameObject.Instantiate(m_item_GameObject, m_currTaskRewardContent_RectTransform);
                    }
                    UIRuntimeComponents run = rewardGO.GetComponent<UIRuntimeComponents>();
                    run.Reset();
                    var icon = run.CurrentObject() as Image;
                    var count2 = run.CurrentObject() as Text;
                    var mask = run.CurrentObject() as GameObject;
                    MonsterRewardInfo itemInfo = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.task.rewards[i];
                    GameCommon.LoadImageByItemId(icon, "item", itemInfo.itemId, "imagePath");
                    count2.text = GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                    GameObjectEx.SetActiveEx(mask, Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.task.needCount <= 0);

                    GameObjectEx.SetActiveEx(rewardGO, true);
                }

                // Destroy takes effect at the end of the frame, so childCount stays the same
                // during this loop, and every child past the reward count is removed. For example,
                // 5 children and 3 rewards destroys children 3 and 4.
                for (int j = count; j < m_currTaskRewardContent_RectTransform.childCount; j++)
                {
                    GameObject.Destroy(m_currTaskRewardContent_RectTransform.GetChild(j).gameObject);
                }
            }
        }

        /// <summary>
        /// While an attack result is still animating, every click is ignored. After that, null
        /// buttons and buttons whose HasBeenClicked check is true are skipped before the event id
        /// is matched.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (Singleton<JiangJiangXQCMgr>.Instance.isAttacking)
            {
                return;
            }

            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            MButtonEventID eventID = (MButtonEventID)mButton.eventID;
            switch (eventID)
            {
                case MButtonEventID.closeBtn:
                    {
                        CloseView();
                        break;
                    }
                case MButtonEventID.ruleBtn:
                    {
                        Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("shituoling");
                        break;
                    }
                case MButtonEventID.hitBtn1:
                    {
                        // The clicked button becomes the launch point for the flowers in
                        // AttackBossResult. When the items fall short, the shortfall is stored on
                        // the manager and item info is requested instead of an attack. For
                        // example, minAttack 10 with 7 items stores 3.
                        clickAttackBtn = mButton.transform;
                        int attackNum = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.minAttack;
                        if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount < attackNum)
                        {
                            Singleton<JiangJiangXQCMgr>.Instance.zhandanNotEnough = attackNum - Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount;
                            Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterItemInfo();
                        }
                        else
                        {
                            Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterAttack(attackNum);
                        }
                        break;
                    }
                case MButtonEventID.hitBtn10:
                    {
                        // Same flow as the single-send button, but with the boss's maxAttack as
                        // the count and the cost.
                        clickAttackBtn = mButton.transform;
                        int attackNum = Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.boss.maxAttack;
                        if (Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount < attackNum)
                        {
                            Singleton<JiangJiangXQCMgr>.Instance.zhandanNotEnough = attackNum - Singleton<JiangJiangXQCMgr>.Instance.JianJiangBaseInfo.itemCount;
                            Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterItemInfo();
                        }
                        else
                        {
                            Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterAttack(attackNum);
                        }
                        break;
                    }
                case MButtonEventID.getItemBtn:
                    {
                        Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterItemInfo();
                        break;
                    }
                case MButtonEventID.levelImg:
                    {
                        // The level tip hides itself after two seconds. Another click during that
                        // time only starts another timer.
                        GameObjectEx.SetActiveEx(m_levelTip_GameObject, true);
                        GameCommon.DelayCallBack(2f, () => {
                            GameObjectEx.SetActiveEx(m_levelTip_GameObject, false);
                        });
                        break;
                    }
                case MButtonEventID.rankBtn:
                    {
                        Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterRankInfo();
                        break;
                    }
                case MButtonEventID.currTaskBtn:
                    {
                        Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterTaskInfo();
                        break;
                    }
                case MButtonEventID.getTaskRewardBtn:
                    {
                        Singleton<JiangJiangXQCMgr>.Instance.SendReqMonsterGetTaskReward();
                        break;
                    }
                case MButtonEventID.coinBtn:
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                        break;
                    }
                case MButtonEventID.diamondBtn:
                    {
                        MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                        break;
                    }
            }
        }

        /// <summary>
        /// Plays IdleB from its first frame on both character animators. The flag blocks restarts
        /// for 4.5 seconds, so a stream of bursts triggers it once per window.
        /// </summary>
        private void ShowGetFlowerAni()
        {
            if (ShowIdleB)
                return;
            ShowIdleB = true;
            m_C01_Cloth_101IdleB_long_Animator.Play("IdleB", 0, 0);
            m_C01_Cloth_101_Animator.Play("IdleB", 0, 0);
            GameCommon.DelayCallBack(4.5f, () =>
            {
                ShowIdleB = false;
            });
        }

        /// <summary>
        /// Plays the stage-up effect and the Win animation, shakes the parents of the two cost
        /// labels, and redraws the boss info for the new round. After three seconds it hides the
        /// effect and returns to Idle.
        /// </summary>
        private void ShowNextStageAni()
        {
            GameObjectEx.SetActiveEx(m_Eff_yundongyuan_shengji_GameObject, true);
            m_C01_Cloth_101_Animator.Play("Win", 0, 0);
            m_hitNumTxt1_Text.transform.parent.DOShakeScale(0.5f, Vector3.one * 1.05f, 10, 90, true);
            m_hitNumTxt10_Text.transform.parent.DOShakeScale(0.5f, Vector3.one * 1.05f, 10, 90, true);
            RefreshBossInfo();
            GameCommon.DelayCallBack(3, () =>
            {
                GameObjectEx.SetActiveEx(m_Eff_yundongyuan_shengji_GameObject, false);
                m_C01_Cloth_101_Animator.Play("Idle", 0, 0);
            });
        }

        /// <summary>
        /// Stops the countdown coroutine and the repeating idle tip before asking the UI manager to
        /// close this window. It then requests the activity collection info again.
        /// </summary>
        public void CloseView()
        {
            if (tCoroutine != null)
                StopCoroutine(tCoroutine);
            this.CancelInvoke(nameof(showIdeTip));
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<JianJiangXQCMain>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }

    }
}
