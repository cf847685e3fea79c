/*
 * Runs a pachinko-style marble minigame screen: a fire button asks the server for a draw, and the
 * draw response is parsed into one marble per result entry. Each marble then follows a
 * pre-recorded path from a JSON config, moving one point per FixedUpdate. Path points tagged with
 * a block index flash pegs, or report hits on the three milestone targets to the server, and hit
 * responses animate their progress bars. When the last marble lands, the screen shakes and zooms
 * back, the buttons are unlocked, and the collected rewards open in a separate window. Shared
 * state in ActivityBalinkoMgr (marblesInfo, marblesDraw, marblesHit) carries data between the
 * requests and the event handlers registered in OnAddListener.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// View controller for the marble screen; isRunning guards every button that could start a
    /// second draw or leave the screen while marbles are in flight.
    /// </summary>
    public class UIBalinkoView : UIBaseView
    {
        private Transform ui_bg;
        private GameObject ui_ball_node;
        private GameObject ui_eff_deng_r_n;
        private GameObject ui_ball_normal;
        private GameObject ui_ball_normal_h;
        private Text ui_glod_num_r;
        private UISoundButton ui_btn_add;
        private UISoundButton ui_btn_all;
        private GameObject ui_btn_node;
        private UISoundButton ui_btn_height;
        private GameObject ui_red_dot_h;
        private UISoundButton ui_btn_normal;
        private GameObject ui_red_dot_n;
        private GameObject ui_eff_deng_r_h;
        private GameObject ui_icon_all;
        private UISoundButton ui_zhanling;
        private GameObject ui_fortune_tips;
        private Text ui_fortune_tips_des;
        private UISoundButton ui_btn_zhanling;
        private UISoundButton ui_btn_rank;
        private GameObject ui_red_dot;
        private GameObject ui_eff_deng_l_n;
        private GameObject ui_eff_deng_l_h;
        private GameObject ui_center;
        private UISoundButton ui_turn_table;
        private Text ui_turn_table_count;
        private GameObject ui_btn_group;
        private GameObject ui_jiantou_h;
        private GameObject ui_jiantou;
        private Text ui_time;
        private UISoundButton ui_btn_close;
        private UISoundButton ui_btn_help;
        /// <summary>
        /// Resource path of the JSON whose keys are "cannon_hole" strings and whose values are
        /// lists of encoded marble paths; read once by LoadConfig.
        /// </summary>
        private string configPath = "Extend/Minigame/Balinko/Config/path_str.json";
        /// <summary>
        /// Key "c_h" (zero-based cannon index, hole number) maps to every recorded path for that
        /// pair; it stays empty until the async load in LoadConfig finishes, and the fire handlers
        /// refuse to draw while it is empty.
        /// </summary>
        Dictionary<string, List<List<Vector4>>> ballPaths = new Dictionary<string, List<List<Vector4>>>();
        /// <summary>
        /// Selects the high-level mode: it chooses animator roots, arrows, tip text, the request
        /// level and whether GetBallRewards returns data; it starts true.
        /// </summary>
        private bool isHeight = true;
        /// <summary>
        /// True from a non-empty draw response until 1.3 s after the last marble lands (0.8 s flash
        /// plus 0.5 s end delay).
        /// </summary>
        private bool isRunning;
        /// <summary>
        /// Set when a draw returns more than one result entry, which switches the ordinary peg hit
        /// sound in PlayHit.
        /// </summary>
        private bool audioHit;
        private GameObject ball;
        private Animator aniRoot;
        /// <summary>
        /// The next four lists are kept index-aligned per marble in flight: the instance, its next
        /// path point, its path, and the hole it will land in.
        /// </summary>
        private List<GameObject> lisBall = new List<GameObject>();
        private List<int> lisBallIndex = new List<int>();
        private List<List<Vector4>> lisBallPath = new List<List<Vector4>>();
        /// <summary>
        /// Filled for a whole draw before the marbles are spawned one by one, and shrunk only when
        /// a marble lands, so its Count is the number of marbles not yet landed.
        /// </summary>
        private List<int> lisRewardIndex = new List<int>();
        /// <summary>
        /// Draw rewards plus any rewards from milestone hits, merged by itemId in AddRewards and
        /// handed to the reward window after the last landing.
        /// </summary>
        private List<RewardItem> lisReward = new List<RewardItem>();

        /// <summary>
        /// Per milestone target (left, right, mid): the bool stops further hit requests once
        /// pending ones would already fill the bar, and the count is the number of requests sent
        /// but not yet answered by ReceiveHit.
        /// </summary>
        private bool isFishLeft;
        private int isFishLeftCount;
        private bool isFishRight;
        private int isFishRightCount;
        private bool isFishMid;
        private int isFishMidCount;
        List<CannonItem> cannonItems = new List<CannonItem>();
        List<BallItem> ballItems = new List<BallItem>();
        List<FireItem> fireItems = new List<FireItem>();

        /// <summary>
        /// Wraps one of the nine bottom holes, with its glow, rainbow icon effect, muzzle objects
        /// and the number text shown under it.
        /// </summary>
        public class CannonItem
        {
            GameObject objCannon;
            GameObject objCannonH;
            GameObject effFlash;
            GameObject objIcon;
            GameObject effCaiqiu;
            GameObject objMuzzle;
            GameObject objMuzzleH;
            Text txtNum;

            /// <summary>
            /// Expects fixed child names under the cannon ("glow_flash", "icon",
            /// "icon/eff_balinko_caiqiu") and a first child on both cannon and muzzle; a missing
            /// child throws here.
            /// </summary>
            public CannonItem(Transform cannon, Transform muzzle, Transform text)
            {
                objCannon = cannon.gameObject;
                objCannonH = cannon.GetChild(0).gameObject;
                effFlash = cannon.Find("glow_flash").gameObject;
                objIcon = cannon.Find("icon").gameObject;
                effCaiqiu = cannon.Find("icon/eff_balinko_caiqiu").gameObject;
                objMuzzle = muzzle.gameObject;
                objMuzzleH = muzzle.GetChild(0).gameObject;
                txtNum = text.GetComponent<Text>();
            }

            public void SetHoleData(long count)
            {
                // Formats the hole value from pHoleData through the shared long-to-display
                // converter.
                txtNum.text = GameCommon.ConvertLongNum2DisplayStr(count);
            }

            /// <summary>
            /// Shows the rainbow effect for one second, then hides it again through the shared
            /// timer.
            /// </summary>
            public void PlayXuanCai()
            {
                effCaiqiu.SetActiveEx(true);
                Timer.DelayCallBack(1f, _ =>
                {
                    effCaiqiu.SetActiveEx(false);
                });
            }

            /// <summary>
            /// Flashes the hole glow for 0.8 s and only then runs the callback, so any code chained
            /// on a landing waits for this flash.
            /// </summary>
            public void PlayBallEnterAni(Action callback = null)
            {
                effFlash.SetActiveEx(true);
                Timer.DelayCallBack(0.8f, _ =>
                {
                    effFlash.SetActiveEx(false);
                    callback?.Invoke();
                });
            }
        }

        /// <summary>
        /// Wraps one of the 38 peg or target balls; only some of them have the progress,
        /// reward-icon and turntable children, so those lookups use ?. and may leave fields null.
        /// </summary>
        public class BallItem
        {
            GameObject objBall;
            GameObject effFlash;
            Image imgProgress;
            GameObject effJiangli;
            Image imgGear;
            Image imgIcon;
            Text txtNum;
            GameObject objTurntable;

            public BallItem(Transform item)
            {
                objBall = item.gameObject;
                effFlash = item.GetChild(0).gameObject;
                // Null for plain pegs; PlayProgressAni checks this field and does nothing when it
                // is missing.
                imgProgress = item.Find("Image/progress")?.GetComponent<Image>();
                effJiangli = item.Find("eff_danzhu_jiangli")?.gameObject;
                imgGear = item.Find("Image/Image")?.GetComponent<Image>();
                imgIcon = item.Find("Image/icon")?.GetComponent<Image>();
                txtNum = item.Find("Image/icon/Text")?.GetComponent<Text>();
                // Only the ball that holds the turntable button has this child; the animations
                // below scale it together with the reward icon.
                objTurntable = item.Find("ui_turn_table")?.gameObject;
            }

            public void SetFlash(bool active)
            {
                effFlash.SetActiveEx(active);
            }

            public void SetRewards(string itemId, long count)
            {
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath", null);
                txtNum.text = count.ToString();
            }

            /// <summary>
            /// Shows the gear instead of the reward icon when the bar is full; otherwise shows the
            /// icon and fills the bar proportionally, e.g. process 2 of max_p 5 gives 0.4.
            /// </summary>
            public void SetProcess(int process, int max_p)
            {
                // Equal values take this branch, so max_p 0 with process 0 never reaches the
                // division below.
                if (process == max_p)
                {
                    imgIcon.gameObject.SetActiveEx(false);
                    imgGear.gameObject.SetActiveEx(true);
                }
                else
                {
                    imgGear.gameObject.SetActiveEx(false);
                    imgIcon.gameObject.SetActiveEx(true);
                    imgProgress.fillAmount = process * 1f / max_p;
                }
            }

            /// <summary>
            /// Plays a milestone hit: fill the bar to val, reset it to empty on completion, pop the
            /// reward icon, swap in the refreshed reward, settle the icon back to scale 1, and then
            /// call complete. callback runs in the middle of the sequence, before the icon is
            /// rebuilt.
            /// </summary>
            public void PlayProgressAni(float val, bool max, List<RewardItem> refresh, Action callback, Action complete)
            {
                if (imgProgress)
                {
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(imgProgress.DOFillAmount(val, 0.2f));
                    // When the milestone is reached, the bar is snapped back to zero right after
                    // reaching val, so the next cycle starts from empty.
                    if (max)
                    {
                        sequence.Append(imgProgress.DOFillAmount(0, 0));
                    }
                    sequence.AppendCallback(() =>
                    {
                        effJiangli.SetActiveEx(true);
                    });
                    sequence.Append(imgIcon.transform.DOScale(1.5f, 0.2f));//里程碑奖励
                    sequence.AppendInterval(0.5f);
                    // These two scale-downs are started directly and not appended, so they begin
                    // at once, in parallel with the sequence.
                    imgIcon.transform.DOScale(0f, 0.4f);
                    objTurntable?.transform.DOScale(0f, 0.4f);
                    // callback updates the stored reward list; the icon is then reset from
                    // refresh[0] so it matches the next milestone reward.
                    sequence.AppendCallback(() =>
                    {
                        callback?.Invoke();
                        if (refresh != null && refresh.Count > 0)
                        {
                            SetRewards(refresh[0].itemId, refresh[0].count);
                        }
                        effJiangli.SetActiveEx(false);
                    });
                    sequence.Append(imgIcon.transform.DOScale(1.1f, 0.3f));//重新设置奖励图标并调整大小
                    if (objTurntable)
                    {
                        sequence.Join(objTurntable.transform.DOScale(1.1f, 0.3f));
                    }
                    sequence.Append(imgIcon.transform.DOScale(1f, 0.1f));
                    if (objTurntable)
                    {
                        sequence.Join(objTurntable.transform.DOScale(1f, 0.1f));
                    }
                    // complete is where the view clears the per-target lock, so another hit
                    // request can be sent only after this whole animation.
                    sequence.OnComplete(() =>
                    {
                        complete?.Invoke();
                    });
                }
            }
        }

        /// <summary>
        /// Wraps one fire button with normal (icon) and high-level (icon_h) variants of the same
        /// icon, image and text, kept in step by the setters below.
        /// </summary>
        public class FireItem
        {
            public Action onClick;

            UISoundButton btnFire;
            GameObject objIconH;
            Animator aniRootH;
            Image imgIconH;
            Text txtIconH;
            GameObject objIcon;
            Animator aniRoot;
            Image imgIcon;
            Text txtIcon;

            /// <summary>
            /// Every child path is required; a missing one throws here. The click is forwarded
            /// through onClick so the view can bind the button's index.
            /// </summary>
            public FireItem(Transform item)
            {
                btnFire = item.GetComponent<UISoundButton>();
                objIconH = item.Find("icon_h").gameObject;
                aniRootH = item.Find("icon_h/root").GetComponent<Animator>();
                imgIconH = item.Find("icon_h/root/Image").GetComponent<Image>();
                txtIconH = item.Find("icon_h/root/Text").GetComponent<Text>();
                objIcon = item.Find("icon").gameObject;
                aniRoot = item.Find("icon/root").GetComponent<Animator>();
                imgIcon = item.Find("icon/root/Image").GetComponent<Image>();
                txtIcon = item.Find("icon/root/Text").GetComponent<Text>();
                btnFire.AddListener(OnClick, true, true);
            }

            public bool Interactable
            {
                get { return btnFire.interactable; }
                set { btnFire.interactable = value; }
            }

            /// <summary>
            /// Plays the named animator state only on the variant that matches the current mode.
            /// </summary>
            public void PlayAni(string name, bool isHeight)
            {
                if (isHeight)
                {
                    aniRootH.Play(name);
                }
                else
                {
                    aniRoot.Play(name);
                }
            }

            public void SetText(string text)
            {
                txtIcon.text = text;
                txtIconH.text = text;
            }

            public void SetTextActive(bool active)
            {
                txtIcon.gameObject.SetActiveEx(active);
                txtIconH.gameObject.SetActiveEx(active);
            }

            public void SetImgActive(bool active)
            {
                imgIcon.gameObject.SetActiveEx(active);
                imgIconH.gameObject.SetActiveEx(active);
            }

            private void OnClick()
            {
                onClick?.Invoke();
            }
        }

        /// <summary>
        /// Caches every widget by hierarchy path; Awake reads these fields, so it depends on this
        /// lookup having run first.
        /// </summary>
        public override void initView()
        {
            base.initView();
            ui_bg = transform.Find("bg");
            ui_ball_node = transform.Find("bg/anchor/normal/bottom/ui_ball_node").gameObject;
            ui_eff_deng_r_n = transform.Find("bg/anchor/normal/right/ui_eff_deng_r_n").gameObject;
            ui_ball_normal = transform.Find("bg/anchor/normal/right/Image_bg/ui_ball_normal").gameObject;
            ui_ball_normal_h = transform.Find("bg/anchor/normal/right/Image_bg/ui_ball_normal_h").gameObject;
            ui_glod_num_r = transform.Find("bg/anchor/normal/right/Image_bg/ui_glod_num_r").GetComponent<Text>();
            ui_btn_add = transform.Find("bg/anchor/normal/right/Image_bg/ui_btn_add").GetComponent<UISoundButton>();
            ui_btn_all = transform.Find("bg/anchor/normal/right/Image_bg/ui_btn_all").GetComponent<UISoundButton>();
            ui_btn_node = transform.Find("bg/anchor/normal/right/Image_bg/ui_btn_node").gameObject;
            ui_btn_height = transform.Find("bg/anchor/normal/right/Image_bg/ui_btn_node/ui_btn_height").GetComponent<UISoundButton>();
            ui_red_dot_h = transform.Find("bg/anchor/normal/right/Image_bg/ui_btn_node/ui_btn_height/ui_red_dot_h").gameObject;
            ui_btn_normal = transform.Find("bg/anchor/normal/right/Image_bg/ui_btn_node/ui_btn_normal").GetComponent<UISoundButton>();
            ui_red_dot_n = transform.Find("bg/anchor/normal/right/Image_bg/ui_btn_node/ui_btn_normal/ui_red_dot_n").gameObject;
            ui_eff_deng_r_h = transform.Find("bg/anchor/normal/right/ui_eff_deng_r_h").gameObject;
            ui_icon_all = transform.Find("bg/anchor/normal/left/ui_icon_all").gameObject;
            ui_zhanling = transform.Find("bg/anchor/normal/left/ui_icon_all/ui_zhanling").GetComponent<UISoundButton>();
            ui_fortune_tips = transform.Find("bg/anchor/normal/left/ui_icon_all/ui_zhanling/ui_fortune_tips").gameObject;
            ui_fortune_tips_des = transform.Find("bg/anchor/normal/left/ui_icon_all/ui_zhanling/ui_fortune_tips/Image/ui_fortune_tips_des").GetComponent<Text>();
            ui_btn_zhanling = transform.Find("bg/anchor/normal/left/ui_icon_all/ui_zhanling/ui_fortune_tips/Image/ui_btn_zhanling").GetComponent<UISoundButton>();
            ui_btn_rank = transform.Find("bg/anchor/normal/left/ui_icon_all/ui_btn_rank").GetComponent<UISoundButton>();
            ui_red_dot = transform.Find("bg/anchor/normal/left/ui_icon_all/ui_red_dot").gameObject;
            ui_eff_deng_l_n = transform.Find("bg/anchor/normal/left/ui_eff_deng_l_n").gameObject;
            ui_eff_deng_l_h = transform.Find("bg/anchor/normal/left/ui_eff_deng_l_h").gameObject;
            ui_center = transform.Find("bg/anchor/normal/ui_center").gameObject;
            ui_turn_table = transform.Find("bg/anchor/normal/ui_center/ui_ball_38/ui_turn_table").GetComponent<UISoundButton>();
            ui_turn_table_count = transform.Find("bg/anchor/normal/ui_center/ui_ball_38/ui_turn_table/ui_turn_table_count").GetComponent<Text>();
            ui_btn_group = transform.Find("bg/anchor/normal/ui_btn_group").gameObject;
            ui_jiantou_h = transform.Find("bg/anchor/normal/ui_btn_group/ui_jiantou_h").gameObject;
            ui_jiantou = transform.Find("bg/anchor/normal/ui_btn_group/ui_jiantou").gameObject;
            ui_time = transform.Find("bg/Image/ui_time").GetComponent<Text>();
            ui_btn_close = transform.Find("top/ui_btn_close").GetComponent<UISoundButton>();
            ui_btn_help = transform.Find("top/ui_btn_help").GetComponent<UISoundButton>();
        }

        /// <summary>
        /// Builds the fixed item lists: 9 cannons, 38 balls and 5 fire buttons, named by 1-based
        /// suffixes and stored at zero-based list indices.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            // Switches the hall background animation for this screen; OnDestroy switches it back
            // to "hall".
            EventCenter.Instance.SendEvent(HallEvent.HallBgAni, "hall_danzhu");


            // Starts the async config load; until its callback finishes, ballPaths is empty and
            // both draw buttons simply return.
            LoadConfig();
            ball = ui_ball_node.transform.Find("ball_1").gameObject;
            // Hole i (1..9) becomes cannonItems[i-1]; landing code reaches it as lisRewardIndex
            // value minus one.
            for (int i = 1; i <= 9; i++)
            {
                var cannon = transform.Find($"bg/anchor/normal/bottom/ui_image_{i}_1");
                var muzzle = transform.Find($"bg/anchor/normal/bottom/ui_image_{i}");
                var txt = transform.Find($"bg/anchor/normal/bottom/text_node/ui_Text_{i}");
                var item = new CannonItem(cannon, muzzle, txt);
                cannonItems.Add(item);
            }
            // Ball i (1..38) becomes ballItems[i-1]; targets 36, 37 and 38 (left, right, mid) sit
            // at indices 35, 36 and 37.
            for (int i = 1; i <= 38; i++)
            {
                var item = transform.Find($"bg/anchor/normal/ui_center/ui_ball_{i}");
                var ballItem = new BallItem(item);
                ballItems.Add(ballItem);
            }
            // Fire button i is also the draw type sent to the server and returned in drawRet,
            // where PlayPaoAni maps it back to fireItems[type-1].
            for (int i = 1; i <= 5; i++)
            {
                var item = transform.Find($"bg/anchor/normal/ui_btn_group/ui_btn_start_{i}");
                var fireItem = new FireItem(item);
                // Copies the loop variable so each handler captures its own button number.
                int index = i;
                fireItem.onClick = () =>
                {
                    if (isRunning)
                    {
                        return;
                    }
                    if (ballPaths.Count == 0)
                    {
                        return;
                    }
                    MarblesInfoResult info = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
                    // With no colorful marbles left, the shop opens with quantity 1 instead of
                    // sending a draw.
                    if (info.colorfulBallCount == 0)
                    {
                        OpenShopView(1);
                        return;
                    }
                    // Only sends the request; the animation starts when the MarblesDrawSend event
                    // calls PlayStart.
                    Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesDraw(index);
                };
                fireItems.Add(fireItem);
            }
            ui_btn_close.AddListener(OnbtnCloseClicked);
            ui_btn_add.AddListener(OnbtnAddClicked);
            ui_btn_all.AddListener(OnbtnAllClicked);
            ui_btn_help.AddListener(OnbtnHelpClicked);
            ui_zhanling.AddListener(OnbtnZhanlingClicked);
            ui_btn_zhanling.AddListener(OnbtnZhanlingClicked);
            ui_btn_rank.AddListener(OnbtnRankClicked);
            ui_turn_table.AddListener(OnbtnTurntableClicked);
            aniRoot = GetComponent<Animator>();
        }

        /// <summary>
        /// Starts the countdown text from remainTimes and refreshes counts and targets from
        /// marblesInfo each time the view is enabled.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            StartCoroutine(GameCommon.IELeftTimeCountdown(ui_time, Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.remainTimes, "剩余时间："));
            UpdateBallCount();
            UpdateBall();
            // Intro state on the view's own Animator, cached in Awake.
            aniRoot.Play("majiang_balinko_h");
        }

        /// <summary>
        /// Each registration here has a matching Unregister in OnRemoveListener; a handler added
        /// here without one stays subscribed to the global EventCenter.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(ActivityEvent.MarblesDrawSend, PlayStart);
            EventCenter.Instance.Register(ActivityEvent.MarblesRewardClose, OnBackFromShowRewards);
            EventCenter.Instance.Register(EventEnum.MarblesClose, OnBackFromTurntable);
            EventCenter.Instance.Register(ActivityEvent.MarblesRewardHit, UpdateBallCount);
            EventCenter.Instance.Register(ActivityEvent.MarblesHitRes, ReceiveHit);
            EventCenter.Instance.Register(EventId.HallPositionChanged, OnBuySuccess);
            EventCenter.Instance.Register(EventId.GameResumeApp, UpdateStateFromBackground);
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(ActivityEvent.MarblesDrawSend, PlayStart);
            EventCenter.Instance.Unregister(ActivityEvent.MarblesRewardClose, OnBackFromShowRewards);
            EventCenter.Instance.Unregister(EventEnum.MarblesClose, OnBackFromTurntable);
            EventCenter.Instance.Unregister(ActivityEvent.MarblesRewardHit, UpdateBallCount);
            EventCenter.Instance.Unregister(ActivityEvent.MarblesHitRes, ReceiveHit);
            EventCenter.Instance.Unregister(EventId.HallPositionChanged, OnBuySuccess);
            EventCenter.Instance.Unregister(EventId.GameResumeApp, UpdateStateFromBackground);
        }

        /// <summary>
        /// Restores the hall background changed in Awake.
        /// </summary>
        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(HallEvent.HallBgAni, "hall");
        }

        /// <summary>
        /// Moves marbles along their paths by one point per physics step, lands those that have run
        /// out of points, and then fires block hits for the point each remaining marble is heading
        /// to.
        /// </summary>
        void FixedUpdate()
        {
            if (lisBall.Count == 0)
            {
                return;
            }
            // Iterates from the end so RemoveAt on the current marble leaves the indices of those
            // not yet visited unchanged.
            for (int i = lisBall.Count - 1; i >= 0; i--)
            {
                // Starts at 1 (CreateBall), so index - 1 is always a valid previous point.
                var index = lisBallIndex[i];
                if (lisBallPath[i].Count > index)
                {
                    Vector4 from = lisBallPath[i][index];
                    Vector4 to = lisBallPath[i][index - 1];
                    // The marble is placed halfway between the previous and current points. E.g. a
                    // 4-point path is drawn at mid(p0,p1), mid(p1,p2), mid(p2,p3), and the marble
                    // lands on the fourth step when index reaches 4.
                    Vector3 pos = Vector3.Lerp(new Vector3(from.x, from.y, 0), new Vector3(to.x, to.y, 0), 0.5f);
                    lisBall[i].transform.localPosition = pos;
                    lisBallIndex[i]++;
                }
                else
                {
                    // The three path lists drop this marble now, but lisRewardIndex[i] is still
                    // read below and removed only after the landing callbacks are set up.
                    Destroy(lisBall[i]);
                    lisBall.RemoveAt(i);
                    lisBallIndex.RemoveAt(i);
                    lisBallPath.RemoveAt(i);
                    //播放炮筒闪电、砰的动画
                    PlayXuanCai(lisRewardIndex[i] - 1);
                    SoundMgr.Instance.PlayVoice("balinko_ok");
                    // Decided now, at landing. Only the flash of the last ball of the draw opens
                    // the reward window.
                    bool isLast = lisRewardIndex.Count == 1;
                    // Everything after a landing waits for the 0.8 s hole flash: the lights switch
                    // to high and, for the last marble, the end sequence runs.
                    PlayBallEnterAni(lisRewardIndex[i] - 1, () =>
                    {
                        PlayLight("height");
                        if (isLast)
                        {
                            PlayEndAni(() =>
                            {
                                PlayLight("normal");
                                isRunning = false;
                                if (lisReward.Count > 0)
                                {
                                    UIBalinkoShowRewardsView.ViewData data = new UIBalinkoShowRewardsView.ViewData();
                                    data.rewards = lisReward;
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBalinkoShowRewardsView>(null, data);
                                }
                            });
                        }
                    });
                    // Removed last because the two calls above index it with i.
                    lisRewardIndex.RemoveAt(i);
                    // When no marble is left in flight, the background zoom-out and shake runs;
                    // its 1.4 s tween unlocks the fire buttons and restores the mode arrow.
                    if (lisBall.Count == 0)
                    {
                        PlayAnition(false, () =>
                        {
                            for (int j = 0; j < fireItems.Count; j++)
                            {
                                fireItems[j].Interactable = true;
                                fireItems[j].SetImgActive(true);
                                fireItems[j].SetTextActive(false);
                            }
                            ui_jiantou.SetActiveEx(!isHeight);
                            ui_jiantou_h.SetActiveEx(isHeight);
                        });
                    }
                }
            }

            // Runs after the move loop, so index already points at the next point; with the shown
            // indexing, the w values of the first two path points are never read.
            for (int i = lisBall.Count - 1; i >= 0; i--)
            {
                int index = lisBallIndex[i];
                if (lisBallPath[i].Count > index)
                {
                    // w holds the block index parsed from the config; 0 means no block at this
                    // point.
                    if (lisBallPath[i][index].w != 0)
                    {
                        PlayHit((int)lisBallPath[i][index].w);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the draw response. With an empty reward list, isRunning is not set and no
        /// balls are launched.
        /// </summary>
        private void PlayStart()
        {
            // Reads the response that the manager stored before raising MarblesDrawSend.
            MarblesDrawResult marblesDraw = Singleton<ActivityBalinkoMgr>.Instance.marblesDraw;
            // When rewards are present, the UpdateBallCount call in HandlePropConsume shows this
            // text again, so it stays hidden only for an empty reward list.
            ui_turn_table_count.gameObject.SetActiveEx(false);
            if (marblesDraw.rewards.Count > 0)
            {
                isRunning = true;
                for (int i = 0; i < fireItems.Count; i++)
                {
                    fireItems[i].Interactable = false;
                    fireItems[i].SetImgActive(false);
                    fireItems[i].SetTextActive(true);
                }
                ui_jiantou_h.SetActiveEx(false);
                ui_jiantou.SetActiveEx(false);
                HandlePropConsume();
            }
        }
        /// <summary>
        /// Applies a draw response: zooms in, syncs counts, stores rewards and schedules one marble
        /// launch per drawRet entry, 0.2 s apart.
        /// </summary>
        private void HandlePropConsume()
        {
            MarblesInfoResult marblesInfo = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;


            MarblesDrawResult marblesDraw = Singleton<ActivityBalinkoMgr>.Instance.marblesDraw;
            //抽奖前先设置转盘动画,抽奖返回奖品现数据然后动画
            PlayAnition(true);
            // Copies the post-draw marble count and battle state into the shared info before
            // UpdateBallCount reads them.
            marblesInfo.colorfulBallCount = marblesDraw.colorfulBallCount;
            marblesInfo.battleState = marblesDraw.battleState;
            lisReward.Clear();
            lisReward.AddRange(marblesDraw.rewards);

            UpdateBallCount();
            ui_fortune_tips.SetActiveEx(false);

            // drawRet is "type:hole" entries joined by commas; e.g. "1:3,2:5" launches a marble
            // from fire button 1 toward hole 3 now and from button 2 toward hole 5 at 0.2 s, and
            // sets audioHit.
            var arr_ret = marblesDraw.drawRet.Split(',');
            var sequence = DOTween.Sequence();
            audioHit = false;
            if (arr_ret.Length > 1)
            {
                audioHit = true;
            }
            for (int i = 0; i < arr_ret.Length; i++)
            {
                // int.Parse throws if an entry lacks the colon or holds a non-number.
                var arr_type_hole = arr_ret[i].Split(':');
                int type = int.Parse(arr_type_hole[0]);
                int hole = int.Parse(arr_type_hole[1]);
                // All holes are queued before any marble exists, so lisRewardIndex.Count tracks
                // marbles not yet landed for the whole draw.
                lisRewardIndex.Add(hole);
                // Copies of type and hole are captured per iteration, so each delayed callback
                // gets its own pair.
                sequence.AppendCallback(() =>
                {
                    PlayPaoAni(type, hole);
                });
                sequence.AppendInterval(0.2f);
            }
        }

        /// <summary>
        /// Plays the fire animation on button type and spawns the marble in the same tick; both
        /// callbacks have no interval between them.
        /// </summary>
        private void PlayPaoAni(int type, int hole)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() =>
            {
                fireItems[type - 1].PlayAni("majiang_balinko_fashepao_fire", isHeight);
            });
            sequence.AppendCallback(() =>
            {
                CreateBall(type - 1, hole);
                SoundMgr.Instance.PlayVoice("balinko_start");
            });
        }

        /// <summary>
        /// Refreshes the marble counter, the turntable count, the battle-pass tips and the mode
        /// buttons from marblesInfo; it is also the MarblesRewardHit handler.
        /// </summary>
        private void UpdateBallCount()
        {
            MarblesInfoResult marblesInfo = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            ui_glod_num_r.text = GameCommon.ConvertLongNum2DisplayStr(marblesInfo.colorfulBallCount);
            ui_turn_table_count.gameObject.SetActiveEx(true);
            ui_turn_table_count.text = "次数：" + GameCommon.ConvertLongNum2DisplayStr(marblesInfo.turn);
            RefreshZhanlingTips();
            UpdateBtn();
        }

        /// <summary>
        /// Both indicators are hidden first, so each battleState branch only turns on what it
        /// needs.
        /// </summary>
        private void RefreshZhanlingTips()
        {
            MarblesInfoResult marblesInfo = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            ui_red_dot.SetActiveEx(false);
            ui_fortune_tips.SetActiveEx(false);
            // -1 shows neither the red dot nor the tips.
            if (marblesInfo.battleState == -1)
            {
                ui_fortune_tips.SetActiveEx(false);
                return;
            }
            if (marblesInfo.battleState == 0)
            {
                ui_red_dot.SetActiveEx(true);
                ui_fortune_tips.SetActiveEx(false);
            }
            else if (marblesInfo.battleState > 0)
            {
                // A positive battleState is the number of marbles still needed; only the
                // description text is updated here, and the tips object stays as set above.
                if (isHeight)
                {
                    ui_fortune_tips_des.text = $"再使用<color=yellow><size=30>{GameCommon.ConvertLongNum2DisplayStr(marblesInfo.battleState)}</size></color>个炫彩弹珠即可领取奖励";
                }
                else
                {
                    ui_fortune_tips_des.text = $"再使用<color=yellow><size=30>{GameCommon.ConvertLongNum2DisplayStr(marblesInfo.battleState)}</size></color>个普通弹珠即可领取奖励";
                }
            }
        }

        /// <summary>
        /// Shows the button for the other mode; isHeight true shows the normal button.
        /// </summary>
        private void UpdateBtn()
        {
            MarblesInfoResult marblesInfo = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            ui_btn_height.gameObject.SetActiveEx(!isHeight);
            ui_btn_normal.gameObject.SetActiveEx(isHeight);
            ui_red_dot_h.SetActiveEx(false);
            ui_red_dot_n.SetActiveEx(false);
            // Only the high-mode red dot reacts to the count; the normal one is always hidden
            // here.
            if (marblesInfo.colorfulBallCount > 0)
            {
                ui_red_dot_h.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Fills the nine hole values and the three milestone targets from marblesInfo.
        /// </summary>
        private void UpdateBall()
        {
            MarblesInfoResult marblesInfo = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            for (int i = 0; i < cannonItems.Count; i++)
            {
                // pHoleData needs at least nine entries, one per cannon.
                cannonItems[i].SetHoleData(marblesInfo.pHoleData[i]);
            }
            // Left and right also get their current reward icon from rewards[0]; mid gets only its
            // progress.
            var left = GetBallRewards("left");
            ballItems[35].SetProcess(left.process, left.max_p);
            ballItems[35].SetRewards(left.rewards[0].itemId, left.rewards[0].count);
            var right = GetBallRewards("right");
            ballItems[36].SetProcess(right.process, right.max_p);
            ballItems[36].SetRewards(right.rewards[0].itemId, right.rewards[0].count);
            var mid = GetBallRewards("mid");
            ballItems[37].SetProcess(mid.process, mid.max_p);
        }

        private void PlayXuanCai(int index)
        {
            cannonItems[index].PlayXuanCai();
        }

        private void PlayBallEnterAni(int index, Action callback)
        {
            cannonItems[index].PlayBallEnterAni(callback);
        }

        /// <summary>
        /// Hides all four lamp effects first so exactly one pair is active: "normal" for idle, any
        /// other value for high.
        /// </summary>
        private void PlayLight(string level)
        {
            ui_eff_deng_l_h.SetActiveEx(false);
            ui_eff_deng_r_h.SetActiveEx(false);
            ui_eff_deng_l_n.SetActiveEx(false);
            ui_eff_deng_r_n.SetActiveEx(false);
            if (level == "normal")
            {
                ui_eff_deng_l_n.SetActiveEx(true);
                ui_eff_deng_r_n.SetActiveEx(true);
            }
            else
            {
                ui_eff_deng_l_h.SetActiveEx(true);
                ui_eff_deng_r_h.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Waits 0.5 s before the end callback, giving the last landing flash time to show.
        /// </summary>
        private void PlayEndAni(Action callback = null)
        {
            Timer.DelayCallBack(0.5f, _ =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>
        /// flag true zooms the background from 1 to 1.11 over 1 s for the draw. false sets it to
        /// 1.1, shakes 0.3 s, waits 0.1 s and scales to 1 over 1 s before the callback, 1.4 s in
        /// total.
        /// </summary>
        private void PlayAnition(bool flag, Action callback = null)
        {
            var from = 1f;
            var to = 1.11f;
            var time = 1f;
            if (!flag)
            {
                from = 1.1f;
                to = 1f;
                time = 1f;
            }
            // The start scale is forced before tweening, so each call begins from a known value
            // whatever the previous tween left.
            ui_bg.localScale = new Vector3(from, from, from);
            Sequence sequence = DOTween.Sequence();
            if (!flag)
            {
                sequence.Append(ui_bg.DOShakePosition(0.3f, new Vector3(50, 50, 0), 20));//弹珠打入奖池抖动
                sequence.AppendInterval(0.1f);
            }
            sequence.Append(ui_bg.DOScale(to, time));
            sequence.OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
            });
        }

        /// <summary>
        /// Handles one block hit by its 1-based number from the path data: 36, 37 and 38 are the
        /// left, right and mid milestone targets, -1 is a sound-only block, and all others flash
        /// ballItems[index-1].
        /// </summary>
        private void PlayHit(int index)
        {
            // For each target, requests stop once process plus pending hits reaches max_p. E.g.
            // process 3, max_p 5: hits one and two send requests (pending 1, then 2); the third
            // sees 3 + 2 >= 5 and sets the lock.
            if (index == 36)
            {
                var mid = GetBallRewards("left");
                // While locked, hits on this target are ignored; the lock is cleared in the
                // complete callback of the progress animation started by ReceiveHit.
                if (isFishLeft == false)
                {
                    if (mid.process != mid.max_p)
                    {
                        if (mid.process + isFishLeftCount >= mid.max_p)
                        {
                            isFishLeft = true;
                        }
                        else
                        {
                            isFishLeftCount++;
                            // The one-hot arguments mark the target: left is first here, mid is
                            // second and right is third in the calls below; GetLevel adds the
                            // mode.
                            Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesHitBlock(1, 0, 0,GetLevel());
                            PlayAni(index - 1);
                            SoundMgr.Instance.PlayVoice("balinko_hit_rewards");
                        }
                    }
                }
            }
            else if (index == 37)
            {
                var mid = GetBallRewards("right");
                if (isFishRight == false)
                {
                    if (mid.process != mid.max_p)
                    {
                        if (mid.process + isFishRightCount >= mid.max_p)
                        {
                            isFishRight = true;
                        }
                        else
                        {
                            isFishRightCount++;
                            Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesHitBlock(0, 0, 1,GetLevel());
                            PlayAni(index - 1);
                            SoundMgr.Instance.PlayVoice("balinko_hit_rewards");
                        }
                    }
                }
            }
            else if (index == 38)
            {
                var mid = GetBallRewards("mid");
                if (isFishMid == false)
                {
                    if (mid.process != mid.max_p)
                    {
                        if (mid.process + isFishMidCount >= mid.max_p)
                        {
                            isFishMid = true;
                        }
                        else
                        {
                            isFishMidCount++;
                            Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesHitBlock(0, 1, 0, GetLevel());
                            PlayAni(index - 1);
                            SoundMgr.Instance.PlayVoice("balinko_hit_rewards");
                        }
                    }
                }
            }
            else if (index == -1)
            {
                // No ball flash for -1, only the sound.
                SoundMgr.Instance.PlayVoice("balinko_hit_q");
            }
            else
            {
                // Ordinary pegs use the louder strike sound when the draw fired several marbles
                // (audioHit).
                PlayAni(index - 1);
                if (audioHit)
                {
                    SoundMgr.Instance.PlayVoice("lucky_strike_flash");
                }
                else
                {
                    SoundMgr.Instance.PlayVoice("balinko_hit");
                }

            }
        }

        /// <summary>
        /// Restarts a ball's flash: off, on 0.01 s later, off again after one second, so repeated
        /// hits retrigger the effect.
        /// </summary>
        private void PlayAni(int index)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() =>
            {
                ballItems[index].SetFlash(false);
            });
            sequence.AppendInterval(0.01f);
            sequence.AppendCallback(() =>
            {
                ballItems[index].SetFlash(true);
            });
            sequence.AppendInterval(1f);
            sequence.AppendCallback(() =>
            {
                ballItems[index].SetFlash(false);
            });
        }

        /// <summary>
        /// Returns the shared pay entry for "left", "right" or "mid" only in high mode; any other
        /// key, or normal mode, gives null, and callers read .process on the result.
        /// </summary>
        private MarblesPayItem GetBallRewards(string key)
        {
            MarblesInfoResult marblesInfo = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            if (isHeight)
            {
                if (key == "left")
                {
                    return marblesInfo.pay.left;
                }
                else if (key == "right")
                {
                    return marblesInfo.pay.right;
                }
                else if (key == "mid")
                {
                    return marblesInfo.pay.mid;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Applies a hit-block response: merges any rewards, updates the mid turn count, and for
        /// each target whose process changed, stores the new values and animates its ball.
        /// </summary>
        private void ReceiveHit()
        {
            MarblesInfoResult marblesInfo = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            MarblesHitBlockResult marblesHit = Singleton<ActivityBalinkoMgr>.Instance.marblesHit;
            // Rewards from target hits join lisReward, so they appear in the window shown after
            // the last landing.
            if (marblesHit.rewards != null && marblesHit.rewards.Count > 0)
            {
                for (var i = 0; i < marblesHit.rewards.Count; i++)
                {
                    AddRewards(marblesHit.rewards[i]);
                }
            }
            // A target whose process already matches local state is skipped, so a repeated
            // response neither animates again nor lowers the pending count.
            if (marblesHit.left != null)
            {
                if (GetBallRewards("left").process != marblesHit.left.process)
                {
                    // One pending request is answered, which lets PlayHit send again once the lock
                    // clears.
                    isFishLeftCount--;
                    marblesInfo.pay.left.max_p = marblesHit.left.max_p;
                    marblesInfo.pay.left.process = marblesHit.left.process;
                    bool finish = marblesHit.left.process == marblesHit.left.max_p;
                    float val = marblesHit.left.process * 1f / marblesHit.left.max_p;
                    // Example: process 4 of max_p 5 gives val 0.8 and finish false; 5 of 5 gives
                    // 1.0, and finish resets the bar and, on completion, local process to 0.
                    ballItems[35].PlayProgressAni(val, finish, marblesHit.refresh, () =>
                    {
                        if (marblesHit.refresh != null && marblesHit.refresh.Count > 0)
                        {
                            marblesInfo.pay.left.rewards = marblesHit.refresh;
                        }
                    }, () =>
                    {
                        // Resetting to 0 only after the animation keeps PlayHit's threshold check
                        // on the full value while the bar is still shown full.
                        if (finish)
                        {
                            marblesInfo.pay.left.process = 0;
                        }
                        isFishLeft = false;
                    });
                    SoundMgr.Instance.PlayVoice("balinko_reward");
                }
            }
            // Mid also carries the turntable count; only positive values overwrite it.
            if (marblesHit.mid != null)
            {
                MarblesPayItem mid = GetBallRewards("mid");
                if (marblesHit.turn > 0)
                {
                    Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.turn = marblesHit.turn;
                    ui_turn_table_count.text = $"次数：{marblesHit.turn}";
                }
                if (mid.process != marblesHit.mid.process)
                {
                    isFishMidCount--;
                    marblesInfo.pay.mid.max_p = marblesHit.mid.max_p;
                    marblesInfo.pay.mid.process = marblesHit.mid.process;
                    bool finish = marblesHit.mid.process == marblesHit.mid.max_p;
                    float val = marblesHit.mid.process * 1f / marblesHit.mid.max_p;
                    ballItems[37].PlayProgressAni(val, finish, marblesHit.refresh, () =>
                    {
                        if (marblesHit.refresh != null && marblesHit.refresh.Count > 0)
                        {
                            marblesInfo.pay.mid.rewards = marblesHit.refresh;
                        }
                    }, () =>
                    {
                        if (finish)
                        {
                            marblesInfo.pay.mid.process = 0;
                        }
                        isFishMid = false;
                    });
                    SoundMgr.Instance.PlayVoice("balinko_reward");
                }
            }
            // Same handling as left, on ballItems[36] and the right-side fields.
            if (marblesHit.right != null)
            {
                if (GetBallRewards("right").process != marblesHit.right.process)
                {
                    isFishRightCount--;
                    marblesInfo.pay.right.max_p = marblesHit.right.max_p;
                    marblesInfo.pay.right.process = marblesHit.right.process;
                    bool finish = marblesHit.right.process == marblesHit.right.max_p;
                    float val = marblesHit.right.process * 1f / marblesHit.right.max_p;
                    ballItems[36].PlayProgressAni(val, finish, marblesHit.refresh, () =>
                    {
                        if (marblesHit.refresh != null && marblesHit.refresh.Count > 0)
                        {
                            marblesInfo.pay.right.rewards = marblesHit.refresh;
                        }
                    }, () =>
                    {
                        if (finish)
                        {
                            marblesInfo.pay.right.process = 0;
                        }
                        isFishRight = false;
                    });
                    SoundMgr.Instance.PlayVoice("balinko_reward");
                }
            }
        }

        /// <summary>
        /// Merges one reward into lisReward by itemId, adding its count to every existing entry
        /// with that id; only an unseen id is appended.
        /// </summary>
        private void AddRewards(RewardItem data)
        {
            bool isNewItem = true;
            for (int i = 0; i < this.lisReward.Count; i++)
            {
                if (this.lisReward[i].itemId == data.itemId)
                {
                    this.lisReward[i].count += data.count;
                    isNewItem = false;
                }
            }
            // Rewards with this item id also raise the colorful marble counter at once and refresh
            // the display.
            if (data.itemId == "item:19463")
            {
                Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.colorfulBallCount += (int)data.count;
                UpdateBallCount();
            }
            if (isNewItem)
            {
                this.lisReward.Add(data);
            }
        }

        /// <summary>
        /// Level code sent with hit requests: 1 in high mode, 0 otherwise.
        /// </summary>
        private int GetLevel()
        {
            if (!isHeight)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// After the reward window closes, the turntable opens automatically when turns are left.
        /// </summary>
        private void OnBackFromShowRewards()
        {
            RefreshZhanlingTips();
            if (Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.turn > 0)
            {
                OpenTurntable();
            }
        }

        private void OpenTurntable()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBalinkoTurntableView>(null, null);
        }

        /// <summary>
        /// Clears the turntable reward list once it holds exactly 8 entries, then shows the current
        /// turn count.
        /// </summary>
        private void OnBackFromTurntable()
        {
            if (Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.turn_reward_list.Count == 8)
            {
                Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.turn_reward_list.Clear();
            }
            ui_turn_table_count.text = $"次数：{Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.turn}";
        }

        /// <summary>
        /// Parses the path config asynchronously; every point is "x_y_z_w" and points are joined by
        /// '/'. E.g. "12.5_-30_0_36" gives Vector4(12.5, -30, 0, 36), and w 36 triggers a
        /// left-target hit.
        /// </summary>
        private void LoadConfig()
        {
            ResourceMgr.Instance.LoadAsync(configPath, typeof(TextAsset), (obj) =>
            {
                var jd = JsonMapper.ToObject((obj as TextAsset).text);
                foreach (var holeKey in jd.Keys)
                {
                    // Dictionary.Add throws if a key is already present, so this relies on the
                    // single call from Awake.
                    ballPaths.Add(holeKey, new List<List<Vector4>>());
                    for (var i = 0; i < jd[holeKey].Count; i++)
                    {
                        var path_list_str = jd[holeKey][i].ToString().Split('/');
                        List<Vector4> path_list = new List<Vector4>();
                        foreach (var item in path_list_str)
                        {
                            var arr = item.Split('_');
                            // The fourth field goes through int.Parse, so a fractional block value
                            // throws and stops the rest of the load.
                            path_list.Add(new Vector4(float.Parse(arr[0]), float.Parse(arr[1]), float.Parse(arr[2]), int.Parse(arr[3])));
                        }
                        ballPaths[holeKey].Add(path_list);
                    }
                }
            });
        }

        /// <summary>
        /// Spawns one marble from the ball_1 template under the ball node and appends it to the
        /// three aligned tracking lists.
        /// </summary>
        private void CreateBall(int index1, int index2)
        {
            var go = Instantiate(ball, ui_ball_node.transform);
            // The icon marks a high-mode marble.
            go.transform.Find("icon").gameObject.SetActiveEx(isHeight);
            lisBall.Add(go);
            lisBallIndex.Add(1);
            // Zero-based cannon and 1-based hole form the key, e.g. button 2 to hole 5 gives
            // "1_5"; a key missing from the config throws KeyNotFoundException.
            string key = $"{index1}_{index2}";
            // Picks one recorded path at random, so the same result can take a different route.
            int index = UnityEngine.Random.Range(0, ballPaths[key].Count);
            List<Vector4> from_path = ballPaths[key][index];
            lisBallPath.Add(from_path);
            // Starts exactly at the first point; FixedUpdate then moves it to midpoints of later
            // segments.
            go.transform.localPosition = new Vector3(from_path[0].x, from_path[0].y, 0);
            go.SetActiveEx(true);
        }

        /// <summary>
        /// Closing is blocked while marbles run; otherwise it reports the red point and closes this
        /// window.
        /// </summary>
        private void OnbtnCloseClicked()
        {
            if (isRunning)
            {
                return;
            }
            // Reports the red point under the "marblesGame" key before closing.
            RedPointMgr.Instance.SendOneRedPoint("marblesGame");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBalinkoView>(true, null);
        }

        void OnbtnAddClicked()
        {
            if (isRunning)
            {
                return;
            }
            OpenShopView(1);
        }

        /// <summary>
        /// Draw type 0 is sent for the all-in button, in place of a fire button number.
        /// </summary>
        void OnbtnAllClicked()
        {
            if (isRunning)
            {
                return;
            }
            if (ballPaths.Count == 0)
            {
                return;
            }
            // Same guards as the single fire buttons, but an empty count opens the shop with 100
            // preselected in place of 1.
            if (Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.colorfulBallCount > 0)
            {
                Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesDraw(0);
            }
            else
            {
                OpenShopView(100);
            }
        }

        void OnbtnHelpClicked()
        {
            Singleton<ActivityCollectionMgr>.Instance.OpenRuleView("marblesGame");
        }

        void OnbtnZhanlingClicked()
        {
            if (isRunning)
            {
                return;
            }
            Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesBattleRwsInfo();
        }

        void OnbtnRankClicked()
        {
            if (isRunning)
            {
                return;
            }
            Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesRankInfo();
        }

        void OnbtnTurntableClicked()
        {
            if (isRunning)
            {
                return;
            }
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBalinkoTurntableView>(null, null);
        }

        /// <summary>
        /// Registered on HallPositionChanged; a refresh is requested only when the reported product
        /// matches this game's product id.
        /// </summary>
        void OnBuySuccess(string productId)
        {
            if (productId == Singleton<ActivityBalinkoMgr>.Instance.marblesInfo.probInfoH.id)
            {
                Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesInfo();
            }
        }

        /// <summary>
        /// Builds the shop product from probInfoH and opens the purchase window with initialVal
        /// preselected.
        /// </summary>
        private void OpenShopView(int initialVal)
        {
            MarblesInfoResult info = Singleton<ActivityBalinkoMgr>.Instance.marblesInfo;
            DualDanTurntableProduct product = new DualDanTurntableProduct();
            product.productId = info.probInfoH.id;
            product.name = info.probInfoH.name;
            // price arrives as a string; int.Parse throws if it is not a whole number.
            product.price = int.Parse(info.probInfoH.price);
            product.items = info.probInfoH.items;
            product.buyType = info.probInfoH.buy_type;
            product.buyLimit = info.probInfoH.buyCountLimit;
            product.remain = info.probInfoH.rBuyCount;
            UIFestivalZPBuyViewData data = new UIFestivalZPBuyViewData();
            data.initialVal = initialVal;
            data.product = product;
            data.title = $"购买{"状元闹钟"}，可获赠{"炫彩弹珠"}";
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFestivalZPBuy>(null, data);
        }

        /// <summary>
        /// Registered on GameResumeApp; re-requests marble info after the app returns to the
        /// foreground.
        /// </summary>
        private void UpdateStateFromBackground()
        {
            Singleton<ActivityBalinkoMgr>.Instance.ReqMarblesInfo();
            QDebug.Log($"切回前台，刷新弹珠界面");
        }
    }

}
