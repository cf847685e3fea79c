/*
 * Runs a turntable activity screen. The left side is a spinning wheel whose slots show a chip
 * amount or a character. The right side is a set of couplet panels whose character slots light up
 * as they are collected, along with a chip total, a ticket count and an intro video. UpdateView
 * paints everything from the DualDanTurntableMgr singleton's turntableInfo, and each spin result,
 * read from its turntableReward, is played out by the IEPlay coroutine when the ReceiveReward
 * event fires. Buttons only send requests or open other views, while isPlaying, needStop, canClick
 * and whether the Continue button is visible decide what may be pressed during a spin or a
 * continuous run. A continuous run chains itself: each finished spin sends the next request,
 * either from IEPlay or from OnRewardViewBack once a rewards view reports back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DDZ.UI
{
    /// <summary>
    /// Awake and OnEnable read node fields that are only assigned in initView, so initView must
    /// have run before either of them.
    /// </summary>
    public class UIXishenZPView : UIBaseView
    {
        // UI
        private Image ui_bg;
        private Transform ui_right;

        private Toggle ui_SkipToggle;

        private Transform ui_toggle_mask;
        private Transform ui_btn_mask;

        private Text ui_reward_coin_count;
        private Transform ui_Imagetip;

        private Transform ui_RItemList;

        private Transform ui_left;

        private Transform ui_Turntable;
        private Transform ui_eff_dajiang;
        private Transform ui_eff_win;
        private Transform ui_eff_shibai;

        private Transform ui_fly_start_pos;

        private Transform ui_AniEndmask;

        private UISoundButton ui_btn_once;
        private Transform ui_once_red;
        private UISoundButton ui_btn_continue;
        private Transform ui_continue_red;
        private UISoundButton ui_btn_stop;

        private Transform ui_btn_ten;
        private UISoundButton ui_btn_video;

        private UISoundButton ui_back;
        private Text ui_title_img;
        private UISoundButton ui_help;
        private Text ui_leftTime;
        private Transform ui_jinbi_fly;
        private Transform ui_jinbifeixing_zhongdian;
        private Transform ui_TuoWei;
        private Transform ui_mask;

        private Transform ui_TuoWei_zi;
        private Transform ui_role_pos;
        private UISoundButton ui_btn_ticket;
        private Text ui_ticket_num;

        private VideoPlayer videoPlayer;
        private Button btnSkipVideo;
        private RawImage videoRt;
        private GameObject videoMask;

        private RoleController roleController;

        private Animator aniTurntable;
        private Transform tableParent;
        private GameObject effShuaxin;
        private GameObject effTurntable;
        /// <summary>
        /// Character image names, indexed by icon number minus one, so icon 1 uses the first entry
        /// and icon 20 the last. SetRight also uses entry i for couplet key i+1.
        /// </summary>
        private string[] charList = { "jiu", "han", "feng", "gan", "lu", "ta", "xiang", "yu", "gu", "zhi", "dong", "fang", "hua", "zhu", "ye", "jin", "bang", "ti", "ming", "shi"};
        private List<TurntableItem> turntableItems = new List<TurntableItem>();
        /// <summary>
        /// Original local position of each couplet panel, keyed by 1-based panel number. It is
        /// recorded once in InitView before any move, so ChangeDuiLianPos can shuffle panels among
        /// these fixed spots.
        /// </summary>
        private Dictionary<int, Vector3> coupletDic = new Dictionary<int, Vector3>();
        /// <summary>
        /// Couplet character slots keyed 1..N in reading order across panels, built in InitView as
        /// (panel-1)*5 + slot.
        /// </summary>
        private Dictionary<int, CoupletItem> coupletItems = new Dictionary<int, CoupletItem>();
        /// <summary>
        /// Set by Stop during a continuous run. The next automatic request then carries the stop
        /// flag, and the field is cleared.
        /// </summary>
        private bool needStop;
        /// <summary>
        /// True from the start of IEPlay until the spin's outcome is handled (popup closed, rewards
        /// view back, or next continuous request sent). It blocks a second IEPlay and most buttons.
        /// </summary>
        private bool isPlaying;
        /// <summary>
        /// Number of couplet characters already lit, as counted in SetRight. IEPlay increments it
        /// to get the key of the next slot to light.
        /// </summary>
        private int curIcon;
        /// <summary>
        /// Degrees per pointer step: pointer 1 gives 0°, pointer 3 gives 90°.
        /// </summary>
        private int turntableAngle = 45;
        private long curRewardCoin;
        /// <summary>
        /// Stays -1 until the first ChangeDuiLianPos call records the starting lit count. Later
        /// calls animate only when the count rises above the recorded value.
        /// </summary>
        private int intoTimes = -1;
        /// <summary>
        /// Together with lastClickTime, gives a 0.5 s debounce for the Once and Continue buttons;
        /// Update resets it.
        /// </summary>
        private bool canClick = true;
        private float lastClickTime;
        /// <summary>
        /// Temporary texture taken in SetVideoData and returned in OnbtnSkipVideoClicked.
        /// </summary>
        private RenderTexture renderTexture;
        /// <summary>
        /// Handle of the running PlayVideo coroutine, so Skip can stop it before it reaches its own
        /// cleanup.
        /// </summary>
        private Coroutine corVideo;

        /// <summary>
        /// Binds every node by a fixed hierarchy path. If a node is renamed or moved,
        /// Transform.Find returns null and the GetComponent chained after it throws.
        /// </summary>
        public override void initView()
        {
            base.initView();
            ui_bg = transform.Find("ui_bg").GetComponent<Image>();
            ui_right = transform.Find("right");
            ui_SkipToggle = transform.Find("right/ui_SkipToggle").GetComponent<Toggle>();
            ui_toggle_mask = transform.Find("right/ui_toggle_mask");
            ui_btn_mask = transform.Find("right/ui_toggle_mask/ui_btn_mask");
            ui_reward_coin_count = transform.Find("right/right_bg/Imagetop/ui_reward_coin_count").GetComponent<Text>();
            ui_Imagetip = transform.Find("right/right_bg/ui_Imagetip");
            ui_RItemList = transform.Find("right/right_bg/ui_RItemList");

            ui_left = transform.Find("left");
            ui_Turntable = transform.Find("left/ui_Turntable");
            ui_eff_dajiang = transform.Find("left/ui_Turntable/turntable/huodei/ui_eff_dajiang");
            ui_eff_win = transform.Find("left/ui_Turntable/turntable/huodei/win");
            ui_eff_shibai = transform.Find("left/ui_Turntable/turntable/huodei/ui_eff_shibai");
            ui_fly_start_pos = transform.Find("left/ui_Turntable/turntable/ui_fly_start_pos");
            ui_AniEndmask = transform.Find("left/ui_Turntable/turntable/ui_AniEndmask");
            ui_btn_once = transform.Find("left/ui_Turntable/ui_btn_once").GetComponent<UISoundButton>();
            ui_once_red = transform.Find("left/ui_Turntable/ui_btn_once/ui_once_red");
            ui_btn_continue = transform.Find("left/ui_Turntable/ui_btn_continue").GetComponent<UISoundButton>();
            ui_continue_red = transform.Find("left/ui_Turntable/ui_btn_continue/ui_continue_red");
            ui_btn_stop = transform.Find("left/ui_Turntable/ui_btn_stop").GetComponent<UISoundButton>();
            ui_btn_ten = transform.Find("left/ui_Turntable/ui_btn_ten");
            ui_btn_video = transform.Find("left/ui_btn_video").GetComponent<UISoundButton>();

            ui_back = transform.Find("top/ui_back/ui_back").GetComponent<UISoundButton>();
            ui_title_img = transform.Find("top/ui_back/txt_title").GetComponent<Text>();
            ui_help = transform.Find("top/ui_back/ui_help").GetComponent<UISoundButton>();
            ui_leftTime = transform.Find("top/ui_back/txt_date").GetComponent<Text>();
            ui_jinbi_fly = transform.Find("ui_jinbi_fly");
            ui_jinbifeixing_zhongdian = transform.Find("ui_jinbifeixing_zhongdian");
            ui_TuoWei = transform.Find("ui_TuoWei");
            ui_mask = transform.Find("ui_mask");

            ui_TuoWei_zi = transform.Find("ui_TuoWei_zi");
            ui_role_pos = transform.Find("right/ui_role_pos");
            ui_btn_ticket = transform.Find("top/btn_ticket").GetComponent<UISoundButton>();
            ui_ticket_num = transform.Find("top/btn_ticket/num").GetComponent<Text>();

            videoPlayer = transform.Find("video").GetComponent<VideoPlayer>();
            btnSkipVideo = transform.Find("video/skip").GetComponent<Button>();
            videoRt = transform.Find("video/rt").GetComponent<RawImage>();
            videoMask = transform.Find("video/mask").gameObject;
        }

        /// <summary>
        /// Reports the page opening, wires the buttons, loads the role, scales the halves and
        /// builds the slot wrappers. InitView must run here before UpdateView, because SetLeft and
        /// SetRight index turntableItems and coupletItems.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            EventCenter.Instance.SendEvent(ArrowSDK.EventID.OpenGamePage, "huodong_xishen");

            ui_back.AddListener(OnbtnBackClicked ,true, true);
            ui_help.AddListener(OnbtnHelpClicked ,true, true);
            ui_btn_ticket.AddListener(OnbtnTicketClicked ,true, true);
            ui_btn_once.AddListener(OnbtnOnceClicked ,true, true);
            ui_btn_continue.AddListener(OnbtnContinueClicked ,true, true);
            ui_btn_stop.AddListener(OnbtnStopClicked ,true, true);
            ui_btn_video.AddListener(OnbtnVideoClicked ,true, true);
            btnSkipVideo.onClick.AddListener(OnbtnSkipVideoClicked);

            LoadRole();
            ScreenAdjust();
            InitView();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Repaints from the cached turntableInfo and restarts the countdown text each time the
            // view is enabled.
            UpdateView();
            StartCoroutine(GameCommon.IELeftTimeCountdown(ui_leftTime, Singleton<DualDanTurntableMgr>.Instance.turntableInfo.leftTime, "剩余时间：", ""));
            // Plays the intro video at most once per local calendar day. The last play date is
            // stored as a yyyy-MM-dd string and compared with today's.
            string value = PlayerPrefs.GetString("xishenVideo");
            string currentDate = DateTime.Now.ToString("yyyy-MM-dd");
            if (value != currentDate)
            {
                PlayerPrefs.SetString("xishenVideo", currentDate);
                corVideo = StartCoroutine(PlayVideo());
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Reports the return to the hall page, pairing with the open event sent in Awake.
            EventCenter.Instance.SendEvent(ArrowSDK.EventID.OpenGamePage, "hall");
        }

        private void Update()
        {
            // Re-enables Once and Continue 0.5 s after the last accepted press.
            if (!canClick && Time.time - lastClickTime > 0.5f)
            {
                canClick = true;
            }
        }

        public override void OnAddListener()
        {
            base.OnAddListener();

            EventCenter.Instance.Register(ECommand.ReceiveReward, OnReceiveReward);
            // ShowRewardsView and ClickOverlayRewardsView both go to OnRewardViewBack, which is
            // where isPlaying is released after a couplet level-up.
            EventCenter.Instance.Register(ECommand.ShowRewardsView, OnRewardViewBack);

            EventCenter.Instance.Register(ECommand.XishenZPUpdateView, UpdateView);
            EventCenter.Instance.Register(ECommand.ClickOverlayRewardsView, OnRewardViewBack);
            EventCenter.Instance.Register(ECommand.ScreenAdjust, ScreenAdjust);
            EventCenter.Instance.Register(ECommand.TurnableBuySuccess, OnBuySuccess);

        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            EventCenter.Instance.Unregister(ECommand.ReceiveReward, OnReceiveReward);
            EventCenter.Instance.Unregister(ECommand.ShowRewardsView, OnRewardViewBack);

            EventCenter.Instance.Unregister(ECommand.XishenZPUpdateView, UpdateView);
            EventCenter.Instance.Unregister(ECommand.ClickOverlayRewardsView, OnRewardViewBack);
            EventCenter.Instance.Unregister(ECommand.ScreenAdjust, ScreenAdjust);
            EventCenter.Instance.Unregister(ECommand.TurnableBuySuccess, OnBuySuccess);
        }

        /// <summary>
        /// Wheel slots are wrapped in child order, so wrapper index i is slot i, which matches
        /// pointer - 1 and the per-slot lists from the server.
        /// </summary>
        private void InitView()
        {
            aniTurntable = ui_Turntable.Find("turntable").GetComponent<Animator>();
            tableParent = ui_Turntable.Find("turntable/table_parent");
            effShuaxin = ui_Turntable.Find("turntable/table_parent/table/eff_shuaxin_xiyou").gameObject;
            effTurntable = ui_Turntable.Find("turntable/eff_turnable").gameObject;
            Transform gift = ui_Turntable.Find("turntable/table_parent/table/gift");
            for (int i = 0; i < gift.childCount; i++)
            {
                TurntableItem turntableItem = new TurntableItem(gift.GetChild(i));
                turntableItems.Add(turntableItem);
            }

            // Panels are looked up by name as Image01, Image02 and so on, with the number
            // formatted after a fixed "0".
            for (int i = 1; i <= ui_RItemList.childCount; i++)
            {
                var node = ui_RItemList.Find(string.Format("Image0{0}", i));
                coupletDic.Add(i, node.localPosition);
                for (int j = 1; j <= node.childCount; j++)
                {
                    CoupletItem coupletItem = new CoupletItem(node.Find(string.Format("Item_{0}", j)));
                    // Example: panel 2, slot 3 gives key (2-1)*5+3 = 8. This numbering assumes
                    // five slots per panel.
                    int charIndex = (i - 1) * 5 + j;
                    coupletItems.Add(charIndex, coupletItem);
                }
            }
        }

        /// <summary>
        /// curRewardCoin keeps the shown chip total so a later spin can count up from it.
        /// </summary>
        private void UpdateView()
        {
            DualDanTurntableInfo turntableInfo = Singleton<DualDanTurntableMgr>.Instance.turntableInfo;

            ui_ticket_num.text = turntableInfo.remainingItem.ToString();
            curRewardCoin = turntableInfo.totalChips;
            ui_reward_coin_count.text = GameCommon.ConvertLongNum2DisplayStr(curRewardCoin);

            SetLeft(turntableInfo);
            SetRight(turntableInfo);
        }

        private void SetLeft(DualDanTurntableInfo turntableInfo)
        {
            // raffleCount and raffleIcon are per-slot lists, and index i is wheel slot i.
            for (int i = 0; i < turntableInfo.raffleCount.Count; i++)
            {
                turntableItems[i].SetValue(GameCommon.ConvertLongNum2DisplayStr(turntableInfo.raffleCount[i]));
            }

            for (int i = 0; i < turntableInfo.raffleIcon.Count; i++)
            {
                int raffleIcon = turntableInfo.raffleIcon[i];
                // Icon 0 marks a chip slot with no character; icon n > 0 uses charList[n-1].
                turntableItems[i].SetIcon(raffleIcon, raffleIcon > 0 ? charList[raffleIcon - 1] : null);
            }

            // Turns the slot group so the pointed slot lines up, e.g. pointer 4 gives 45 * 3 =
            // 135°.
            tableParent.localRotation = Quaternion.Euler(0, 0, turntableAngle * (turntableInfo.pointer - 1));
        }

        private void SetRight(DualDanTurntableInfo turntableInfo)
        {
            // Counts lit characters (state 1) while painting each slot. The count decides panel
            // order and becomes curIcon.
            int maxIndex = 0;
            for (int i = 0; i < turntableInfo.iconInfo.Count; i++)
            {
                DualDanTurntableIconInfo danTurntableIconInfo = turntableInfo.iconInfo[i];
                if (danTurntableIconInfo.state == 1)
                {
                    maxIndex++;
                }

                // iconInfo entry i is drawn on couplet key i+1 with character charList[i].
                CoupletItem coupletItem = coupletItems[i + 1];

                coupletItem.SetState(danTurntableIconInfo.state);
                coupletItem.SetChar(charList[i]);

                // The last slot shows the grand prize instead of its own reward. When
                // supremeRewards[0] is not chips, it shows the role icon with a fixed label;
                // otherwise it shows that chip count. The two children of ui_Imagetip switch to
                // match.
                if (i == turntableInfo.iconInfo.Count - 1)
                {
                    if (turntableInfo.supremeRewards[0].itemId != "user:chip")
                    {
                        coupletItem.SetCoin(true);
                        coupletItem.SetValue("喜神(永久)");
                        GameObjectEx.SetActiveEx(ui_Imagetip.GetChild(0).gameObject, true);
                        GameObjectEx.SetActiveEx(ui_Imagetip.GetChild(1).gameObject, false);
                    }
                    else
                    {
                        coupletItem.SetCoin(false);
                        coupletItem.SetValue(GameCommon.ConvertLongNum2DisplayStr(turntableInfo.supremeRewards[0].count));
                        GameObjectEx.SetActiveEx(ui_Imagetip.GetChild(0).gameObject, false);
                        GameObjectEx.SetActiveEx(ui_Imagetip.GetChild(1).gameObject, true);
                    }
                }
                else
                {
                    coupletItem.SetCoin(false);
                    coupletItem.SetValue(GameCommon.ConvertLongNum2DisplayStr(danTurntableIconInfo.rewards[0].count));
                }
            }

            ChangeDuiLianPos(maxIndex);
            curIcon = maxIndex;
        }

        /// <summary>
        /// Reorders couplet panels by lit count in bands of five: panel i goes to the recorded
        /// position of panel posIndexList[i-1]. Example: maxIndex 7 uses {4,3,1,2}, so panel 1
        /// moves to panel 4's spot and panel 3 to panel 1's. callback is tied to panel 1, so it
        /// fires once.
        /// </summary>
        private void ChangeDuiLianPos(int maxIndex, Action callback = null)
        {
            bool anim = false;
            // The first call only records the count, so opening the screen never slides panels.
            if (intoTimes < 0)
            {
                intoTimes = maxIndex;
            }
            else if (maxIndex > intoTimes)
            {
                intoTimes = maxIndex;
                anim = true;
            }

            int[] posIndexList;
            if (maxIndex < 5)
            {
                posIndexList = new[] {3, 1, 2, 4};
            }
            else if (maxIndex < 10)
            {
                posIndexList = new[] {4, 3, 1, 2};
            }
            else if (maxIndex < 15)
            {
                posIndexList = new[] {2, 4, 3, 1};
            }
            else
            {
                posIndexList = new[] {1, 2, 4, 3};
            }

            //天地 左右
            for (int i = 1; i <= ui_RItemList.childCount; i++)
            {
                var node = ui_RItemList.Find(string.Format("Image0{0}", i));
                int index = i;
                // Slides only when the count has risen and just completed a group of five (5, 10,
                // 15, 20), which is when the band changes. Otherwise the panels snap into place.
                if (anim && maxIndex % 5 == 0)
                {
                    // callback runs when panel 1's tween completes. All panels share the 0.5 s
                    // duration, so they arrive together.
                    node.DOLocalMove(coupletDic[posIndexList[i - 1]], .5f).OnComplete(() =>
                    {
                        if (index == 1)
                        {
                            callback?.Invoke();
                        }
                    });
                }
                else
                {
                    node.localPosition = coupletDic[posIndexList[i - 1]];
                    if (index == 1)
                    {
                        callback?.Invoke();
                    }
                }
            }
        }

        private void OnReceiveReward()
        {
            // IEPlay reads the result from the manager's turntableReward rather than from event
            // data.
            StartCoroutine(IEPlay());
        }
 
        /// <summary>
        /// Plays one spin result in fixed order: button state, early exits (final rewards, shop,
        /// daily limit), the wheel clip, then either a character flight or a chip flight. isPlaying
        /// stays true until one of those paths releases it.
        /// </summary>
        private IEnumerator IEPlay()
        {
            if (isPlaying)
            {
                yield break;
            }

            isPlaying = true;
            DualDanTurntableReward turntableReward = Singleton<DualDanTurntableMgr>.Instance.turntableReward;
            // keep 1 marks a continuous run, so Stop replaces Continue. A positive stop value puts
            // Continue back.
            if (turntableReward.keep == 1)
            {
                GameObjectEx.SetActiveEx(ui_btn_continue.gameObject, false);
                GameObjectEx.SetActiveEx(ui_btn_stop.gameObject, true);
            }

            if (turntableReward.stop > 0)
            {
                GameObjectEx.SetActiveEx(ui_btn_continue.gameObject, true);
                GameObjectEx.SetActiveEx(ui_btn_stop.gameObject, false);
            }
            else
            {
                ui_ticket_num.text = turntableReward.remainingItem.ToString();
            }

            // With finalRewards, only a popup is shown and no wheel clip plays. Closing it opens
            // shop page 10 when stop is 2.
            if (turntableReward.finalRewards != null && turntableReward.finalRewards.Count > 0)
            {
                UIRewardPopupsMgr.Instance.OpenWindowNormal(turntableReward.finalRewards, () =>
                {
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    if (turntableReward.stop == 2)
                    {
                        Singleton<DualDanTurntableMgr>.Instance.OpenShopView(10);
                    }
                    isPlaying = false;
                });
                yield break;
            }

            // stop 2 without final rewards opens shop page 10 directly.
            if (turntableReward.stop == 2)
            {
                Singleton<DualDanTurntableMgr>.Instance.OpenShopView(10);
                isPlaying = false;
                yield break;
            }

            // stop 3 ends the spin with a daily-limit tip and no animation.
            if (turntableReward.stop == 3)
            {
                GameCommon.ShowTips("当日消耗数量已达上限");
                isPlaying = false;
                yield break;
            }

            float duration = 0;
            float changeTime = 0;
            // Continuous spins use the short clip (2.67 s, slots turned at 0.5 s), single spins
            // the long one (6 s, turned at 2 s). The new rotation is set partway through rather
            // than at the end.
            if (turntableReward.keep == 1)
            {
                aniTurntable.Play("turntable_duan", -1, 0);
                duration = 2.67f;
                changeTime = 0.5f;
                SoundMgr.Instance.PlayVoice("festival_zp_continue");
            }
            else
            {
                aniTurntable.Play("turntable_chang", -1, 0);
                duration = 6;
                changeTime = 2;
                SoundMgr.Instance.PlayVoice("festival_zp_once");
            }

            yield return new WaitForSeconds(changeTime);
            tableParent.localRotation = Quaternion.Euler(0, 0, turntableAngle * (turntableReward.pointer - 1));

            // Waits out the rest of the clip: 6 - 2 = 4 s for a single spin, 2.67 - 0.5 = 2.17 s
            // for a continuous one.
            yield return new WaitForSeconds(duration - changeTime);
            GameObjectEx.SetActiveEx(effTurntable, true);
            if (turntableReward.levelUp)
            {
                GameObjectEx.SetActiveEx(ui_eff_dajiang.gameObject, true);
            }
            else
            {
                StartCoroutine(PlayShibai());
            }

            // Refreshes only the slot that was hit, using the reward's own raffleIcon list indexed
            // by pointer - 1.
            int raffleIcon = turntableReward.raffleIcon[turntableReward.pointer - 1];
            turntableItems[turntableReward.pointer - 1].SetIcon(raffleIcon, raffleIcon > 0 ? charList[raffleIcon - 1] : null);
            // A new couplet character was earned. curIcon advances to the next key (7 lit gives
            // key 8), the character flies there and lights up, and the panels reorder. Then the
            // preview opens when supremeRewards is non-empty and first is 1, otherwise the rewards
            // view opens. isPlaying is released later in OnRewardViewBack.
            if (turntableReward.userLevelUp)
            {
                curIcon++;

                FlyIcon(curIcon, () =>
                {
                    coupletItems[curIcon].SetState(1);
                    Timer.DelayCallBack(.5f, (objects) =>
                    {
                        ChangeDuiLianPos(curIcon, () =>
                        {
                            if (turntableReward.supremeRewards != null && turntableReward.supremeRewards.Count > 0 && turntableReward.first == 1)
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXishenZPPreview>();
                            }
                            else
                            {
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXishenZPShowRewardsView>();
                            }
                        });
                    });
                });
            }
            else if (turntableReward.rewards != null && turntableReward.rewards.Count > 0)
            {
                FlyCoin(() =>
                {
                    // Counts the chip total from the shown value up to totalChips over 0.5 s, then
                    // stores it as the next starting point.
                    DOTween.To(() => curRewardCoin, val => { ui_reward_coin_count.text = GameCommon.ConvertLongNum2DisplayStrStore(val); }, turntableReward.totalChips, .5f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        curRewardCoin = turntableReward.totalChips;
                        // keep 0 is a single spin: the rewards popup shows, and isPlaying is
                        // released when it closes.
                        if (turntableReward.keep == 0)
                        {
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(turntableReward.rewards, () =>
                            {
                                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                                isPlaying = false;
                            });
                        }
                        else
                        {
                            // In continuous mode, the next request is sent right here with no
                            // pop-up. A Stop press recorded during the spin is sent as the stop
                            // flag (1, 1) and then cleared, so it is sent only once. A stopped
                            // run sends nothing more and frees the buttons.
                            isPlaying = false;
                            if (turntableReward.stop == 0)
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
                    });
                });
            }

            // Runs on every path that reaches the wheel clip, hiding the wheel and big-prize
            // effects 1.2 s after the clip. The flight callbacks above carry on independently.
            yield return new WaitForSeconds(1.2f);
            GameObjectEx.SetActiveEx(effTurntable, false);
            GameObjectEx.SetActiveEx(ui_eff_dajiang.gameObject, false);
        }

        /// <summary>
        /// Shown for a spin without a level-up: the effect scales up to 1.2 over 0.2 s and is
        /// hidden after 1.2 s.
        /// </summary>
        private IEnumerator PlayShibai()
        {
            GameObjectEx.SetActiveEx(ui_eff_shibai.gameObject, true);
            ui_eff_shibai.DOScale(new Vector3(1.2f, 1.2f, 1), .2f);
            yield return new WaitForSeconds(1.2f);
            GameObjectEx.SetActiveEx(ui_eff_shibai.gameObject, false);
        }

        /// <summary>
        /// Moves the character trail from the wheel to the couplet slot in 0.5 s. callback runs on
        /// arrival, at the same time FlyIconEnd starts its 1 s highlight rather than after it.
        /// </summary>
        private void FlyIcon(int index, Action callback = null)
        {
            SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly");
            ui_TuoWei_zi.position = ui_fly_start_pos.position;
            GameObjectEx.SetActiveEx(ui_TuoWei_zi.gameObject, true);
            ui_TuoWei_zi.DOMove(coupletItems[index].GetPosition(), .5f).OnComplete(() =>
            {
                SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly_stop");
                StartCoroutine(FlyIconEnd(index));
                callback?.Invoke();
            });
        }

        private IEnumerator FlyIconEnd(int index, Action callback = null)
        {
            coupletItems[index].SetEffDianliangActive(true);
            yield return new WaitForSeconds(1);
            coupletItems[index].SetEffDianliangActive(false);
            callback?.Invoke();
        }

        /// <summary>
        /// Coin and trail start at the wheel and move to the chip counter together over 0.5 s. The
        /// coin tween's completion hides both, shows the landing effect for 1 s and runs callback.
        /// </summary>
        private void FlyCoin(Action callback = null)
        {
            SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly");
            ui_jinbi_fly.position = ui_fly_start_pos.position;
            ui_TuoWei.position = ui_fly_start_pos.position;
            GameObjectEx.SetActiveEx(ui_jinbi_fly.gameObject, true);
            GameObjectEx.SetActiveEx(ui_TuoWei.gameObject, true);

            ui_jinbi_fly.DOMove(ui_reward_coin_count.transform.position, .5f).OnComplete(() =>
            {
                SoundMgr.Instance.PlayVoice("zp_fuxing_coin_fly_stop");

                StartCoroutine(FlyCoinEnd());

                GameObjectEx.SetActiveEx(ui_jinbi_fly.gameObject, false);
                GameObjectEx.SetActiveEx(ui_TuoWei.gameObject, false);
                callback?.Invoke();
            });

            ui_TuoWei.DOMove(ui_reward_coin_count.transform.position, .5f);
        }

        private IEnumerator FlyCoinEnd()
        {
            ui_jinbifeixing_zhongdian.position = ui_reward_coin_count.transform.position;
            GameObjectEx.SetActiveEx(ui_jinbifeixing_zhongdian.gameObject, true);
            yield return new WaitForSeconds(1);
            GameObjectEx.SetActiveEx(ui_jinbifeixing_zhongdian.gameObject, false);
        }

        /// <summary>
        /// roleController stays null until the load callback runs. The canvas sort order is reset
        /// only after the model arrives, then the model is scaled up and turned 180° about Y.
        /// </summary>
        private void LoadRole()
        {
            GameCommon.LoadRole2D(ui_role_pos.transform, "item:17076",
                obj =>
                {
                    gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                    obj.transform.localScale = new Vector3(350, 350, 350);
                    obj.transform.localEulerAngles = new Vector3(0, 180, 0);
                    roleController = obj.GetComponent<RoleController>();
                    roleController.PlayShow();
                });
        }

        private void OnbtnBackClicked()
        {
            // A hidden Continue button means a continuous run is active (Stop is showing), so
            // leaving is refused then as well as during a spin.
            if (isPlaying || !ui_btn_continue.gameObject.activeSelf)
            {
                GameCommon.ShowTips("请等待转盘结束");
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXishenZPView>();
                Singleton<AmusementParkMgr>.Instance.ReqAmusementParkEntranceInfo();
            }
        }

        private void OnbtnHelpClicked()
        {
            Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("xishenTurntable");
        }

        private void OnbtnOnceClicked()
        {
            // Presses within 0.5 s of the last stamped one are dropped. The time is stamped before
            // the checks below, so a refused press also starts the wait.
            if (!canClick)
                return;
            canClick = false;
            lastClickTime = Time.time;

            if (isPlaying || !ui_btn_continue.gameObject.activeSelf)
            {
                GameCommon.ShowTips("请等待转盘结束");
            }
            else
            {
                // The first argument is 0 for a single spin and 1 for a continuous one, as
                // Continue sends.
                Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(0, 0);
            }
        }

        private void OnbtnContinueClicked()
        {
            if (!canClick)
                return;
            canClick = false;
            lastClickTime = Time.time;

            // No Continue-visibility check here, because this button can only be pressed while it
            // is visible.
            if (isPlaying)
            {
                GameCommon.ShowTips("请等待转盘结束");
            }
            else
            {
                // Clears a leftover stop request so the new run does not stop after its first
                // spin.
                needStop = false;
                Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableReward(1, 0);
            }
        }

        /// <summary>
        /// Only records the request and swaps the buttons. The run goes on until the next automatic
        /// request carries the stop flag, and with Continue visible again the back, ticket and
        /// video checks depend on isPlaying alone.
        /// </summary>
        private void OnbtnStopClicked()
        {
            needStop = true;
            GameObjectEx.SetActiveEx(ui_btn_continue.gameObject, true);
            GameObjectEx.SetActiveEx(ui_btn_stop.gameObject, false);
        }

        private void OnbtnTicketClicked()
        {
            if (isPlaying || !ui_btn_continue.gameObject.activeSelf)
            {
                GameCommon.ShowTips("请等待转盘结束");
            }
            else
            {
                Singleton<DualDanTurntableMgr>.Instance.OpenShopView(1);
            }
        }

        /// <summary>
        /// Always clears isPlaying, which IEPlay leaves set after a couplet level-up.
        /// </summary>
        private void OnRewardViewBack()
        {
            isPlaying = false;
            DualDanTurntableReward turntableReward = Singleton<DualDanTurntableMgr>.Instance.turntableReward;
            // After a grand prize, plays the refresh effect and asks the manager for fresh
            // turntable info with argument 1.
            if (turntableReward.supremeRewards != null && turntableReward.supremeRewards.Count > 0)
            {
                StartCoroutine(PlayShuaxinEff());
                Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableInfo(1);
            }
            // Continues a continuous run the server has not stopped, sending a pending stop once
            // if Stop was pressed.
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

            // Sets the counter text directly from totalChips.
            ui_reward_coin_count.text = GameCommon.ConvertLongNum2DisplayStr(turntableReward.totalChips);
        }

        private IEnumerator PlayShuaxinEff()
        {
            GameObjectEx.SetActiveEx(effShuaxin, true);
            yield return new WaitForSeconds(1.2f);
            GameObjectEx.SetActiveEx(effShuaxin, false);
        }

        /// <summary>
        /// Refreshes turntable info only for purchases of this activity's own product.
        /// </summary>
        private void OnBuySuccess(string productId)
        {
            if (productId == Singleton<DualDanTurntableMgr>.Instance.turntableInfo.product.productId)
            {
                Singleton<DualDanTurntableMgr>.Instance.ReqDualDanTurntableInfo(0);
            }
        }

        private void OnbtnVideoClicked()
        {
            if (isPlaying || !ui_btn_continue.gameObject.activeSelf)
            {
                GameCommon.ShowTips("请等待转盘结束");
            }
            else
            {
                corVideo = StartCoroutine(PlayVideo());
            }
        }

        /// <summary>
        /// Silences background audio and voices, plays onto a new render texture and shows Skip
        /// after 3 s. After the clip's length, it runs the same cleanup as Skip.
        /// </summary>
        private IEnumerator PlayVideo()
        {
            SoundMgr.Instance.MuteBgAudio();
            SoundMgr.Instance.StopAllVoice();
            SetVideoData();
            videoPlayer.Play();
            GameObjectEx.SetActiveEx(videoMask, true);
            videoRt.color = Color.white;
            Timer.DelayCallBack(3, (objects) =>
            {
                GameObjectEx.SetActiveEx(btnSkipVideo.gameObject, true);
            });
            // videoPlayer.length is read once, at this point.
            yield return new WaitForSeconds((float) videoPlayer.length);
            OnbtnSkipVideoClicked();
        }

        /// <summary>
        /// Each call takes a new 1280x720 temporary texture; the matching release is in
        /// OnbtnSkipVideoClicked.
        /// </summary>
        private void SetVideoData()
        {
            renderTexture = RenderTexture.GetTemporary(1280, 720);
            videoPlayer.targetTexture = renderTexture;
            videoRt.texture = renderTexture;
        }

        /// <summary>
        /// Shared cleanup for Skip and for the natural end. It stops the waiting coroutine so the
        /// cleanup does not run twice, hides the overlay, stops playback, returns the texture and
        /// restores background audio.
        /// </summary>
        private void OnbtnSkipVideoClicked()
        {
            if (corVideo != null)
            {
                StopCoroutine(corVideo);
            }
            GameObjectEx.SetActiveEx(videoMask, false);
            GameObjectEx.SetActiveEx(btnSkipVideo.gameObject, false);
            videoRt.color = Color.clear;
            videoRt.texture = null;
            videoPlayer.Stop();
            RenderTexture.ReleaseTemporary(renderTexture);
            SoundMgr.Instance.OpenBgAudio();
        }

        private void ScreenAdjust()
        {
            // Scales both halves by aspect ratio. For example, 1920x1080 (1.78) gives 0.8,
            // 2340x1080 (about 2.17) gives 0.9, and 2.38 or wider gives 1.
            float scale = Screen.width * 1f / Screen.height;
            if (scale < 1.85f)
            {
                ui_right.localScale = new Vector3(0.8f, 0.8f, 1);
                ui_left.localScale = new Vector3(0.8f, 0.8f, 1);
            }
            else if (scale < 2.38f)
            {
                ui_right.localScale = new Vector3(0.9f, 0.9f, 1);
                ui_left.localScale = new Vector3(0.9f, 0.9f, 1);
            }
            else
            {
                ui_right.localScale = Vector3.one;
                ui_left.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Wrapper for one wheel slot. It shows either a chip view (gold) or a character view
        /// (select) whose background depends on the character's group.
        /// </summary>
        public class TurntableItem
        {
            private static string imgBg = "Extend/Minigame/XishenZP/Atlas/pack/festival_zp_turntable_{0}.png";
            private Image picObj;
            private Image pic;
            private Text picValue1;
            private Text picValue2;
            private Image gold;
            private Text goldValue;

            public TurntableItem(Transform res)
            {
                picObj = res.Find("select").GetComponent<Image>();
                pic = res.Find("select/Image").GetComponent<Image>();
                picValue1 = res.Find("select/Text").GetComponent<Text>();
                picValue2 = res.Find("select/Text_1").GetComponent<Text>();
                gold = res.Find("gold").GetComponent<Image>();
                goldValue = res.Find("gold/Text").GetComponent<Text>();
            }

            /// <summary>
            /// The same text goes to both character-view labels and the chip label, so switching
            /// views needs no new text.
            /// </summary>
            public void SetValue(string chip)
            {
                picValue1.text = chip;
                picValue2.text = chip;
                goldValue.text = chip;
            }

            /// <summary>
            /// value 0 shows the chip view and value &gt; 0 the character view; a negative value
            /// hides both. The group (value-1)/5 picks the background and label: value 12 gives
            /// group 2 with Text_1, value 16 gives group 3 with Text.
            /// </summary>
            public void SetIcon(int value, string @char)
            {
                GameObjectEx.SetActiveEx(gold.gameObject, value == 0);
                GameObjectEx.SetActiveEx(picObj.gameObject, value > 0);
                if (value > 0)
                {
                    int color = (value - 1) / 5;
                    GameCommon.LoadImage(picObj, string.Format(imgBg, color)); //花纹底色
                    GameObjectEx.SetActiveEx(picValue1.gameObject, color == 3);
                    GameObjectEx.SetActiveEx(picValue2.gameObject, color < 3);

                    GameCommon.LoadImage(pic, "Extend/Minigame/XishenZP/Atlas/pack/" + @char + ".png"); //对联文字
                }
            }
        }

        /// <summary>
        /// Wrapper for one couplet slot: the lit character (Char) or the slot's reward (Coin).
        /// </summary>
        public class CoupletItem
        {
            private GameObject obj;

            private GameObject item;
            private GameObject itemLight;
            private Image itemIcon;
            private GameObject effDianliang;

            private GameObject coin;
            private Image coinIcon;
            private Text coinCount;

            private string roleId = "item:17076";

            public CoupletItem(Transform res)
            {
                obj = res.gameObject;
                item = res.Find("Char").gameObject;
                // itemLight and effDianliang refer to the same node, which SetEffDianliangActive
                // toggles.
                itemLight = res.Find("Char/eff_dianliang").gameObject;
                itemIcon = res.Find("Char/icon").GetComponent<Image>();
                effDianliang = res.Find("Char/eff_dianliang").gameObject;

                coin = res.Find("Coin").gameObject;
                coinIcon = res.Find("Coin/icon").GetComponent<Image>();
                coinCount = res.Find("Coin/coin_count").GetComponent<Text>();
            }

            /// <summary>
            /// 1 shows the character and 0 the reward; any other value hides both.
            /// </summary>
            public void SetState(int state)
            {
                GameObjectEx.SetActiveEx(item.gameObject, state == 1);
                GameObjectEx.SetActiveEx(coin.gameObject, state == 0);
            }

            public void SetValue(string coin)
            {
                coinCount.text = coin;
            }

            public void SetChar(string @char)
            {
                GameCommon.LoadImage(itemIcon, "Extend/Minigame/XishenZP/Atlas/pack/" + @char + ".png", ImageSizeType.None, null, false);
            }

            /// <summary>
            /// true shows the role item's icon, as used for a non-chip grand prize on the last
            /// slot; false shows the chip icon.
            /// </summary>
            public void SetCoin(bool isRole)
            {
                if (isRole)
                {
                    GameCommon.LoadImageByItemId(coinIcon, "item", roleId, "imagePath", null, ImageSizeType.None, false);
                }
                else
                {
                    GameCommon.LoadImageByItemId(coinIcon, "item", "user:chip", "imagePath", null, ImageSizeType.None, false);
                }
            }

            /// <summary>
            /// World position, used by FlyIcon as the flight target.
            /// </summary>
            public Vector3 GetPosition()
            {
                return obj.transform.position;
            }

            public void SetEffDianliangActive(bool active)
            {
                GameObjectEx.SetActiveEx(effDianliang, active);
            }
        }
    }
}
