/*
 * Runs the boss-attack activity screen. It binds its widgets and shows the boss's HP, the attack
 * costs, the four reward boxes, the current task and the bomb count, and when an attack result
 * arrives it plays the bomb, damage-number and reward animations. All data is read from the
 * UIMonsterMgr singleton. The view asks for data through its SendReq methods and redraws when
 * EventCenter raises the UI events registered in Awake. Clicks go through OnButtonClick, which is
 * blocked while the manager's isAttacking flag is set, and shop buttons are told apart by
 * GameObject name in onClickShopBtn. Timed steps are chained with GameCommon.DelayCallBack and
 * DOTween, and the tip bubble's hide timer is shared through tip_tween so a newer tip can cancel
 * an older one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using System;
using Spine.Unity;
using Random = UnityEngine.Random;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// Keeps per-instance animation pools and tip state. It caches no activity data: every refresh
    /// reads MonsterBaseInfo, MonsterAttackResult and the other manager fields again, so a redraw
    /// always reflects the manager's latest values.
    /// </summary>
    public class UIMonsterView_stl : UIBaseView
    {
        /// <summary>
        /// Widget references are filled by InitUi from this object's UIRuntimeComponents in
        /// declaration order. InitView also gathers the box and boxItem fields into boxList and
        /// boxItemList, whose indices the reward code depends on.
        /// </summary>
        public RectTransform m_ContentRoot_RectTransform;
        public GameObject m_shop_GameObject;
        public GameObject m_task_GameObject;
        public GameObject m_rank_GameObject;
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
        public GameObject m_zhadan_fei_GameObject;
        public GameObject m_zhadan_baozha_GameObject;
        public GameObject m_tuoWei_GameObject;
        public GameObject m_jieshou_GameObject;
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

        /// <summary>
        /// After RegisterButton this holds the same list object as UIRuntimeComponents.ButtonList,
        /// so adding or removing a button here also changes that component's list.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Four box roots, indexed like MonsterBaseInfo.rewardsPool and like the boxIndex of attack
        /// box rewards.
        /// </summary>
        private List<GameObject> boxList = new List<GameObject>();
        /// <summary>
        /// Twelve reward slots, three per box: reward r of box b sits at b * 3 + r, so box 0 uses
        /// slots 0 to 2 and box 3 uses slots 9 to 11.
        /// </summary>
        private List<GameObject> boxItemList = new List<GameObject>();

        /// <summary>
        /// Idle tips, one of which showIdeTip picks at random every few seconds while no other tip
        /// is showing.
        /// </summary>
        private string[] tipIdleStrArr = new string[]
        {
             "每次攻击，都有奖励",
            "血量下降到一定程度，可自动领取宝箱奖励",
            "击败青狮精三次，想拿走所有宝箱奖励",
            "每次复活会增加打击奖励",
            "连击时超出的炸弹会返还"
        };

        /// <summary>
        /// Taunts, one of which is picked at random after a volley if the boss survives it.
        /// </summary>
        private string[] tipHitStrArr = new string[]
        {
            "就这点能耐，还敢攻击本王，真是不痛不痒！",
            "本王血量如此之多，你能秒得了我？",
            "嗯，这点攻击，似乎对本王毫无影响。"
        };

        /// <summary>
        /// Shown by RefreshBaseInfo when isReborn is set after a kill.
        /// </summary>
        private string tipLiveStr = "哈哈，本王又重新站起来啦！";
        /// <summary>
        /// Size and colour of floating damage numbers. AttackBossResult sets them for each volley,
        /// and ZhadanAnimation reads them when each number appears, not when its bomb is launched.
        /// </summary>
        private int hitNumfontSize = 30;
        private Color hitNumColor = Color.white;
        /// <summary>
        /// Transform of the last attack button clicked. AttackBossResult launches every bomb from
        /// its localPosition, so a click on hitBtn1 or hitBtn10 has to set it before the first
        /// attack result is handled.
        /// </summary>
        private Transform clickAttackBtn;
        /// <summary>
        /// Bomb shortfall stored when an attack button is clicked without enough items.
        /// RefreshItemInfo uses it once as the shop's starting quantity, then sets it back to 1.
        /// </summary>
        private int zhandanNotEnough = 0;

        /// <summary>
        /// Reuse pools for flying bombs, explosions and damage labels. An object is instantiated
        /// only when its pool is empty and is enqueued again, hidden, when its step ends, so each
        /// pool grows to the largest number in flight at the same time.
        /// </summary>
        private Queue<GameObject> zhadan_fei_pool = new Queue<GameObject>();
        private Queue<GameObject> zhadan_baozha_pool = new Queue<GameObject>();
        private Queue<GameObject> piaozi_pool = new Queue<GameObject>();

        /// <summary>
        /// Hide timer of the tip bubble. Most tips kill it before showing new text, so an older
        /// timer cannot hide the newer text early.
        /// </summary>
        Tween tip_tween;
        /// <summary>
        /// Countdown coroutine used during the last day. A new one stops the previous one first,
        /// and CloseView and the jump path stop it too.
        /// </summary>
        Coroutine tCoroutine;
        /// <summary>
        /// Slider of the shop panel, stored by RefreshItemInfo so onClickShopBtn can read the
        /// chosen quantity.
        /// </summary>
        public Slider buySlider_Slider;
        /// <summary>
        /// Binds the widget fields through InitUi after the base view's own setup.
        /// </summary>
        public override void initView()
        {
            base.initView();

            InitUi();
        }
        /// <summary>
        /// Each CurrentObject call after Reset yields the next registered object, so these
        /// assignments must keep this exact order. An as cast that does not match the object's type
        /// leaves the field null rather than throwing.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents _runComponent = this.gameObject.GetComponent<UIRuntimeComponents>();
            _runComponent.Reset();

            m_ContentRoot_RectTransform = _runComponent.CurrentObject() as RectTransform;
            m_shop_GameObject = _runComponent.CurrentObject() as GameObject;
            m_task_GameObject = _runComponent.CurrentObject() as GameObject;
            m_rank_GameObject = _runComponent.CurrentObject() as GameObject;
            m_leftTimeTxt_Text = _runComponent.CurrentObject() as Text;
            m_zhadanEndPos_RectTransform = _runComponent.CurrentObject() as RectTransform;
            m_boss_SkeletonGraphic = _runComponent.CurrentObject() as SkeletonGraphic;
            m_costNumTxt1_Text = _runComponent.CurrentObject() as Text;
            m_hitNumTxt1_Text = _runComponent.CurrentObject() as Text;
            m_costNumTxt10_Text = _runComponent.CurrentObject() as Text;
            m_hitNumTxt10_Text = _runComponent.CurrentObject() as Text;
            m_itemNumTxt_Text = _runComponent.CurrentObject() as Text;
            m_hpSlider_Slider = _runComponent.CurrentObject() as Slider;
            m_hpProgressTxt_Text = _runComponent.CurrentObject() as Text;
            m_box1_GameObject = _runComponent.CurrentObject() as GameObject;
            m_box2_GameObject = _runComponent.CurrentObject() as GameObject;
            m_box3_GameObject = _runComponent.CurrentObject() as GameObject;
            m_box4_GameObject = _runComponent.CurrentObject() as GameObject;
            m_levelImg_Image = _runComponent.CurrentObject() as Image;
            m_currTaskBtn_GameObject = _runComponent.CurrentObject() as GameObject;
            m_currTaskRewardContent_RectTransform = _runComponent.CurrentObject() as RectTransform;
            m_attackNumTxt_Text = _runComponent.CurrentObject() as Text;
            m_getTaskReward_GameObject = _runComponent.CurrentObject() as GameObject;
            m_rewardContent_RectTransform = _runComponent.CurrentObject() as RectTransform;
            m_rewardItem4_GameObject = _runComponent.CurrentObject() as GameObject;
            m_item_GameObject = _runComponent.CurrentObject() as GameObject;
            m_hitNumTxt_GameObject = _runComponent.CurrentObject() as GameObject;
            m_tipNode_GameObject = _runComponent.CurrentObject() as GameObject;
            m_tipTxt_MText = _runComponent.CurrentObject() as MText;
            m_boxItem1_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem2_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem3_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem4_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem5_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem6_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem7_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem8_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem9_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem10_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem11_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxItem12_GameObject = _runComponent.CurrentObject() as GameObject;
            m_zhadan_fei_GameObject = _runComponent.CurrentObject() as GameObject;
            m_zhadan_baozha_GameObject = _runComponent.CurrentObject() as GameObject;
            m_tuoWei_GameObject = _runComponent.CurrentObject() as GameObject;
            m_jieshou_GameObject = _runComponent.CurrentObject() as GameObject;
            m_jinbi_fly_GameObject = _runComponent.CurrentObject() as GameObject;
            m_targetpoint1_RectTransform = _runComponent.CurrentObject() as RectTransform;
            m_diamond_fly_GameObject = _runComponent.CurrentObject() as GameObject;
            m_targetpoint2_RectTransform = _runComponent.CurrentObject() as RectTransform;
            m_getCoin_Text = _runComponent.CurrentObject() as Text;
            m_getDiamond_Text = _runComponent.CurrentObject() as Text;
            m_rewardPreView_UIRuntimeComponents = _runComponent.CurrentObject() as UIRuntimeComponents;
            m_levelTip_GameObject = _runComponent.CurrentObject() as GameObject;
            m_boxRoot_GameObject = _runComponent.CurrentObject() as GameObject;
            m_redPoint1_GameObject = _runComponent.CurrentObject() as GameObject;
            m_redPoint10_GameObject = _runComponent.CurrentObject() as GameObject;
            m_txtCoin_Text = _runComponent.CurrentObject() as Text;
            m_txtDiamond_Text = _runComponent.CurrentObject() as Text;
            m_coinImg_GameObject = _runComponent.CurrentObject() as GameObject;
            m_diamondImg_GameObject = _runComponent.CurrentObject() as GameObject;
        }
        #region 按钮注册相关
        /// <summary>
        ///   注册按钮相关
        /// </summary>
        private void RegisterButton()
        {
            // Wires every button registered on this object to OnButtonClick, which tells them
            // apart by eventID. The list is the component's own, and AddButtonListener's Contains
            // check keeps it from gaining duplicates.
            UIRuntimeComponents _runComponent = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _runComponent.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Walks from the end because RemoveButtonListener removes each button from this same
            // list. A forward loop would skip the entry after each removal.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            // TrimExcess releases the list's spare capacity once it is empty.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// 添加点击监听
        /// </summary>
        /// <param name="mButton"></param>
        public void AddButtonListener(MButton mButton)
        {
            // Null buttons are ignored. The Contains check means a button passed in twice is still
            // tracked only once.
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
        /// 移除点击监听
        /// </summary>
        /// <param name="mButton"></param>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears onClick on the button directly, then drops it from ButtonList.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #endregion
        protected override void Awake()
        {
            // InitView fills boxList and boxItemList and starts the idle tips before buttons and
            // events are wired, so no handler here can run against the empty lists.
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        /// <summary>
        /// 消息事件注册
        /// </summary>
        public void RegisterEventHandler()
        {
            // Each registration has a matching Unregister in UnRegisterEventHandler, and the two
            // lists must stay in step. Id 1100 drives the top-bar totals, and the pay-success
            // event passes a product id string to paySuccess.
            EventCenter.Instance.Register(1100, UpdateUserTopAssets);
            EventCenter.Instance.Register(UIEventType.UI_MonsterBaseInfo, RefreshBaseInfo);
            EventCenter.Instance.Register(UIEventType.UI_MonsterGetCurrTaskInfo, RefreshCurrTaskInfo);
            EventCenter.Instance.Register(UIEventType.UI_MonsterAttackResult, AttackBossResult);
            EventCenter.Instance.Register(UIEventType.UI_MonsterItemInfo, RefreshItemInfo);
            EventCenter.Instance.Register(UIEventType.UI_MonsterTaskInfo, RefreshTaskInfo);
            EventCenter.Instance.Register(UIEventType.UI_MonsterRankInfo, RefreshRankInfo);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, paySuccess);
        }
        /// <summary>
        /// 移除消息注册
        /// </summary>
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(1100, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(UIEventType.UI_MonsterBaseInfo, RefreshBaseInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_MonsterGetCurrTaskInfo, RefreshCurrTaskInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_MonsterAttackResult, AttackBossResult);
            EventCenter.Instance.Unregister(UIEventType.UI_MonsterItemInfo, RefreshItemInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_MonsterTaskInfo, RefreshTaskInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_MonsterRankInfo, RefreshRankInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, paySuccess);
        }
        protected override void OnDestroy()
        {
            // Buttons and events are unhooked before the base teardown so that no click or event
            // reaches this view while it is destroyed.
            UnRegisterButton();
            UnRegisterEventHandler();
            base.OnDestroy();
        }
        public void InitView()
        {
           // Announces the activity's scene name. CloseView and the jump button send hall when the
           // player leaves.
           EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_nianshou");

            // The order of these Adds defines the indices used by rewardsPool and by the b * 3 + r
            // slot formula, so they stay in numeric order.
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

            // Tries an idle tip after 5 s and every 5 s after that. CloseView and the jump branch
            // cancel it by the same method name string, so renaming showIdeTip means updating all
            // three places.
            InvokeRepeating("showIdeTip", 5, 5);

            UpdateUserTopAssets();
        }

        /// <summary>
        /// Shows the user's chip and diamond totals in the top bar in the shortened display format.
        /// It also runs on event 1100.
        /// </summary>
        private void UpdateUserTopAssets()
        {
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }

        private void showIdeTip()
        {
            // A visible bubble means another tip is on screen with its own hide timer, so this
            // tick is skipped rather than overwriting that text.
            if (m_tipNode_GameObject.activeSelf)
            {
                return;
            }
            // The integer Range excludes its upper bound, so any index from 0 to Length - 1 can be
            // picked.
            int ran = UnityEngine.Random.Range(0, tipIdleStrArr.Length);
            m_tipTxt_MText.text = tipIdleStrArr[ran];
            m_tipNode_GameObject.SetActiveEx(true);
            // Replaces tip_tween without killing it. Because of the early return above, the bubble
            // is hidden when this new timer is stored.
            tip_tween = GameCommon.DelayCallBack(2f, () =>
            {
                m_tipNode_GameObject.SetActiveEx(false);
            });
        }

        public void RefreshBaseInfo()
        {
            // Seconds in a day. leftTime is compared against this value, so it is handled as a
            // count of seconds.
            int dayTimestamp = 24 * 60 * 60;
            // With a day or more left, the label shows whole days plus one: 90000 s gives 90000 /
            // 86400 + 1 = 2 days, and exactly 86400 s also gives 2. With less than a day left, a
            // live countdown replaces the label, and any earlier countdown is stopped first so two
            // never write the same text.
            if (Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.leftTime >= dayTimestamp)
            {
                m_leftTimeTxt_Text.text = string.Format("剩余时间：{0}天", Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.leftTime / dayTimestamp + 1);
            }
            else
            {
                if (tCoroutine != null)
                {
                    StopCoroutine(tCoroutine);
                }
                tCoroutine = StartCoroutine(GameCommon.IELeftTimeCountdown(m_leftTimeTxt_Text, Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.leftTime, "剩余时间：", ""));

            }
            // AttackBossResult sets isReborn when the boss dies. This branch plays the revival
            // once and clears the flag so the next refresh does not repeat it.
            if (Singleton<UIMonsterMgr>.Instance.isReborn)
            {
                // The bar snaps to full and shows the new HP at once, because the fatal volley
                // left it drained at 0.
                m_hpSlider_Slider.value = 1;
                m_hpProgressTxt_Text.text = string.Format("{0}/{1}",
                        Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hp,
                        Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hpTotal);
                // Kills any pending hide timer so the revival text stays up for its full 2 s.
                tip_tween?.Kill();
                Singleton<UIMonsterMgr>.Instance.isReborn = false;
                m_tipTxt_MText.text = tipLiveStr;
                m_tipNode_GameObject.SetActiveEx(true);
                tip_tween = GameCommon.DelayCallBack(2f, () =>
                {
                    m_tipNode_GameObject.SetActiveEx(false);
                });
                // Smoke plays for 0.6 s, then the boss idles, both attack buttons shake and
                // RefreshBossInfo shows the new round's image and costs. The task and box
                // refreshes below run straight away and do not wait for this delay.
                m_boss_SkeletonGraphic.AnimationState.SetAnimation(0, "smoke", false);
                GameCommon.DelayCallBack(0.6f, () =>
                {
                    m_boss_SkeletonGraphic.AnimationState.SetAnimation(0, "idle", true);
                    m_hitNumTxt1_Text.transform.parent.DOShakeScale(0.5f, Vector3.one * 1.05f, 10, 90, true);
                    m_hitNumTxt10_Text.transform.parent.DOShakeScale(0.5f, Vector3.one * 1.05f, 10, 90, true);
                    RefreshBossInfo();
                });
            }
            else
            {
                RefreshBossInfo();
            }

            RefreshCurrTaskInfo();
            RefreshBoxInfo();
        }
        private void RefreshBossInfo()
        {
            // The round number goes into the title image path. The box row is shown only while the
            // round is 3 or lower.
            GameCommon.LoadImage(m_levelImg_Image, string.Format("Extend/Minigame/Monster/Atlas/lion_title_main_level{0}.png", Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.round), ImageSizeType.None);
            m_boxRoot_GameObject.SetActiveEx(Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.round <= 3);
            m_hitNumTxt1_Text.text = string.Format("攻击{0}次", Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.minAttack);
            m_costNumTxt1_Text.text = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.minAttack.ToString();
            m_hitNumTxt10_Text.text = string.Format("攻击{0}次", Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.maxAttack);
            m_costNumTxt10_Text.text = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.maxAttack.ToString();
            m_itemNumTxt_Text.text = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount.ToString();
            // A red dot appears on an attack button when the bomb count covers its cost. For
            // example, with minAttack 5 and maxAttack 50, 12 bombs light only the first dot.
            m_redPoint1_GameObject.SetActiveEx(Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount >= Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.minAttack);
            m_redPoint10_GameObject.SetActiveEx(Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount >= Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.maxAttack);
            // Multiplying by 1f forces float division: 3000 of 10000 HP gives 0.3 instead of
            // integer 0.
            float hpRatio = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hp * 1f / Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hpTotal;
            m_hpSlider_Slider.value = hpRatio;
            m_hpProgressTxt_Text.text = string.Format("{0}/{1}",
                Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hp,
                Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hpTotal);
        }

        /// <summary>
        /// Plays one attack result. It updates the counters, launches a volley of bombs, drains the
        /// HP bar, then shows a taunt, reward flights and box openings. Finally it either returns
        /// the boss to idle and unlocks input, or plays the death and asks for fresh base info.
        /// </summary>
        public void AttackBossResult()
        {
            // Shows the bombs actually spent as a tip, but only when that count differs from the
            // planned one.
            if (Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.attackCount != Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.planAttackCount)
            {
                GameCommon.ShowTips(string.Format("本次消耗{0}个炸弹", Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.attackCount));
            }
            // The red dots and counter use itemCount from MonsterBaseInfo as it stands when the
            // result arrives.
            m_redPoint1_GameObject.SetActiveEx(Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount >= Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.minAttack);
            m_redPoint10_GameObject.SetActiveEx(Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount >= Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.maxAttack);
            m_itemNumTxt_Text.text = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount.ToString();
            // Both are reset for each result so the previous volley's size and colour do not carry
            // over into a small volley.
            hitNumfontSize = 30;
            hitNumColor = Color.white;
            // The colour is picked from the real bomb count before attackCount is capped below. Under 10
            // is white, 10 to 99 yellow, 100 to 999 orange, and 1000 or more red.
            int attackCount = Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.attackCount;
            if (attackCount < 10)
            {
                hitNumColor = Color.white;
            }
            if (attackCount >= 10 && attackCount < 100)
            {
                hitNumColor = hitNumColor = Color.yellow;
            }
            if (attackCount >= 100 && attackCount < 1000)
            {
                hitNumColor = hitNumColor = new Color(1f, 0.5f, 0f, 1f);
            }
            if (attackCount >= 1000)
            {
                hitNumColor = hitNumColor = Color.red;
            }

            // From here attackCount becomes the number of bomb animations instead of the bomb count. Below
            // 15 it is one per bomb. From 15 to 99 it is capped at 15, from 100 to 500 at 20, and
            // above 500 at 30. The larger bands also get bigger damage numbers. For example, 250
            // bombs show 20 bombs in orange at size 35.
            if (attackCount >= 15 && attackCount < 100)
            {
                attackCount = 15;
                hitNumfontSize = 32;
            }
            else if (attackCount >= 100 && attackCount <= 500)
            {
                attackCount = 20;
                hitNumfontSize = 35;
            }
            else if (attackCount > 500)
            {
                attackCount = 30;
                hitNumfontSize = 40;
            }

            // The launch point is the clicked attack button. It and the end position are read now,
            // and each delayed launch adds its own random offset around the end position.
            Vector3 fromPos = clickAttackBtn.localPosition;

            // Bombs are launched 0.1 s apart. The capped attackCount also sets the HP bar tween (0.1 s per
            // bomb) and the follow-up callback (0.1 s per bomb + 0.4 s). For 20 bombs, the bar
            // drains over 2 s and the rewards are shown at 2.4 s.
            for (int i = 0; i < attackCount; i++)
            {
                // The lambda captures attackCount, which no longer changes after the capping
                // above, so every bomb in the volley divides the damage by the same capped count.
                // The loop index i is not captured.
                GameCommon.DelayCallBack(0.1f * i, () => {
                    ZhadanAnimation(attackCount,fromPos, m_zhadanEndPos_RectTransform.localPosition);
                });
            }
            // On a kill the bar drains to 0 instead of to the remaining HP, and isReborn makes the
            // next RefreshBaseInfo play the revival and refill the bar.
            float nn = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hp * 1f / Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hpTotal;
            if (Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.isDie)
            {
                Singleton<UIMonsterMgr>.Instance.isReborn = true;
                nn = 0;
            }
            // While the bar tweens, the label shows the HP that the bar position stands for,
            // floored. For example, hpTotal 10000 at value 0.4567 shows 4567/10000.
            m_hpSlider_Slider.DOValue(nn, 0.1f * attackCount).OnUpdate(() => {
                          int hp = Mathf.FloorToInt(Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hpTotal * m_hpSlider_Slider.value);
                m_hpProgressTxt_Text.text = string.Format("{0}/{1}", hp, Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.hpTotal);
                        });
            GameCommon.DelayCallBack(0.1f * attackCount + 0.4f, () =>
            {
                // Taunts only when the boss survives. After a kill, RefreshBaseInfo shows the
                // revival text later.
                if (!Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.isDie)
                {
                    tip_tween?.Kill();
                    int ran = UnityEngine.Random.Range(0, tipHitStrArr.Length);
                    m_tipTxt_MText.text = tipHitStrArr[ran];
                    m_tipNode_GameObject.SetActiveEx(true);
                    tip_tween = GameCommon.DelayCallBack(2f, () =>
                    {
                        m_tipNode_GameObject.SetActiveEx(false);
                    });
                }
                // Chip rewards and item:1311 rewards each fire their own particle flight from the
                // bomb target to the matching top-bar icon. The gain label appears after 0.5 s,
                // and both effect and label hide at 2 s. Other item ids in this list get no
                // animation here.
                if (Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.rewards.Count > 0)
                {
                    for (int i = 0; i < Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.rewards.Count; i++)
                    {
                        MonsterRewardInfo itemInfo = Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.rewards[i];
                        if (itemInfo.itemId == "user:chip")
                        {
                            // The attractor target is moved onto the coin icon's current world
                            // position before the effect turns on, so the particles fly to the
                            // icon wherever the layout placed it.
                            m_jinbi_fly_GameObject.transform.localPosition = m_zhadanEndPos_RectTransform.localPosition;
                            m_targetpoint1_RectTransform.position = m_coinImg_GameObject.transform.position;
                            m_jinbi_fly_GameObject.GetComponentInChildren<UIParticleAttractor_DDZ>().maxSpeed = 20;
                            m_jinbi_fly_GameObject.SetActiveEx(true);
                            // itemInfo is declared inside the loop body, so each delayed callback
                            // keeps its own reward's count.
                            GameCommon.DelayCallBack(0.5f, () =>
                            {
                                m_getCoin_Text.text = "+" + GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                                m_getCoin_Text.gameObject.SetActiveEx(true);
                            });
                            GameCommon.DelayCallBack(2f, () =>
                            {
                                m_jinbi_fly_GameObject.SetActiveEx(false);
                                m_getCoin_Text.gameObject.SetActiveEx(false);
                            });
                        }
                        if (itemInfo.itemId == "item:1311")
                        {
                            m_diamond_fly_GameObject.transform.localPosition = m_zhadanEndPos_RectTransform.localPosition;
                            m_targetpoint2_RectTransform.position = m_diamondImg_GameObject.transform.position;
                            m_diamond_fly_GameObject.GetComponentInChildren<UIParticleAttractor_DDZ>().maxSpeed = 20;
                            m_diamond_fly_GameObject.SetActiveEx(true);
                            GameCommon.DelayCallBack(0.5f, () =>
                            {
                                m_getDiamond_Text.text = "+" + GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                                m_getDiamond_Text.gameObject.SetActiveEx(true);
                            });
                            GameCommon.DelayCallBack(2f, () =>
                            {
                                m_diamond_fly_GameObject.SetActiveEx(false);
                                m_getDiamond_Text.gameObject.SetActiveEx(false);
                            });
                        }
                    }
                }
                // boxRewards identifies each opened reward by box and position. The icon,
                // description and count come from MonsterBaseInfo.rewardsPool, so the pool must
                // still describe these boxes when the result is handled.
                if (Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.boxRewards != null && Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.boxRewards.Count > 0)
                {
                    List<RewardItem> rewardList = new List<RewardItem>();
                    for (int i = 0; i < Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.boxRewards.Count; i++)
                    {
                        int boxIndex = Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.boxRewards[i].boxIndex;
                        int index = Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.boxRewards[i].index;
                        MonsterRewardInfo rewardInfo = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.rewardsPool[boxIndex].rewards[index];

                        string iconItemId = rewardInfo.itemId;
                        string pic = rewardInfo.pic;
                        string desc = rewardInfo.desc;
                        long count = rewardInfo.count;

                        rewardList.Add(new RewardItem(iconItemId, pic, desc, count, 0));

                        // The box switches from its first registered object to its second, the
                        // same pair RefreshBoxInfo toggles for box states 0 and 2.
                        GameObject box = boxList[boxIndex];
                        UIRuntimeComponents runc = box.GetComponent<UIRuntimeComponents>();
                        runc.Reset();
                        GameObject spinebox = runc.CurrentObject() as GameObject;
                        GameObject spine = runc.CurrentObject() as GameObject;
                        spinebox.SetActiveEx(false);
                        spine.SetActiveEx(true);

                        // Slot index: box 2, reward 1 gives 2 * 3 + 1 = 7, the eighth slot
                        // (m_boxItem8).
                        int itemIndex = boxIndex * 3 + index;
                        GameObject boxItem = boxItemList[itemIndex];

                        Vector3 sPos = box.transform.position;
                        Vector3 ePos = boxItem.transform.position;
                        // A new trail is made for each reward, parented to this view, and
                        // destroyed when it lands after 0.5 s. Trails are not pooled.
                        GameObject tuowei = Instantiate(m_tuoWei_GameObject, transform);
                        tuowei.transform.position = sPos;
                        tuowei.SetActiveEx(true);
                        tuowei.transform.DOMove(ePos, 0.5f).OnComplete(() => {
                            Destroy(tuowei);
                            m_jieshou_GameObject.SetActiveEx(true);
                            m_jieshou_GameObject.transform.position = ePos;
                            GameCommon.DelayCallBack(0.2f, () => {
                                m_jieshou_GameObject.SetActiveEx(false);
                            });
                            // The slot's first two objects are skipped to reach its third, the
                            // marker RefreshBoxInfo shows for rewards in state 2.
                            runc = boxItem.GetComponent<UIRuntimeComponents>();
                            runc.Reset();
                            runc.CurrentObject();
                            runc.CurrentObject();
                            GameObject digNode = runc.CurrentObject() as GameObject;
                            digNode.SetActiveEx(true);
                        });
                    }

                    // The popup waits 1 s so the 0.5 s trails have landed. On a kill, the die
                    // animation gets 1.5 s, and closing the popup requests base info, which leads
                    // to the revival. Otherwise the popup opens at once, the boss idles, the
                    // panels refresh and isAttacking is cleared.
                    GameCommon.DelayCallBack(1f, () =>
                    {
                        if (Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.isDie)
                        {
                            m_boss_SkeletonGraphic.AnimationState.SetAnimation(0, "die", false);
                            GameCommon.DelayCallBack(1.5f, () =>
                            {
                                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, () =>
                                {
                                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                    Singleton<UIMonsterMgr>.Instance.SendReqMonsterBaseInfo();
                                });
                            });

                        }
                        else
                        {
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList);
                            m_boss_SkeletonGraphic.AnimationState.SetAnimation(0, "idle", true);
                            RefreshBossInfo();
                            RefreshCurrTaskInfo();
                            Singleton<UIMonsterMgr>.Instance.isAttacking = false;
                        }
                    });
                }
                else
                {
                    // Same ending without a popup. A kill waits 1.5 s for the die animation before
                    // requesting base info, and only the survive branch clears isAttacking.
                    if (Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.isDie)
                    {
                        m_boss_SkeletonGraphic.AnimationState.SetAnimation(0, "die", false);
                        GameCommon.DelayCallBack(1.5f, () =>
                        {
                            Singleton<UIMonsterMgr>.Instance.SendReqMonsterBaseInfo();
                        });
                    }
                    else
                    {
                        m_boss_SkeletonGraphic.AnimationState.SetAnimation(0, "idle", true);
                        RefreshBossInfo();
                        RefreshCurrTaskInfo();
                        Singleton<UIMonsterMgr>.Instance.isAttacking = false;
                    }
                }
            });
        }
        /// <summary>
        /// Animates one bomb: a flight to a point near toPos, an explosion with a hit animation on
        /// the boss, then a rising, fading damage number. attackNum is used only as the divisor for
        /// the damage shown.
        /// </summary>
        public void ZhadanAnimation(int attackNum, Vector3 fromPos, Vector3 toPos)
        {
            GameObject zhadan_fei;
            // The integer Range gives offsets from -100 to 99 on each axis, so the landings
            // scatter in a 200-unit square.
            float tX = toPos.x + Random.Range(-100, 100);
            float tY = toPos.y + Random.Range(-100, 100);
            toPos = new Vector3(tX, tY, toPos.z);
            if (zhadan_fei_pool.Count > 0)
            {
                zhadan_fei = zhadan_fei_pool.Dequeue();
            }
            else
            {
                zhadan_fei = Instantiate(m_zhadan_fei_GameObject, m_ContentRoot_RectTransform);
            }
            SoundMgr.Instance.PlayVoice("bomb");
            zhadan_fei.transform.localPosition = fromPos;
            zhadan_fei.SetActiveEx(true);
            // Timeline for one bomb: 0.3 s flight, 0.2 s explosion, number held 0.3 s, then a 0.5
            // s rise and fade. A bomb launched at time t has all its objects back in the pools by
            // t + 1.3 s.
            zhadan_fei.transform.DOLocalMove(toPos, 0.3f).OnComplete(() =>
            {
                GameObject zhadan_baozha;
                zhadan_fei.SetActiveEx(false);
                zhadan_fei_pool.Enqueue(zhadan_fei);
                if (zhadan_baozha_pool.Count > 0)
                {
                    zhadan_baozha = zhadan_baozha_pool.Dequeue();
                }
                else
                {
                    zhadan_baozha = Instantiate(m_zhadan_baozha_GameObject, m_ContentRoot_RectTransform);
                }
                zhadan_baozha.transform.localPosition = toPos;
                zhadan_baozha.SetActiveEx(true);

                // Each landing restarts the non-looping hit animation, so a volley keeps the boss
                // in hit until its last bomb. AttackBossResult sets idle or die afterwards.
                m_boss_SkeletonGraphic.AnimationState.SetAnimation(0, "hit", false);
                GameCommon.DelayCallBack(0.2f, () =>
                {
                    GameObject piaozi;
                    zhadan_baozha.SetActiveEx(false);
                    zhadan_baozha_pool.Enqueue(zhadan_baozha);
                    if (piaozi_pool.Count > 0)
                    {
                        piaozi = piaozi_pool.Dequeue();
                    }
                    else
                    {
                        piaozi = Instantiate(m_hitNumTxt_GameObject, m_ContentRoot_RectTransform);
                    }
                    piaozi.transform.localPosition = toPos;
                    // Shows an even share of the total damage plus integer jitter of -500 to 499.
                    // For example, 20000 damage over 20 bombs shows about 1000 per bomb. attackNum
                    // is at least 1 here, because a volley with attackCount 0 never calls this method.
                    long oneNum = Singleton<UIMonsterMgr>.Instance.MonsterAttackResult.attackInfo.damage / attackNum;
                    oneNum += Random.Range(-500, 500);
                    MText num = piaozi.transform.GetComponent<MText>();
                    num.text = string.Format("-{0}", oneNum);
                    // Setting the colour also restores full alpha on a pooled label, whose
                    // previous DOFade left it at 0. All four colours used have alpha 1.
                    num.color = hitNumColor;
                    num.fontSize = hitNumfontSize;
                    piaozi.SetActiveEx(true);
                    GameCommon.DelayCallBack(0.3f, () =>
                    {
                        // Moves to local y 300 inside m_ContentRoot, which is a fixed height, not
                        // 300 above the landing point, while the text fades over the same 0.5 s.
                        piaozi.transform.DOLocalMoveY(300f, 0.5f);
                        piaozi.transform.GetComponent<MText>().DOFade(0, 0.5f).OnComplete(() =>
                        {
                            piaozi.SetActiveEx(false);
                            piaozi_pool.Enqueue(piaozi);
                        });
                    });
                });
            });
        }
        /// <summary>
        /// Redraws the boxes and their reward slots from MonsterBaseInfo.rewardsPool. Pool entry i
        /// drives boxList[i] and slots i * 3 to i * 3 + 2, so with the lists built in InitView the
        /// pool can hold at most four entries of at most three rewards each.
        /// </summary>
        public void RefreshBoxInfo()
        {
            // The preview panel's icon, count and name are read once here and captured by the
            // press handlers below.
            m_rewardPreView_UIRuntimeComponents.Reset();
            MImage rewardPreView_icon = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
            Text rewardPreView_count = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            Text rewardPreView_name = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            for (int i = 0; i < Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.rewardsPool.Count; i++)
            {
                MonsterRewardsPoolInfo boxInfo = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.rewardsPool[i];
                UIRuntimeComponents run = boxList[i].GetComponent<UIRuntimeComponents>();
                run.Reset();
                GameObject spinebox = run.CurrentObject() as GameObject;
                GameObject spine = run.CurrentObject() as GameObject;
                // State 0 shows the closed box and state 2 the opened one. Any other state shows
                // neither.
                spinebox.SetActiveEx(boxInfo.state == 0);
                spine.SetActiveEx(boxInfo.state == 2);
                for (int j = 0; j < boxInfo.rewards.Count; j++)
                {
                    int index = i * 3 + j;
                    GameObject boxItem = boxItemList[index];
                    UIRuntimeComponents runc = boxItem.GetComponent<UIRuntimeComponents>();
                    runc.Reset();
                    Image icon = runc.CurrentObject() as Image;
                    Text num = runc.CurrentObject() as Text;
                    GameObject digNode = runc.CurrentObject() as GameObject;
                    MonsterRewardInfo itemInfo = boxInfo.rewards[j];
                    GameCommon.LoadImageByItemId(icon, "item", itemInfo.itemId, "imagePath");
                    num.text = GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                    MButton m = boxItem.GetComponent<MButton>();
                    if (m != null)
                    {
                        // Holding a slot for 0.1 s moves the preview onto the slot and fills it
                        // with that reward's icon, count and name, or hides it when the itemId is
                        // empty. Releasing the slot hides the preview and clears its icon.
                        m.AddLongPressListener((MButton btn) =>
                        {
                            if (string.IsNullOrEmpty(itemInfo.itemId))
                            {
                                rewardPreView_icon.Clear();
                                m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(false);
                                return;
                            }
                            GameCommon.LoadImageByItemId(rewardPreView_icon, "item", itemInfo.itemId, "imagePath");
                            rewardPreView_count.text = "x" + GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                            GameCommon.SetTextByItemId(rewardPreView_name, "item", itemInfo.itemId, "name");
                            m_rewardPreView_UIRuntimeComponents.transform.position = btn.transform.position;
                            m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(true);
                        }, 0.1f);
                        m.AddPointerUpListener((MButton btn) =>
                        {
                            m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(false);
                            rewardPreView_icon.Clear();
                        });
                    }
                    // Marks rewards in state 2 with the same node that box-opening trails reveal.
                    digNode.SetActiveEx(itemInfo.state == 2);
                }
            }
        }

        /// <summary>
        /// Shows the current task: the remaining count while needCount is above 0, otherwise the
        /// claim button, along with its reward icons. All three task widgets are hidden when there
        /// is no task or no reward list.
        /// </summary>
        public void RefreshCurrTaskInfo()
        {
            m_itemNumTxt_Text.text = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount.ToString();
            if (Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.task == null || Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.task.rewards == null)
            {
                m_currTaskBtn_GameObject.SetActiveEx(false);
                m_attackNumTxt_Text.gameObject.SetActiveEx(false);
                m_getTaskReward_GameObject.SetActiveEx(false);
                return;
            }
            m_currTaskBtn_GameObject.SetActiveEx(true);
            if (Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.task.needCount > 0)
            {
                m_attackNumTxt_Text.text = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.task.needCount.ToString();
                m_attackNumTxt_Text.gameObject.SetActiveEx(true);
                m_getTaskReward_GameObject.SetActiveEx(false);
            }
            else
            {
                m_attackNumTxt_Text.gameObject.SetActiveEx(false);
                m_getTaskReward_GameObject.SetActiveEx(true);
            }

            int rewardsCount = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.task.rewards.Count;
            for (int i = 0; i < rewardsCount; i++)
            {
                GameObject rewardInfoPanel = null;
                // Reward cells reuse existing children in order, and a cell is created from m_item
                // only when there are more rewards than children.
                if (i < m_currTaskRewardContent_RectTransform.childCount)
                {
                    rewardInfoPanel = m_currTaskRewardContent_RectTransform.GetChild(i).gameObject;
                }
                else
                {
                    rewardInfoPanel = Instantiate(m_item_GameObject, m_currTaskRewardContent_RectTransform);
                }
                UIRuntimeComponents runc = rewardInfoPanel.GetComponent<UIRuntimeComponents>();
                runc.Reset();
                Image icon = runc.CurrentObject() as Image;
                Text num = runc.CurrentObject() as Text;
                GameObject shadeNode = runc.CurrentObject() as GameObject;
                MonsterRewardInfo itemInfo = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.task.rewards[i];
                GameCommon.LoadImageByItemId(icon, "item", itemInfo.itemId, "imagePath");
                num.text = GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                // Rewards are shaded once needCount reaches 0, the same point at which the claim
                // button replaces the count.
                shadeNode.SetActiveEx(Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.task.needCount <= 0);
                rewardInfoPanel.SetActiveEx(true);
            }
            // Destroy takes effect at the end of the frame, so childCount stays fixed during this
            // loop and every surplus child is reached.
            for (int i = rewardsCount; i < m_currTaskRewardContent_RectTransform.childCount; i++)
            {
                GameObject rewardInfoPanel = m_currTaskRewardContent_RectTransform.GetChild(i).gameObject;
                Destroy(rewardInfoPanel);
            }
        }
        /// <summary>
        /// Opens the bomb shop from MonsterItemInfo. Two of the objects skipped by the bare
        /// CurrentObject calls are the price labels that refreshBuyInfo reads from the same
        /// sequence.
        /// </summary>
        public void RefreshItemInfo()
        {
            m_shop_GameObject.SetActiveEx(true);
            UIRuntimeComponents run = m_shop_GameObject.GetComponent<UIRuntimeComponents>();
            run.Reset();
            GameObject item = run.CurrentObject() as GameObject;
            RectTransform itemRoot = run.CurrentObject() as RectTransform;
            Text boughtNumTxt = run.CurrentObject() as Text;
            Slider boughtNumSlider = run.CurrentObject() as Slider;
            MButton subBtn = run.CurrentObject() as MButton;
            MButton addBtn = run.CurrentObject() as MButton;
            run.CurrentObject();
            run.CurrentObject();
            MButton buyBtn = run.CurrentObject() as MButton;
            run.CurrentObject();
            Text limitNumTxt = run.CurrentObject() as Text;
            Image tigerMask = run.CurrentObject() as Image;
            Text tigerNumTxt = run.CurrentObject() as Text;
            RectTransform tigerContent = run.CurrentObject() as RectTransform;
            GameObject tigerItem = run.CurrentObject() as GameObject;
            MButton jumpBtn = run.CurrentObject() as MButton;
            MButton closeShopBtn = run.CurrentObject() as MButton;
            buySlider_Slider = boughtNumSlider;
            MonsterProductInfo product = Singleton<UIMonsterMgr>.Instance.MonsterItemInfo.product;
            MonsterTargetInfo target = Singleton<UIMonsterMgr>.Instance.MonsterItemInfo.target;
            // With nothing left to buy, the quantity controls and the buy button are hidden and
            // only the limit message shows.
            if (product.remain <= 0)
            {
                subBtn.gameObject.SetActiveEx(false);
                addBtn.gameObject.SetActiveEx(false);
                boughtNumSlider.gameObject.SetActiveEx(false);
                buyBtn.gameObject.SetActiveEx(false);
                boughtNumTxt.gameObject.SetActiveEx(false);
                limitNumTxt.text = "今日已达购买上限";
            }
            else
            {
                // The starting quantity is the stored shortfall clamped to the range 1 to remain.
                // A shortfall of 7 with 5 left starts at 5, and no shortfall (0) starts at 1.
                if (zhandanNotEnough > product.remain)
                {
                    zhandanNotEnough = product.remain;
                }
                if (zhandanNotEnough <= 0)
                {
                    zhandanNotEnough = 1;
                }
                boughtNumSlider.minValue = 1;
                boughtNumSlider.maxValue = product.remain;
                boughtNumSlider.gameObject.SetActiveEx(true);
                // Dragging truncates the slider value to a whole count and refreshes the price and
                // buttons for it.
                boughtNumSlider.onValueChanged.AddListener((v) => {
                    int count = (int)v;
                    refreshBuyInfo(count);
                });
                refreshBuyInfo(zhandanNotEnough);
                // Reset so that a later open without a shortfall starts at 1.
                zhandanNotEnough = 1;
                subBtn.gameObject.SetActiveEx(true);
                addBtn.gameObject.SetActiveEx(true);
                buyBtn.gameObject.SetActiveEx(true);
                boughtNumTxt.gameObject.SetActiveEx(true);
                // Shows bought/limit: buyLimit 50 with 20 remaining reads 30/50.
                limitNumTxt.text = string.Format("每日限购{0}/{1}个", product.buyLimit - product.remain, product.buyLimit);
                subBtn.AddListener(onClickShopBtn);
                addBtn.AddListener(onClickShopBtn);
                buyBtn.AddListener(onClickShopBtn);
            }
            // The item list, the target list and the jump and close buttons are built only while
            // itemRoot has no children, which is the first open. Later opens keep that first
            // build.
            if (itemRoot.childCount <= 0)
            {
                jumpBtn.AddListener(onClickShopBtn);
                closeShopBtn.AddListener(onClickShopBtn);
                for (int i = 0; i < product.items.Count; i++)
                {
                    GameObject itemGo = Instantiate(item, itemRoot);
                    UIRuntimeComponents runc = itemGo.GetComponent<UIRuntimeComponents>();
                    runc.Reset();
                    Image itemIcon1 = runc.CurrentObject() as Image;
                    Text itemNum = runc.CurrentObject() as Text;
                    Text itemName = runc.CurrentObject() as Text;
                    GameObject jumpNode = runc.CurrentObject() as GameObject;
                    RewardItem itemInfo = product.items[i];
                    GameCommon.LoadImageByItemId(itemIcon1, "item", itemInfo.itemId, "imagePath");
                    itemNum.text = GameCommon.ConvertLongNum2DisplayStr(itemInfo.count);
                    GameCommon.SetTextByItemId(itemName, "item", itemInfo.itemId, "name");
                    // Every item except the first shows its jump marker.
                    jumpNode.SetActiveEx(i > 0);
                    itemGo.SetActiveEx(true);
                }

                // target.now is a percentage, so 45 fills the mask to 0.45 and shows 45%.
                tigerMask.fillAmount = target.now * 1f / 100;
                tigerNumTxt.text = string.Format("{0}%", target.now);
                for (int i = 0; i < target.info.Count; i++)
                {
                    GameObject itemGo = Instantiate(tigerItem, tigerContent);
                    UIRuntimeComponents runc = itemGo.GetComponent<UIRuntimeComponents>();
                    runc.Reset();
                    DDZMirrorImage bg = runc.CurrentObject() as DDZMirrorImage;
                    Text shopBg1 = runc.CurrentObject() as Text;
                    Text name = runc.CurrentObject() as Text;
                    MonsterTargetGetDesc info = target.info[i];
                    string path = "";
                    // Rows 0 to 2 use backgrounds 1 to 3, and later rows repeat background 3.
                    if (i <= 2)
                    {
                        path = string.Format("Extend/Minigame/Monster/Atlas/lion_img_buy_percentage{0}.png", i + 1);
                    }
                    else
                    {
                        path = "Extend/Minigame/Monster/Atlas/lion_img_buy_percentage3.png";
                    }
                    GameCommon.LoadImage(bg, path);
                    shopBg1.text = string.Format("+{0}%", info.percent);
                    name.text = info.name;
                    itemGo.SetActiveEx(true);
                }
            }
        }
        /// <summary>
        /// Sets the shop to a quantity. Both price labels show cost.count * count (20 per bomb
        /// times 5 bombs is 100), the slider moves to count, and the minus and plus buttons turn
        /// grey at 1 and at remain.
        /// </summary>
        private void refreshBuyInfo(int count)
        {
            UIRuntimeComponents run = m_shop_GameObject.GetComponent<UIRuntimeComponents>();
            run.Reset();
            run.CurrentObject();
            run.CurrentObject();
            Text boughtNumTxt = run.CurrentObject() as Text;
            Slider boughtNumSlider = run.CurrentObject() as Slider;
            MButton subBtn = run.CurrentObject() as MButton;
            MButton addBtn = run.CurrentObject() as MButton;
            run.CurrentObject();
            Text priceNumTxt = run.CurrentObject() as Text;
            run.CurrentObject();
            Text priceNumTxt1 = run.CurrentObject() as Text;
            MonsterProductInfo product = Singleton<UIMonsterMgr>.Instance.MonsterItemInfo.product;
            priceNumTxt1.text = GameCommon.ConvertLongNum2DisplayStr(product.cost.count * count);
            priceNumTxt.text = priceNumTxt1.text;
            // The slider raises onValueChanged only when its value changes, so the listener from
            // RefreshItemInfo calls back here at most once, with this same count.
            boughtNumSlider.value = count;
            Image s = subBtn.gameObject.GetComponent<Image>();
            if (count <= 1)
            {
                ImageEx.SetGray(s, true);
            }
            else
            {
                ImageEx.SetGray(s, false);
            }
            Image a = addBtn.gameObject.GetComponent<Image>();
            if (count >= product.remain)
            {
                ImageEx.SetGray(a, true);
            }
            else
            {
                ImageEx.SetGray(a, false);
            }

            boughtNumTxt.text = count.ToString();
        }

        /// <summary>
        /// After a gift payment succeeds, the shop closes and base info is requested again so that
        /// the bomb count and boss panel redraw.
        /// </summary>
        private void paySuccess(string prodId)
        {
            m_shop_GameObject.SetActiveEx(false);
            Singleton<UIMonsterMgr>.Instance.SendReqMonsterBaseInfo();
        }

        /// <summary>
        /// Shop buttons are told apart by GameObject name, so renaming one in the scene disconnects
        /// it from its branch.
        /// </summary>
        private void onClickShopBtn(MButton mButton)
        {
            string name = mButton.gameObject.name;
            if (name == "subBtn")
            {
                // The quantity steps by one within 1 to remain and is read from the slider stored
                // in buySlider_Slider.
                int count = (int)buySlider_Slider.value;
                if (count <= 1)
                {
                    return;
                }
                count--;
                refreshBuyInfo(count);
                return;
            }
            if (name == "addBtn")
            {
                int count = (int)buySlider_Slider.value;
                MonsterProductInfo product = Singleton<UIMonsterMgr>.Instance.MonsterItemInfo.product;
                if (count >= product.remain)
                {
                    return;
                }
                count++;
                refreshBuyInfo(count);
                return;
            }
            if (name == "buyBtn")
            {
                MonsterProductInfo product = Singleton<UIMonsterMgr>.Instance.MonsterItemInfo.product;
                int count = (int)buySlider_Slider.value;
                // The total price is compared with the user's diamonds. If it is covered, the
                // purchase goes straight to StoreMgr.BuyProduct. Otherwise the count is stored on
                // CountBuyProductsMgr and a pay-method query is sent with the full price and the
                // current diamonds.
                int allPrice = product.cost.count * count;
                if (UserData.Instance.diamond >= allPrice)
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buyType, product.productId, product.cost.count.ToString(), product.name, count.ToString(), "", SKProductType.XYNormal);
                }
                else
                {
                    string storeProductInfo = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(product.buyType, product.productId, product.name, product.cost.count.ToString(), null, null, count.ToString(), "");
                    MonoSingleton<CountBuyProductsMgr>.Instance.CountNumber = count;
                    MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(product.cost.count * count, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", storeProductInfo);
                }
            }
            // Leaves for a quick-start game. It closes the bag window if it is open, otherwise
            // this view and the activity collection, then stops the countdown and idle tips as
            // CloseView does and switches the scene name to hall.
            if (name == "jumpBtn")
            {
                QuickStartLogicCtrl.Instance.CalculateQuickStartRoom();
                QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();

                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBagMain>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagMain>(true);
                }
                else
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMonsterView_stl>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIActivityCollectionView>();
                }
                if (tCoroutine != null)
                {
                    StopCoroutine(tCoroutine);
                }
                CancelInvoke("showIdeTip");
                EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
                return;
            }
            if (name == "closeShopBtn")
            {
                m_shop_GameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Shows the task panel as a looping list with one cell per task, filled through
        /// refreshTaskItem, and scrolls it to the first item.
        /// </summary>
        public void RefreshTaskInfo()
        {
            m_task_GameObject.SetActiveEx(true);
            UIRuntimeComponents run = m_task_GameObject.GetComponent<UIRuntimeComponents>();
            run.Reset();
            MScrollView taskItemContent = run.CurrentObject() as MScrollView;
            GameObject taskItem = run.CurrentObject() as GameObject;
            MButton closeBtn = run.CurrentObject() as MButton;
            closeBtn.AddListener((mButton) =>
            {
                m_task_GameObject.SetActiveEx(false);
            });
            taskItemContent.InitForLoop(taskItem, 1, Singleton<UIMonsterMgr>.Instance.MonsterTaskInfo.task.Count, refreshTaskItem);
            taskItemContent.ScrollToForLoop(0, 0.5f);
        }
        private void refreshTaskItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject item = itemInfo.itemGO;
            int index = itemInfo.itemIndex;
            // The list's item index maps directly onto the manager's task list.
            MonsterTaskItemInfo data = Singleton<UIMonsterMgr>.Instance.MonsterTaskInfo.task[index];
            refreshTaskItemInfo(item, data);
        }
        /// <summary>
        /// Progress is the float ratio progress / totalProgress, so 3 of 10 gives 0.3. State 2
        /// shows the prefab object and hides gotBtnBg, and any other state does the reverse.
        /// </summary>
        private void refreshTaskItemInfo(GameObject go, MonsterTaskItemInfo data)
        {
            UIRuntimeComponents run = go.GetComponent<UIRuntimeComponents>();
            run.Reset();
            Text taskName = run.CurrentObject() as Text;
            Text taskNum = run.CurrentObject() as Text;
            Slider taskSlider = run.CurrentObject() as Slider;
            MScrollView awardsContent = run.CurrentObject() as MScrollView;
            GameObject prefab = run.CurrentObject() as GameObject;
            GameObject gotBtnBg = run.CurrentObject() as GameObject;

            taskName.text = data.desc;
            taskNum.text = string.Format("{0}/{1}", data.progress, data.totalProgress);
            taskSlider.value = data.progress * 1f / data.totalProgress;
            prefab.SetActiveEx(data.state == 2);
            gotBtnBg.SetActiveEx(data.state != 2);
            // Reward cells reuse m_item, and the callback captures data, so each cell reads this
            // task's own rewards when the list fills or scrolls.
            awardsContent.InitForLoop(m_item_GameObject, 1, data.rewards.Count, (MScrollView.ItemInfo itemInfo) =>
            {
                GameObject item = itemInfo.itemGO;
                int index = itemInfo.itemIndex;
                UIRuntimeComponents runc = item.GetComponent<UIRuntimeComponents>();
                runc.Reset();
                Image awardIcon = runc.CurrentObject() as Image;
                Text awardNum = runc.CurrentObject() as Text;
                GameCommon.LoadImageByItemId(awardIcon, "item", data.rewards[index].itemId, "imagePath");
                awardNum.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[index].count);
            });
            awardsContent.ScrollToForLoop(0, 0.5f);
        }

        /// <summary>
        /// Shows the rank panel. A missing rank info or board clears the list, and the player's own
        /// row is filled only when mine is present.
        /// </summary>
        public void RefreshRankInfo()
        {
            m_rank_GameObject.SetActiveEx(true);
            UIRuntimeComponents run = m_rank_GameObject.GetComponent<UIRuntimeComponents>();
            run.Reset();
            MScrollView rankItemContent = run.CurrentObject() as MScrollView;
            GameObject rankItem = run.CurrentObject() as GameObject;
            GameObject myRankInfo = run.CurrentObject() as GameObject;
            MButton closeBtn = run.CurrentObject() as MButton;
            closeBtn.AddListener((mButton) =>
            {
                m_rank_GameObject.SetActiveEx(false);
            });
            if (Singleton<UIMonsterMgr>.Instance.MonsterRankInfo != null)
            {
                if (Singleton<UIMonsterMgr>.Instance.MonsterRankInfo.board != null)
                {
                    rankItemContent.InitForLoop(rankItem, 1, Singleton<UIMonsterMgr>.Instance.MonsterRankInfo.board.Count, refreshRankItem);
                    rankItemContent.ScrollToForLoop(0, 0.5f);
                }
                else
                {
                    rankItemContent.Clear();
                }
                if (Singleton<UIMonsterMgr>.Instance.MonsterRankInfo.mine != null)
                {
                    refreshRankItemInfo(myRankInfo, Singleton<UIMonsterMgr>.Instance.MonsterRankInfo.mine);
                }
            }
            else
            {
                rankItemContent.Clear();
            }

        }
        private void refreshRankItem(MScrollView.ItemInfo itemInfo)
        {
            GameObject item = itemInfo.itemGO;
            int index = itemInfo.itemIndex;
            // The list's item index maps directly onto the board entries.
            MonsterRankItemInfo data = Singleton<UIMonsterMgr>.Instance.MonsterRankInfo.board[index];
            refreshRankItemInfo(item, data);

        }
        private void refreshRankItemInfo(GameObject go, MonsterRankItemInfo data)
        {
            // A null entry leaves the row as it was.
            if (data == null)
            {
                return;
            }
            UIRuntimeComponents run = go.GetComponent<UIRuntimeComponents>();
            run.Reset();
            MImage head = run.CurrentObject() as MImage;
            Text name = run.CurrentObject() as Text;
            Text integral = run.CurrentObject() as Text;
            Text rankText = run.CurrentObject() as Text;
            GameObject firstRankBgImg = run.CurrentObject() as GameObject;
            GameObject secondRankBgImg = run.CurrentObject() as GameObject;
            GameObject thirdRankBgImg = run.CurrentObject() as GameObject;
            MScrollView awardsContent = run.CurrentObject() as MScrollView;
            // The head frame key is item: followed by headKindId, passed with the avatar to
            // SetHeadAvatar.
            string itemkey = string.Format("item:{0}", data.headKindId);
            GameCommon.SetHeadAvatar(head, data.avatar, itemkey, 0.7f, true, null, false);
            name.text = data.name;
            integral.text = GameCommon.ConvertLongNum2DisplayStrNew(data.score);
            // A rank of 0 or below shows the unranked label. Ranks 1 to 3 each turn on their own
            // background, so at most one of the three is visible.
            if (data.rank <= 0)
            {
                rankText.text = "未上榜";
            }
            else
            {
                rankText.text = data.rank.ToString();
            }
            firstRankBgImg.SetActiveEx(data.rank == 1);
            secondRankBgImg.SetActiveEx(data.rank == 2);
            thirdRankBgImg.SetActiveEx(data.rank == 3);
            awardsContent.InitForLoop(m_item_GameObject, 1, data.rewards.Count, (MScrollView.ItemInfo itemInfo) =>
            {
                GameObject item = itemInfo.itemGO;
                int index = itemInfo.itemIndex;
                UIRuntimeComponents runc = item.GetComponent<UIRuntimeComponents>();
                runc.Reset();
                Image awardIcon = runc.CurrentObject() as Image;
                Text awardNum = runc.CurrentObject() as Text;
                GameCommon.LoadImageByItemId(awardIcon, "item", data.rewards[index].itemId, "imagePath");
                awardNum.text = GameCommon.ConvertLongNum2DisplayStrNew(data.rewards[index].count);
            });
            awardsContent.ScrollToForLoop(0, 0.5f);
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="mButton"></param>
        public void OnButtonClick(MButton mButton)
        {
            // Every button is ignored while an attack is playing, so no second volley, window or
            // request starts before the current result finishes.
            if (Singleton<UIMonsterMgr>.Instance.isAttacking)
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
                    CloseView();
                    break;
                case MButtonEventID.ruleBtn:
                    Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("shituoling");
                    break;
                // Both attack buttons record themselves as the bomb launch point. They then either
                // attack for the button's cost or, when bombs are short, store the shortfall and
                // request item info, which RefreshItemInfo shows as the shop. For example, a cost
                // of 10 with 4 bombs stores 6.
                case MButtonEventID.hitBtn1:
                    clickAttackBtn = mButton.transform;
                    int needCostNum = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.minAttack;
                    if (Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount < needCostNum)
                    {
                        zhandanNotEnough = needCostNum - Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount;
                        Singleton<UIMonsterMgr>.Instance.SendReqMonsterItemInfo();
                    }
                    else
                    {
                        Singleton<UIMonsterMgr>.Instance.SendReqMonsterAttack(needCostNum);
                    }
                    break;
                case MButtonEventID.hitBtn10:
                    clickAttackBtn = mButton.transform;
                    int needCostNum1 = Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.boss.maxAttack;
                    if (Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount < needCostNum1)
                    {
                        zhandanNotEnough = needCostNum1 - Singleton<UIMonsterMgr>.Instance.MonsterBaseInfo.itemCount;
                        Singleton<UIMonsterMgr>.Instance.SendReqMonsterItemInfo();
                    }
                    else
                    {
                        Singleton<UIMonsterMgr>.Instance.SendReqMonsterAttack(needCostNum1);
                    }
                    break;
                case MButtonEventID.getItemBtn:
                    Singleton<UIMonsterMgr>.Instance.SendReqMonsterItemInfo();
                    break;
                // The level tip shows for 2 s.
                case MButtonEventID.levelImg:
                    m_levelTip_GameObject.SetActiveEx(true);
                    GameCommon.DelayCallBack(2f, () =>
                    {
                        m_levelTip_GameObject.SetActiveEx(false);
                    });
                    break;
                case MButtonEventID.rankBtn:
                    Singleton<UIMonsterMgr>.Instance.SendReqMonsterRankInfo();
                    break;
                case MButtonEventID.currTaskBtn:
                    Singleton<UIMonsterMgr>.Instance.SendReqMonsterTaskInfo();
                    break;
                case MButtonEventID.getTaskRewardBtn:
                    Singleton<UIMonsterMgr>.Instance.SendReqMonsterGetTaskReward();
                    break;
                case MButtonEventID.coinBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                case MButtonEventID.diamondBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
            }
        }
        /// <summary>
        /// Values run from 1 to 11 in this order and are matched against mButton.eventID, so
        /// inserting or reordering members changes which button triggers which case.
        /// </summary>
        private enum MButtonEventID
        {
            closeBtn = 1,
            ruleBtn,
            getItemBtn,
            levelImg,
            rankBtn,
            currTaskBtn,
            getTaskRewardBtn,
            hitBtn1,
            hitBtn10,
            coinBtn,
            diamondBtn
        }

        /// <summary>
        /// Stops the countdown and the repeating idle tip, which belong to this view, switches the
        /// scene name back to hall, closes the window and asks for the activity collection info.
        /// </summary>
        public void CloseView()
        {
            if (tCoroutine != null)
            {
                StopCoroutine(tCoroutine);
            }
            CancelInvoke("showIdeTip");
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIMonsterView_stl>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }
    }
}
