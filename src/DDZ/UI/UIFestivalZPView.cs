/*
 * Runs an event screen with a spinning turntable and a row of couplet slots, where the last slot
 * holds the top prize. On open it binds its serialized parts, wraps the slot and wheel children in
 * helper objects and redraws everything from the turntable manager's info. Button clicks send spin
 * or shop requests to that manager, and the manager's events come back into OnReceiveReward,
 * OnRewardViewBack, UpdateView and OnBuySuccess. The IEPlay coroutine plays a spin result: it
 * rotates the wheel contents so the landed slot comes first, animates, then either lights the next
 * couplet or flies coins to the total. The shared isPlaying flag makes most buttons refuse input
 * until a result finishes, and needStop carries a pending stop into the next continuous-mode
 * request.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 扶兴界面
    /// </summary>
    public class UIFestivalZPView : UIBaseView
    {
        /// <summary>
        /// 对联列表
        /// </summary>
        private List<CoupletItem> couplets = new List<CoupletItem>();
        /// <summary>
        /// 转盘列表
        /// </summary>
        private List<TurntableItem> turntables = new List<TurntableItem>();

        /// <summary>
        /// 当前对联格子
        /// </summary>
        private int curIcon = -1;
        /// <summary>
        /// 胜利特效列表
        /// </summary>
        private List<GameObject> lisWinEff = new List<GameObject>();

        public UISoundButton m_ui_back_UISoundButton;
        public UISoundButton m_ui_help_UISoundButton;
        public Text m_ui_leftTime_Text;
        public GameObject m_left_GameObject;
        public GameObject m_ui_Turntable_GameObject;
        public GameObject m_tips_GameObject;
        public Animator m_turntable_Animator;
        public GameObject m_gift_GameObject;
        public UISoundButton m_ui_btn_once_UISoundButton;
        public UISoundButton m_ui_btn_continue_UISoundButton;
        public GameObject m_right_GameObject;
        public Animator m_right_bg_Animator;
        public GameObject m_wenzi_biyuexiuhua_GameObject;
        public GameObject m_ui_RItemList_GameObject;
        public GameObject m_ui_role_pos_GameObject;
        public UISoundButton m_ui_btn_stop_UISoundButton;
        public GameObject m_ui_eff_dajiang_GameObject;
        public GameObject m_ui_jinbi_fly_GameObject;
        public GameObject m_ui_jinbifeixing_zhongdian_GameObject;
        public GameObject m_ui_TuoWei_GameObject;
        public GameObject m_ui_TuoWei_zi_GameObject;
        public Text m_ui_reward_coin_count_Text;
        public GameObject m_ui_fly_start_pos_GameObject;
        public GameObject m_eff_turnable_GameObject;
        public GameObject m_win_GameObject;
        public UISoundButton m_btn_coin_UISoundButton;
        public Text m_txtCoin_Text;
        public RectTransform m_ui_eff_shibai_RectTransform;
        public Text m_txtDate_Text;

        /// <summary>
        /// Set only inside the LoadFuXing load callback, so it stays null until the role model has
        /// finished loading.
        /// </summary>
        private RoleController roleController;
        /// <summary>
        /// The chip total shown in the reward text; it is the start value of the count-up tweens
        /// and is moved to the new total only when a tween completes.
        /// </summary>
        private long curRewardCoin;
        /// <summary>
        /// Remaining spin items shown in m_txtCoin_Text; UpdateView fills it and IEPlay refreshes
        /// it from the reward unless the reward reports a stop.
        /// </summary>
        private int curRemainingItem;
        /// <summary>
        /// Set by the stop button and cleared when the next continuous request goes out, so a stop
        /// takes effect on the following request rather than interrupting the current spin.
        /// </summary>
        private bool needStop;
        /// <summary>
        /// True from the start of IEPlay until the result finishes; the back, once, continue and
        /// coin buttons refuse input while it is set, and IEPlay exits at once if it is already
        /// set.
        /// </summary>
        private bool isPlaying;

        public override void initView()
        {
            // The base setup runs before the fields are bound, so InitUi can rely on anything the
            // base view prepares.
            base.initView();
            InitUi();
        }

        public void InitUi()
        {

			// Every field is filled by the same argument-less CurrentObject call after Reset, so
			// only call order decides which object each field gets; reordering these lines would
			// rebind fields to the wrong objects, and because the casts use as, a type mismatch
			// leaves the field null instead of throwing.
			UIRuntimeComponents runtimeComponent=gameObject.GetComponent<UIRuntimeComponents>();
			runtimeComponent.Reset();
            m_ui_back_UISoundButton = runtimeComponent.CurrentObject () as UISoundButton;
            m_ui_help_UISoundButton = runtimeComponent.CurrentObject () as UISoundButton;
            m_ui_leftTime_Text = runtimeComponent.CurrentObject () as Text;
            m_left_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_Turntable_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_tips_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_turntable_Animator = runtimeComponent.CurrentObject () as Animator;
            m_gift_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_btn_once_UISoundButton = runtimeComponent.CurrentObject () as UISoundButton;
            m_ui_btn_continue_UISoundButton = runtimeComponent.CurrentObject () as UISoundButton;
            m_right_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_right_bg_Animator = runtimeComponent.CurrentObject () as Animator;
            m_wenzi_biyuexiuhua_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_RItemList_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_role_pos_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_btn_stop_UISoundButton = runtimeComponent.CurrentObject () as UISoundButton;
            m_ui_eff_dajiang_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_jinbi_fly_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_jinbifeixing_zhongdian_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_TuoWei_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_TuoWei_zi_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_ui_reward_coin_count_Text = runtimeComponent.CurrentObject () as Text;
            m_ui_fly_start_pos_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_eff_turnable_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_win_GameObject = runtimeComponent.CurrentObject () as GameObject;
            m_btn_coin_UISoundButton = runtimeComponent.CurrentObject () as UISoundButton;
            m_txtCoin_Text = runtimeComponent.CurrentObject () as Text;
            m_ui_eff_shibai_RectTransform = runtimeComponent.CurrentObject () as RectTransform;
            m_txtDate_Text = runtimeComponent.CurrentObject () as Text;
        }

        protected override void Awake()
        {
            // Reports this screen's scene name before base.Awake; OnDestroy reports the hall name
            // again, so the two calls must stay paired.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "huodong_fuxingzhuanpan");
            base.Awake();
            m_ui_back_UISoundButton.AddListener(OnbtnBackClicked, true, false);
            m_ui_help_UISoundButton.AddListener(OnbtnHelpClicked, true, true);
            m_ui_btn_once_UISoundButton.AddListener(OnbtnOnceClicked, true, true);
            m_ui_btn_continue_UISoundButton.AddListener(OnbtnContinueClicked, true, true);
            m_ui_btn_stop_UISoundButton.AddListener(OnbtnStopClicked, true, true);
            m_btn_coin_UISoundButton.AddListener(OnbtnCoinClicked, true, true);

            // Wrappers are built in hierarchy order, so couplet index i is child i of the list;
            // UpdateView treats the last couplet as the top-prize slot and a wheel icon value n as
            // couplet n-1.
            for (int i = 0; i < m_ui_RItemList_GameObject.transform.childCount; i++)
            {
                CoupletItem item = new CoupletItem(m_ui_RItemList_GameObject.transform.GetChild(i));
                couplets.Add(item);
            }
            for (int i = 0; i < m_gift_GameObject.transform.childCount; i++)
            {
                TurntableItem item = new TurntableItem(m_gift_GameObject.transform.GetChild(i));
                turntables.Add(item);
            }
            // Win effects start hidden and are indexed in step with the wheel slots, so this
            // parent needs at least as many children as the gift parent, because UpdateView and
            // IEPlay index lisWinEff by wheel slot.
            for (int i = 0; i < m_win_GameObject.transform.childCount; i++)
            {
                GameObject go = m_win_GameObject.transform.GetChild(i).gameObject;
                go.SetActiveEx(false);
                lisWinEff.Add(go);
            }
            LoadFuXing();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Redraws from the manager's cached info each time the view is shown, then starts the
            // remaining-time countdown into m_txtDate_Text.
            UpdateView();
            StartCoroutine(GameCommon.IELeftTimeCountdown(m_txtDate_Text, Singleton<DualDanTurntableMgr>.Instance.turntableInfo.leftTime, "剩余时间："));
            SoundMgr.Instance.PlayVoice("zp_fuxing_show");
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            // Restores the hall scene name that Awake replaced.
            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall");
            base.OnDestroy();
        }

        public override void OnAddListener()
        {
            // Both the back-to-turntable and role-show-close events route to OnRewardViewBack,
            // which is what clears isPlaying after a couplet win.
            EventCenter.Instance.Register(UIEventType.UI_DUALDANTURNTABLE_RECEIVEREWARD, OnReceiveReward);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANTURNTABLE_BACKTOTURNTABLE, OnRewardViewBack);
            EventCenter.Instance.Register(UIEventType.UI_DUALDANTURNTABLE_UPDATEINFO, UpdateView);
            EventCenter.Instance.Register(UIEventType.UI_ROLESHOW_CLOSE, OnRewardViewBack);
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, OnBuySuccess);
        }
        
        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANTURNTABLE_RECEIVEREWARD, OnReceiveReward);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANTURNTABLE_BACKTOTURNTABLE, OnRewardViewBack);
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANTURNTABLE_UPDATEINFO, UpdateView);
            EventCenter.Instance.Unregister(UIEventType.UI_ROLESHOW_CLOSE, OnRewardViewBack);
            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, OnBuySuccess);
        }

        /// <summary>
        /// 刷新面板信息
        /// </summary>
        void UpdateView()
        {
            // Rebuilds every slot from the cached info; it is called on enable and on the
            // update-info event, and it also hides all win effects left over from a spin.
            DualDanTurntableInfo info = Singleton<DualDanTurntableMgr>.Instance.turntableInfo;
            // Rotated so list index 0 is the slot at the pointer, matching how IEPlay draws the
            // wheel.
            List<int> icons = SortRaffleIconByPointer(info.pointer, info.raffleIcon);
            List<long> counts = SortRaffleCountByPointer(info.pointer, info.raffleCount);

            // Stops one short of the end because the last couplet is the top-prize slot, which is
            // drawn from supremeRewards instead of iconInfo.
            for (int i = 0; i < couplets.Count - 1; i++)
            {
                couplets[i].SetState(info.iconInfo[i].state);
                couplets[i].SetCoin(info.iconInfo[i].rewards[0].count);
            }
            // A non-chip top prize loads that item's image into the coin icon; a chip prize
            // restores the cached coin sprite and shows the amount. Both branches force state 0 so
            // the coin side, not the character, is visible.
            if (info.supremeRewards[0].itemId != "user:chip")
            {
                couplets[couplets.Count - 1].SetState(0);
                couplets[couplets.Count - 1].SetRoleAvatar(info.supremeRewards[0].itemId);
            }
            else
            {
                couplets[couplets.Count - 1].SetState(0);
                couplets[couplets.Count - 1].ResetIcon();
                couplets[couplets.Count - 1].SetCoin(info.supremeRewards[0].count);
            }

            for (int i = 0; i < turntables.Count; i++)
            {
                int icon = icons[i];
                string count = GameCommon.ConvertLongNum2DisplayStrStore(counts[i]);
                // A positive icon value n shows the character sprite of couplet n-1 and picks a
                // frame by level; zero passes null, which makes the slot show its gold side.
                turntables[i].SetData(icon > 0 ? couplets[icon - 1].GetCharSprite() : null, count);
                turntables[i].SetLevel(icon);
            }

            curRewardCoin = info.totalChips;
            m_ui_reward_coin_count_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(curRewardCoin);

            // This local hides the field: it counts the leading entries whose state is non-zero
            // and stops at the first zero. With states 1,1,0,0 it counts 2, so the field becomes
            // 1, the index of the last lit couplet; with no lit couplets the field is -1.
            int curIcon = 0;
            foreach (var item in info.iconInfo)
            {
                if (item.state == 0)
                {
                    break;
                }
                curIcon++;
            }
            this.curIcon = curIcon - 1;

            curRemainingItem = info.remainingItem;
            // The remaining-item count is shown as plain digits, unlike the coin amounts, which go
            // through the display formatter.
            m_txtCoin_Text.text = curRemainingItem.ToString();

            GameObjectEx.SetActiveEx(m_win_GameObject, false);
            for (int j = 0; j < turntables.Count; j++)
            {
                GameObjectEx.SetActiveEx(lisWinEff[j], false);
            }
        }

        void OnReceiveReward()
        {
            // Each reward event starts a new IEPlay; the isPlaying check inside drops any that
            // arrive while one is still running.
            StartCoroutine(IEPlay());
        }

        IEnumerator IEPlay()
        {
            if (isPlaying)
            {
                yield break;
            }

            isPlaying = true;

            DualDanTurntableInfo turntableInfo = Singleton<DualDanTurntableMgr>.Instance.turntableInfo;
            DualDanTurntableReward turntableReward = Singleton<DualDanTurntableMgr>.Instance.turntableReward;
            // keep == 1 switches the buttons into continuous mode, showing stop instead of
            // continue; any positive stop code switches them back, and since this check runs
            // second, it wins when both are set.
            if (turntableReward.keep == 1)
            {
                m_ui_btn_continue_UISoundButton.gameObject.SetActiveEx(false);
                m_ui_btn_stop_UISoundButton.gameObject.SetActiveEx(true);
            }
            if (turntableReward.stop > 0)
            {
                m_ui_btn_continue_UISoundButton.gameObject.SetActiveEx(true);
                m_ui_btn_stop_UISoundButton.gameObject.SetActiveEx(false);
            }
            else
            {
                // The remaining count is taken from the reward only when no stop code is set; with
                // a stop code the old count stays on screen.
                curRemainingItem = turntableReward.remainingItem;
                m_txtCoin_Text.text = curRemainingItem.ToString();
            }

            // Final rewards end the spin without any wheel animation: the popup's close callback
            // opens the shop for stop code 2 and clears isPlaying, so the flag stays set until the
            // popup closes or times out.
            if (turntableReward.finalRewards != null && turntableReward.finalRewards.Count > 0)
            {
                OpenRewardPopup(turntableReward.finalRewards, () =>
                {
                    if (turntableReward.stop == 2)
                    {
                        Singleton<DualDanTurntableMgr>.Instance.OpenShopView(10);
                    }

                    isPlaying = false;
                });

                yield break;
            }

            // Stop code 2 opens the shop and code 3 shows the daily-limit tip; both end the
            // coroutine without animating, and clear isPlaying first so the player can act again.
            if (turntableReward.stop == 2)
            {
                Singleton<DualDanTurntableMgr>.Instance.OpenShopView(10);
                isPlaying = false;
                yield break;
            }
            else if (turntableReward.stop == 3)
            {
                GameCommon.ShowTips("当日消耗数量已达上限");
                isPlaying = false;
                yield break;
            }

            // Plays the spin animation from its start, then waits 0.6 seconds before redrawing the
            // wheel.
            m_turntable_Animator.Play("FestivalZPView_turntable2", -1, 0f);
            SoundMgr.Instance.PlayVoice("zp_fuxing_once");
            GameObjectEx.SetActiveEx(m_eff_turnable_GameObject, true);
            yield return new WaitForSeconds(0.6f);
            int pointer = turntableReward.pointer;
            // The redraw uses the new pointer but still the old raffleIcon, because the reward's
            // icons are copied into the cached info only on the next line; slot 0 is then redrawn
            // with the new value after the pause.
            List<int> icons = SortRaffleIconByPointer(pointer, turntableInfo.raffleIcon);
            List<long> counts = SortRaffleCountByPointer(pointer, turntableInfo.raffleCount);
            turntableInfo.raffleIcon = turntableReward.raffleIcon;
            for (int i = 0; i < turntables.Count; i++)
            {
                int icon = icons[i];
                string count = GameCommon.ConvertLongNum2DisplayStrStore(counts[i]);
                turntables[i].SetData(icon > 0 ? couplets[icon - 1].GetCharSprite() : null, count);
                turntables[i].SetLevel(icon);
            }
            yield return new WaitForSeconds(1.2f);
            GameObjectEx.SetActiveEx(m_eff_turnable_GameObject, false);
            if (turntableReward.levelUp)
            {
                GameObjectEx.SetActiveEx(m_ui_eff_dajiang_GameObject, true);
            }
            // pointer is 1-based, so pointer - 1 indexes the landed slot in the unrotated lists.
            // The count still comes from the cached raffleCount, because only raffleIcon was
            // replaced from the reward.
            int level = turntableInfo.raffleIcon[pointer - 1];
            turntables[0].SetData(level > 0 ? couplets[level - 1].GetCharSprite() : null, GameCommon.ConvertLongNum2DisplayStrStore(turntableInfo.raffleCount[pointer - 1]));
            turntables[0].SetLevel(level);

            yield return new WaitForSeconds(0.5f);
            GameObjectEx.SetActiveEx(m_ui_eff_dajiang_GameObject, false);
            if (turntableReward.userLevelUp)
            {
                // curIcon held the last lit couplet, so after the increment it indexes the couplet
                // being lit now, which FlyIcon and FlyIconEnd then use as their target.
                curIcon++;
                if (turntableReward.supremeRewards != null && turntableReward.supremeRewards.Count > 0)
                {
                    SoundMgr.Instance.PlayVoice("zp_fuxing_superme");
                }
                if (turntableReward.supremeRewards != null && turntableReward.supremeRewards.Count > 0)
                {
                    GameObjectEx.SetActiveEx(m_win_GameObject, true);
                    // Win effects switch on one by one, 0.2 seconds apart; with eight slots that
                    // is 1.6 seconds, plus the 1.5-second hold that follows.
                    for (int i = 0; i < turntables.Count; i++)
                    {
                        GameObjectEx.SetActiveEx(lisWinEff[i], true);
                        yield return new WaitForSeconds(0.2f);
                    }
                    yield return new WaitForSeconds(1.5f);
                }

                // isPlaying is not cleared on this path; it is cleared by OnRewardViewBack when
                // the rewards view or the role show sends its close event.
                FlyIcon(() =>
                {
                    couplets[this.curIcon].SetState(1);
                    // The tween counts the reward text from the current total up to the new total
                    // over 0.5 seconds; curRewardCoin takes the new value only on completion, so a
                    // tween that starts earlier begins from the old figure.
                    DOTween.To(() => { return curRewardCoin; }, (val) => { m_ui_reward_coin_count_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(val); }, turntableReward.totalChips, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        curRewardCoin = turntableReward.totalChips;
                    });
                    // The role reveal runs only when a top prize came with first == 1; otherwise
                    // the rewards view opens instead.
                    if (turntableReward.supremeRewards != null && turntableReward.supremeRewards.Count > 0 && turntableReward.first == 1)
                    {
                        StartCoroutine(IEShowFuXing());
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPShowRewardsView>();
                    }
                });
            }
            else if (turntableReward.rewards != null && turntableReward.rewards.Count > 0)
            {
                FlyCoin(() =>
                {
                    DOTween.To(() => { return curRewardCoin; }, (val) => { m_ui_reward_coin_count_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(val); }, turntableReward.totalChips, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        curRewardCoin = turntableReward.totalChips;
                    });
                    // keep == 0 is a single spin, so the popup ends the turn. In continuous mode
                    // with no stop code, the next request goes out at once, with the second
                    // argument 1 only if the stop button was pressed meanwhile.
                    if (turntableReward.keep == 0)
                    {
                        OpenRewardPopup(turntableReward.rewards, () =>
                        {
                            isPlaying = false;
                        });
                    }
                    else if (turntableReward.stop == 0)
                    {
                        isPlaying = false;
                        if (needStop)
                        {
                            Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(1, 1);
                            needStop = false;
                        }
                        else
                        {
                            Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(1, 0);
                        }
                    }
                });
            }

            // Runs right away, alongside the fly animations started above, whenever the spin did
            // not raise a slot's level.
            if (!turntableReward.levelUp)
            {
                PlayShibaiAni();
            }
        }

        /// <summary>
        /// Shows the text effect for 1.5 seconds after a 0.5-second delay, then shows the role;
        /// closing the role show raises the event that reaches OnRewardViewBack.
        /// </summary>
        IEnumerator IEShowFuXing()
        {
            yield return new WaitForSeconds(0.5f);

            GameObjectEx.SetActiveEx(m_wenzi_biyuexiuhua_GameObject, true);
            yield return new WaitForSeconds(1.5f);
            GameObjectEx.SetActiveEx(m_wenzi_biyuexiuhua_GameObject, false);

            GameCommon.ShowRole("item:17056");
        }

        /// <summary>
        /// 对相关奖励进行排序（根据指针位置，将指针前面的格子排到最后）
        /// </summary>
        /// <param name="pointer"></param>
        /// <param name="raffleIcon"></param>
        /// <returns></returns>
        List<int> SortRaffleIconByPointer(int pointer, List<int> raffleIcon)
        {
            // Rotates the list left so the 1-based pointer slot comes first: pointer 3 turns
            // a,b,c,d,e into c,d,e,a,b, and pointer 1 returns a copy in the same order. The
            // pointer must be from 1 to Count, or the indexing fails.
            List<int> newIcon = new List<int>();
            for (int i = pointer - 1; i < raffleIcon.Count; i++)
            {
                newIcon.Add(raffleIcon[i]);
            }
            for (int j = 0; j < pointer - 1; j++)
            {
                newIcon.Add(raffleIcon[j]);
            }
            return newIcon;
        }

        /// <summary>
        /// 对奖励数量进行排序（根据指针位置，将指针前面的格子排到最后）
        /// </summary>
        /// <param name="pointer"></param>
        /// <param name="raffleCount"></param>
        /// <returns></returns>
        List<long> SortRaffleCountByPointer(int pointer, List<long> raffleCount)
        {
            // Same left rotation as SortRaffleIconByPointer, applied to the counts so each count
            // stays with its icon.
            List<long> newCount = new List<long>();
            for (int i = pointer - 1; i < raffleCount.Count; i++)
            {
                newCount.Add(raffleCount[i]);
            }
            for (int j = 0; j < pointer - 1; j++)
            {
                newCount.Add(raffleCount[j]);
            }
            return newCount;
        }

        void LoadFuXing()
        {
            // The setup runs in the load callback, so roleController is assigned and animated only
            // once the model exists under the role position.
            GameCommon.LoadRole2D(m_ui_role_pos_GameObject.transform, "item:17056", (obj) =>
            {
                gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                obj.transform.localScale = new Vector3(275f, 275f, 275f);
                obj.transform.localEulerAngles = new Vector3(0, 180f, 0f);
                roleController = obj.GetComponent<RoleController>();
                roleController.PlayShow(-1f, true);
                roleController.SetParamBool("backIdle", true);
            });
        }

        void OnbtnBackClicked()
        {
            // Leaving is refused during a spin; after closing, the collection info is requested
            // again.
            if (isPlaying)
            {
                GameCommon.ShowTips("请等待转盘结束");
                return;
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFestivalZPView>();
            Singleton<ActivityCollectionMgr>.Instance.ReqActivityCollectionInfo();
        }

        void OnbtnHelpClicked()
        {
            BaseConfigItem configItem;
            // No window opens if the rule config entry is missing; a missing title or content just
            // leaves that field of the rule data unset.
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out configItem, "tangTurntable"))
            {
                CommonRuleViewData data = new CommonRuleViewData();

                string title;
                if (configItem.TryGetString(out title, new string[] { "title" }))
                {
                    data.title = title;
                }

                string content;
                if (configItem.TryGetString(out content, new string[] { "content" }))
                {
                    data.content = content;
                }

                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, data);
            }
        }

        void OnbtnOnceClicked()
        {
            // A hidden continue button means continuous mode is running, so single spins are
            // refused then even when no animation is playing.
            if (isPlaying || !m_ui_btn_continue_UISoundButton.gameObject.activeSelf)
            {
                GameCommon.ShowTips("请等待转盘结束");
                return;
            }
            Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(0, 0);
        }

        void OnbtnContinueClicked()
        {
            if (isPlaying)
            {
                GameCommon.ShowTips("请等待转盘结束");
                return;
            }
            // Starting continuous mode drops any earlier pending stop.
            needStop = false;
            Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(1, 0);
        }

        void OnbtnStopClicked()
        {
            // Does not halt the current spin; it flags the next continuous request to carry the
            // stop and puts the continue button back.
            needStop = true;
            m_ui_btn_continue_UISoundButton.gameObject.SetActiveEx(true);
            m_ui_btn_stop_UISoundButton.gameObject.SetActiveEx(false);
        }

        void OnbtnCoinClicked()
        {
            // Uses the same guard as the single-spin button, so the shop cannot be opened during a
            // spin or continuous mode.
            if (isPlaying || !m_ui_btn_continue_UISoundButton.gameObject.activeSelf)
            {
                GameCommon.ShowTips("请等待转盘结束");
                return;
            }
            Singleton<DualDanTurntableMgr>.Instance.OpenShopView(1);
        }

        /// <summary>
        /// 播放空指针动画
        /// </summary>
        void PlayShibaiAni()
        {
            // The scale is reset before every run, so each play grows from 0.2 to 1.2 over 0.5
            // seconds and then hides itself.
            m_ui_eff_shibai_RectTransform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            m_ui_eff_shibai_RectTransform.gameObject.SetActiveEx(true);
            m_ui_eff_shibai_RectTransform.DOScale(1.2f, 0.5f).OnComplete(() =>
            {
                m_ui_eff_shibai_RectTransform.gameObject.SetActiveEx(false);
            });
        }

        /// <summary>
        /// 播放金币动画
        /// </summary>
        /// <param name="callback"></param>
        void FlyCoin(System.Action callback = null)
        {
            SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly");
            // The coin and its trail both start at the fly origin and move to the reward text over
            // 0.5 seconds; only the coin tween's completion hides them and runs the callback.
            m_ui_jinbi_fly_GameObject.transform.position = m_ui_fly_start_pos_GameObject.transform.position;
            m_ui_TuoWei_GameObject.transform.position = m_ui_fly_start_pos_GameObject.transform.position;
            m_ui_jinbi_fly_GameObject.SetActiveEx(true);
            m_ui_TuoWei_GameObject.SetActiveEx(true);
            m_ui_jinbi_fly_GameObject.transform.DOMove(m_ui_reward_coin_count_Text.transform.position, 0.5f).OnComplete(() =>
            {
                SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly_stop");
                // The end burst is started without a callback; the caller's callback runs right
                // away, not after the burst's one-second display.
                StartCoroutine(FlyCoinEnd());
                m_ui_jinbi_fly_GameObject.SetActiveEx(false);
                m_ui_TuoWei_GameObject.SetActiveEx(false);
                if (callback != null)
                {
                    callback();
                }
            });
            m_ui_TuoWei_GameObject.transform.DOMove(m_ui_reward_coin_count_Text.transform.position, 0.5f);
        }

        IEnumerator FlyCoinEnd(System.Action callback = null)
        {
            // Puts the burst effect on the reward text and shows it for one second.
            m_ui_jinbifeixing_zhongdian_GameObject.transform.position = m_ui_reward_coin_count_Text.transform.position;
            GameObjectEx.SetActiveEx(m_ui_jinbifeixing_zhongdian_GameObject, true);
            yield return new WaitForSeconds(1f);
            GameObjectEx.SetActiveEx(m_ui_jinbifeixing_zhongdian_GameObject, false);
            if (callback != null)
            {
                callback();
            }
        }

        void FlyIcon(System.Action callback = null)
        {
            SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly");
            // Only the character trail moves, from the fly origin to the couplet at curIcon, so
            // curIcon must already point at the couplet being lit.
            m_ui_TuoWei_zi_GameObject.transform.position = m_ui_fly_start_pos_GameObject.transform.position;
            m_ui_TuoWei_zi_GameObject.SetActiveEx(true);
            m_ui_TuoWei_zi_GameObject.transform.DOMove(couplets[curIcon].GetPosition(), 0.5f).OnComplete(() =>
            {
                SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly_stop");
                StartCoroutine(FlyIconEnd());
                if (callback != null)
                {
                    callback();
                }
            });
        }

        IEnumerator FlyIconEnd(System.Action callback = null)
        {
            // Reads curIcon both when showing and when hiding the highlight, one second apart, so
            // both calls hit the same couplet only if curIcon is unchanged in that second.
            couplets[curIcon].SetEffDianliangActive(true);
            yield return new WaitForSeconds(1f);
            couplets[curIcon].SetEffDianliangActive(false);
            if (callback != null)
            {
                callback();
            }
        }

        void OnRewardViewBack()
        {
            // Clears isPlaying first, then refreshes the info if a top prize was won and, in
            // continuous mode with no stop code, sends the next request, passing a pending stop
            // and clearing it.
            isPlaying = false;
            DualDanTurntableReward turntableReward = Singleton<DualDanTurntableMgr>.Instance.turntableReward;
            if (turntableReward.supremeRewards != null && turntableReward.supremeRewards.Count > 0)
            {
                Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableInfo(1);
            }

            if (turntableReward.keep == 1 && turntableReward.stop == 0)
            {
                if (needStop)
                {
                    Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(1, 1);
                    needStop = false;
                }
                else
                {
                    Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(1, 0);
                }
            }
        }

        private void OnBuySuccess(string productId)
        {
            // Only a purchase of the turntable's own product triggers an info refresh; other
            // purchases are ignored.
            if(productId == Singleton<DualDanTurntableMgr>.Instance.turntableInfo.product.productId)
            {
                Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableInfo(0);
            }
        }

        /// <summary>
        /// 打开奖励展示弹窗
        /// </summary>
        /// <param name="rewardItems"></param>
        /// <param name="onClose"></param>
        /// <param name="autoClose"></param>
        private void OpenRewardPopup(List<RewardItem> rewardItems, System.Action onClose = null, float autoClose = 3f)
        {
            // Shared by the close button callback and the timer, so onClose runs once whether the
            // player closes the popup or the timeout fires first. With the 3-second default the
            // popup closes itself after 3 seconds; zero or less turns off the timeout.
            bool manualClose = false;

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, () =>
            {
                manualClose = true;
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                onClose?.Invoke();
            });

            if (autoClose > 0)
            {
                Timer.DelayCallBack(autoClose, (param) =>
                {
                    if (!manualClose)
                    {
                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
                        onClose?.Invoke();
                    }
                });
            }
        }

        /// <summary>
        /// 对联面板子物体
        /// </summary>
        public class CoupletItem
        {
            /// <summary>
            /// Wraps one couplet slot; the constructor looks up children by fixed paths, so a slot
            /// missing any of Char, Char/eff_dianliang, Char/icon, Char/eff_show, Coin, Coin/icon
            /// or Coin/coin_count fails during construction.
            /// </summary>
            private GameObject resGo;
            private GameObject objChar;
            private GameObject effDianliang;
            private Image imgCharIcon;
            private GameObject effShow;
            private GameObject objCoin;
            private Image imgCoinIcon;
            private Text txtCoinNum;
            private Sprite coinSprite;

            public CoupletItem(Transform res)
            {
                resGo = res.gameObject;
                objChar = res.Find("Char").gameObject;
                effDianliang = res.Find("Char/eff_dianliang").gameObject;
                imgCharIcon = res.Find("Char/icon").GetComponent<Image>();
                effShow = res.Find("Char/eff_show").gameObject;
                objCoin = res.Find("Coin").gameObject;
                imgCoinIcon = res.Find("Coin/icon").GetComponent<Image>();
                // The original coin sprite is kept so ResetIcon can restore it after SetRoleAvatar
                // has loaded an item image into the same Image.
                coinSprite = imgCoinIcon.sprite;
                txtCoinNum = res.Find("Coin/coin_count").GetComponent<Text>();
            }

            public void SetState(int state)
            {
                // State 0 shows the coin side and 1 shows the character side; any other value
                // leaves both sides as they are.
                if (state == 0)
                {
                    objChar.SetActiveEx(false);
                    objCoin.SetActiveEx(true);
                }
                else if (state == 1)
                {
                    objChar.SetActiveEx(true);
                    objCoin.SetActiveEx(false);
                }
            }

            public void SetCoin(long num)
            {
                txtCoinNum.text = GameCommon.ConvertLongNum2DisplayStrStore(num);
            }

            public void SetRoleAvatar(string itemId)
            {
                GameCommon.LoadImageByItemId(imgCoinIcon, "item", itemId, "imagePath");
            }

            public void ResetIcon()
            {
                imgCoinIcon.sprite = coinSprite;
            }

            public void SetEffDianliangActive(bool active)
            {
                effDianliang.SetActiveEx(active);
            }

            public void SetEffShowActive(bool active)
            {
                effShow.SetActiveEx(active);
            }

            public Vector3 GetPosition()
            {
                return resGo.transform.position;
            }

            public Sprite GetCharSprite()
            {
                return imgCharIcon.sprite;
            }
        }

        /// <summary>
        /// 转盘面板子物体
        /// </summary>
        public class TurntableItem
        {
            /// <summary>
            /// Three frame images chosen by SetLevel: levels 1 to 5 use the first, 6 to 10 the
            /// second and 11 to 14 the third.
            /// </summary>
            private static string[] levelImg = new[]
            {
                "Extend/Minigame/FuxingZP/Atlas/pack/festival_zp_turntable_0.png",
                "Extend/Minigame/FuxingZP/Atlas/pack/festival_zp_turntable_1.png",
                "Extend/Minigame/FuxingZP/Atlas/pack/festival_zp_turntable_2.png"
            };

            private Image imgSelect;
            private Image imgZi;
            private Text txtNum1;
            private Image imgGold;
            private Text txtNum2;

            public TurntableItem(Transform res)
            {
                imgSelect = res.Find("select").GetComponent<Image>();
                imgZi = res.Find("select/Image").GetComponent<Image>();
                txtNum1 = res.Find("select/Text").GetComponent<Text>();
                imgGold = res.Find("gold").GetComponent<Image>();
                txtNum2 = res.Find("gold/Text").GetComponent<Text>();
            }

            public void SetData(Sprite image, string coin)
            {
                // Uses Unity's object truth test: a sprite shows the character side with the count
                // in txtNum1, while null shows the gold side with the count in txtNum2.
                if (image)
                {
                    imgSelect.gameObject.SetActiveEx(true);
                    imgGold.gameObject.SetActiveEx(false);
                    imgZi.sprite = image;
                    txtNum1.text = coin;
                }
                else
                {
                    imgSelect.gameObject.SetActiveEx(false);
                    imgGold.gameObject.SetActiveEx(true);
                    txtNum2.text = coin;
                }
            }

            public void SetLevel(int level)
            {
                string url = null;
                // Level 0 and anything above 14 leave url null, so the frame keeps whatever image
                // it last had; for example, level 7 loads the second image.
                if (level > 0 && level <= 5)
                {
                    url = levelImg[0];
                }
                else if (level > 5 && level <= 10)
                {
                    url = levelImg[1];
                }
                else if (level > 10 && level <= 14)
                {
                    url = levelImg[2];
                }
                if (url != null)
                {
                    GameCommon.LoadImage(imgSelect, url);
                }
            }

            public void OnFinalReward()
            {
                    // Hides only the character side and does not touch the gold side.
                    imgSelect.gameObject.SetActiveEx(false);
            }
        }
    }
}
