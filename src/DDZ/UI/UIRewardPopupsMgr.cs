/*
 * Queues reward popup requests and shows them one at a time through a single shared manager
 * instance. Each list-taking OpenWindow method packs its arguments into a UIRewardPopupsData,
 * enqueues it on showList and calls PlayShowEff. PlayShowEff does nothing while a tracked popup
 * view is open; otherwise it dequeues one entry and dispatches on its type to a playdata method.
 * That method copies the entry into the manager's public fields and then opens the matching view.
 * CloseWindowNormal and CloseWindow2 call PlayShowEff again, so closing one popup opens the next
 * queued one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// One entry shown in a reward popup. Queued requests keep references to the caller's
    /// RewardItem lists; the lists are not copied, so later changes by the caller show up in the
    /// popup.
    /// </summary>
    public class RewardItem
    {
        public string pic = "";
        public string url = "";
        public string desc = "";
        public long count = 1;
        public bool hasGot = true;
        public string itemId = "";
        public ClickRewardHandler callback;

        public int removed { get; set; } = 0;
        public int isExtra;
        public int privilegeLevel;
        public int privilegeMulti;
        public bool isSpecialRole;
        public bool isOpt;
        public bool isAdd;
        public FromRewardItem fromItem;
        public int sortId;

        public RewardItem(string itemId, string picUrl, string desc, long count, int isExtra = 0)
        {
            this.itemId = itemId;
            // An empty desc is replaced by GeneralRewardUtil.GetDescByItemId(itemId). A null desc
            // does not equal "", so it is kept as null.
            this.desc = "" == desc ? GeneralRewardUtil.GetDescByItemId(itemId) : desc;
            this.count = count;
            this.pic = picUrl;
            this.isExtra = isExtra;
        }

        /// <summary>
        /// Overloads are picked by argument types: five arguments ending in an int resolve to the
        /// first constructor's isExtra, and two trailing ints select this privilege constructor.
        /// </summary>
        public RewardItem(string itemId, string picUrl, string desc, long count, int privilegeLevel, int privilegeMulti,
            int isExtra = 0)
        {
            this.itemId = itemId;
            this.desc = "" == desc ? GeneralRewardUtil.GetDescByItemId(itemId) : desc;
            this.count = count;
            this.pic = picUrl;
            this.isExtra = isExtra;
            this.privilegeLevel = privilegeLevel;
            this.privilegeMulti = privilegeMulti;
        }

        /// <summary>
        /// Two bools after count select this constructor rather than the privilege one.
        /// </summary>
        public RewardItem(string itemId, string picUrl, string desc, long count, bool isOpt, bool isAdd,
            int isExtra = 0)
        {
            this.itemId = itemId;
            this.desc = "" == desc ? GeneralRewardUtil.GetDescByItemId(itemId) : desc;
            this.count = count;
            this.pic = picUrl;
            this.isExtra = isExtra;
            this.isOpt = isOpt;
            this.isAdd = isAdd;
        }

        /// <summary>
        /// Unlike the other constructors, this one does no description lookup, so desc keeps its ""
        /// initializer.
        /// </summary>
        public RewardItem(string itemId, long count, string pic = "", int isExtra = 0)
        {
            this.itemId = itemId;
            this.count = count;
            this.pic = pic;
            this.isExtra = isExtra;
        }

        public RewardItem()
        {
        }
    }
    public class PopupsInfo
    {
        public string rewardTip;
        public string titleBgPath;
        public string titleTextPath;
        public string rewardDesc;
        /// <summary>
        /// Stays null unless the five-argument constructor is used.
        /// </summary>
        public int? rank = null;
        public PopupsInfo(string rewardTip, string titleBgPath, string titleTextPath, string rewardDesc)
        {
            this.rewardTip = rewardTip;
            this.titleBgPath = titleBgPath;
            this.titleTextPath = titleTextPath;
            this.rewardDesc = rewardDesc;
        }
        public PopupsInfo(string rewardTip, string titleBgPath, string titleTextPath, string rewardDesc, int rank)
        {
            this.rewardTip = rewardTip;
            this.titleBgPath = titleBgPath;
            this.titleTextPath = titleTextPath;
            this.rewardDesc = rewardDesc;
            this.rank = rank;
        }
    }
    /// <summary>
    /// Holds one queued popup request until PlayShowEff dequeues it and copies its values into the
    /// manager's fields.
    /// </summary>
    public class UIRewardPopupsData
    {
        public RewardPopupsType rewardPopupsType;

        public PopupsInfo popupsInfo;

        public List<RewardItem> rewardList;
        public List<RewardItem> tomorrowRewardList;
        public RewardPopupsCallback okBtnCallback;
        public RewardPopupsCallback anBtnCallback;
        public RewardPopupsCallback wearBtnCallback;
        public string okBtnDesc = "确定";
        /// <summary>
        /// An empty or null anBtnDesc turns off the second button: the playdata methods set
        /// showAnotherBtn from it.
        /// </summary>
        public string anBtnDesc = "";
    }
    public class UIRewardPopupsMgr
    {
        private const string PATH_AS_VEDIO = "UI/Atlas/comment/button_word/video_icon_blue.png";
        private static UIRewardPopupsMgr _instance;
        /// <summary>
        /// The fields from rewardPopupsType to wearBtnCallback describe the popup being shown now.
        /// Each playdata method overwrites the ones it assigns, and fields it does not assign keep
        /// the previous popup's values.
        /// </summary>
        public RewardPopupsType rewardPopupsType;

        public PopupsInfo popupsInfo;
        public Queue<UIRewardPopupsData> showList = new Queue<UIRewardPopupsData>();
        public List<RewardItem> rewardList = new List<RewardItem>();
        public List<RewardItem> tomorrowGiftList = new List<RewardItem>();
        public string okBtnDesc = "";
        public string anotherBtnDesc = "";
        /// <summary>
        /// Written when a tip request is queued, not when it is shown, so it holds the tip of the
        /// most recently queued tip request.
        /// </summary>
        public string rewardTips = "";
        public bool showAnotherBtn;
        public RewardPopupsCallback okBtnCallback;
        public RewardPopupsCallback anotherBtnCallback;
        public RewardPopupsCallback bgBtnCallback;
        public RewardPopupsCallback wearBtnCallback; //佩戴回调
        public string okBtnLabelPath = "";
        public string anBtnLabelPath = "";
        /// <summary>
        /// Set by SetBtnLabel so that the next SilentBtnLabel call keeps the custom label paths for
        /// one popup.
        /// </summary>
        private bool btnLabelSet = false;
        /// <summary>
        /// Cleared by HideNormalWinItemBg. In this file, this flag and resizeRewardImg return to
        /// their defaults only when a request is rejected for an empty reward list.
        /// </summary>
        public bool showNormalWinItemBg = true;
        public int newCharacterAvatarId = 0;
        public string anBtnStr = "";
        public bool resizeRewardImg;

        public float resizeToWidth;
        /// <summary>
        /// The instance is created on first access, so the constructor's event registration happens
        /// once, when Instance is first read.
        /// </summary>
        public static UIRewardPopupsMgr Instance => _instance ?? (_instance = new UIRewardPopupsMgr());
        public Queue<CoinExchangeData> coinEffectShowList = new Queue<CoinExchangeData>();
        /// <summary>
        /// Role ids waiting to be shown. ShowRole removes one id for each CardReward event.
        /// </summary>
        public Queue<string> roleQueue = new Queue<string>();
        public bool shouldOpenRoleWindow = true;

        private UIRewardPopupsMgr()
        {
            // Every CardReward event sent through EventCenter after this point runs ShowRole.
            EventCenter.Instance.Register(MarketActiveEvenType.CardReward, ShowRole);
        }

        /// <summary>
        /// Custom label paths last for exactly one shown popup. For example, SetBtnLabel("a","b")
        /// sets the flag. The next playdata call finds the flag set, clears it and keeps "a"/"b".
        /// The call after that finds it clear and blanks both paths.
        /// </summary>
        private void SilentBtnLabel()
        {
            if (btnLabelSet)
            {
                btnLabelSet = false;
                return;
            }
            okBtnLabelPath = "";
            anBtnLabelPath = "";
        }

        private void ShowRole()
        {
            // If the queue is empty the event is ignored, so extra events do not throw.
            if (roleQueue.Count > 0)
            {
                GameCommon.ShowRole(roleQueue.Dequeue(), "", false);
            }
        }

        private void PlayShowEff()
        {
            var ui = MonoSingleton<DDZUIMgr>.Instance;
            // UIRewardPopupsLuckyHuntView is in this check too. UILingZuanGouReward is not: it
            // closes itself without running this again, so while it is open the next queued popup
            // can open on top of it.
            if (ui.GetWindowActive<UIRewardPopupsView>() || ui.GetWindowActive<UIRewardPopupsADSView>() || ui.GetWindowActive<UIRewardPopupsView2>() || ui.GetWindowActive<UIRewardPopupsExtendView>() || ui.GetWindowActive<UIRewardPopupsYearMonsterView>() || ui.GetWindowActive<UIRewardPopupsSiXiangView>() || ui.GetWindowActive<UIRewardPopupsLuckyHuntView>())
            {
                return;
            }
            // An empty queue makes this a no-op. That is the normal case when a close calls it
            // after the last popup.
            if (showList.Count > 0)
            {
                // The entry is removed before dispatch. If the chosen method then returns early,
                // for example during a replay, the entry is gone for good, and nothing opens until
                // the next enqueue or close calls this again.
                var data = showList.Dequeue();
                switch (data.rewardPopupsType)
                {
                    case RewardPopupsType.NORMAL:
                        OpenWindowNormalPlay(data);
                        break;
                    case RewardPopupsType.SIXIANGCONTINUOUS:
                        // A SIXIANGCONTINUOUS entry with an empty list is dropped without opening
                        // anything.
                        if (data.rewardList.Count > 0)
                        {
                            OpenWindowSiXiang(data);
                        }
                        break;
                    case RewardPopupsType.LINGZUANGOU:
                        OpenWindow0ZuanGou(data);
                        break;
                    case RewardPopupsType.NORMAL_WITH_TIPS:
                        OpenWindowNormalPlay(data);
                        break;
                    case RewardPopupsType.NORMALAD:
                        OpenWindowADSPlay(data);
                        break;
                    case RewardPopupsType.ACHIEVEMENT:
                        OpenWindowAchievementPlay(data);
                        break;
                    case RewardPopupsType.EXTEND_REWARD:
                        OpenWindowRewardExtendPlay(data);
                        break;
                    case RewardPopupsType.YEARMONSTER:
                        OpenWindowYearMonster(data);
                        break;
                    case RewardPopupsType.LUCKYHUNT:
                        OpenWindowLuckyHunt(data);
                        break;
                    case RewardPopupsType.TITLE:
                        OpenWindowTitlePlay(data);
                        break;
                    case RewardPopupsType.MATCH:
                    case RewardPopupsType.SEGMENT:
                    // These kinds are dequeued and discarded here.
                    case RewardPopupsType.LEADTOADS:
                        break;
                }
            }
        }

        /// <summary>
        /// 设置奖励框按钮文本(图片路径)
        /// </summary>
        public void SetBtnLabel(string okBtnLabelPath = "", string anBtnLabelPath = "")
        {
            // The flag makes these paths survive the SilentBtnLabel call of the next popup shown.
            // See SilentBtnLabel.
            btnLabelSet = true;
            this.okBtnLabelPath = okBtnLabelPath;
            this.anBtnLabelPath = anBtnLabelPath;
        }

        /// <summary>
        /// 隐藏normal奖励弹窗的“物品”背景
        /// </summary>
        public void HideNormalWinItemBg()
        {
            showNormalWinItemBg = false;
        }

        /// <summary>
        /// 调整奖励框奖励物品图标尺寸
        /// </summary>
        public void ResizeRewardItemImg(float toWidth = 120)
        {
            // Stays in effect for later popups until a rejected request resets resizeRewardImg.
            resizeRewardImg = true;
            resizeToWidth = toWidth;
        }
        /// <summary>
        /// Normaal类型弹框
        /// </summary>
        /// <param name="rewardList">奖励</param>
        /// <param name="okBtnCallback">点击确认（左按钮）回调</param>
        /// <param name="okBtnDesc">确认按钮文本</param>
        /// <param name="anBtnCallback">点击右按钮回调</param>
        /// <param name="anBtnDesc">右按钮文本</param>
        /// <param name="tomorrowRewardList">明日奖励列表</param>
        public void OpenWindowNormal(List<RewardItem> rewardList, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定", RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "", List<RewardItem> tomorrowRewardList = null, RewardPopupsCallback wearBtnCallback = null)
        {
            // A null or empty list queues nothing. It also resets the background and resize flags,
            // so settings made for this request do not carry over to a later one.
            if (null == rewardList || 0 == rewardList.Count)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }

            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.NORMAL,
                rewardList = rewardList,
                tomorrowRewardList = tomorrowRewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                wearBtnCallback = wearBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            // The request is queued before PlayShowEff runs. If another popup is open, it waits in
            // showList until a close triggers PlayShowEff.
            showList.Enqueue(uid);
            PlayShowEff();
        }
        /// <summary>
        /// 0元钻购奖励领取弹框
        /// </summary>
        /// <param name="rewardList">奖励物品列表</param>
        /// <param name="okBtnCallback"></param>
        /// <param name="okBtnDesc"></param>
        /// <param name="anBtnCallback"></param>
        /// <param name="anBtnDesc"></param>
        /// <param name="tomorrowRewardList"></param>
        /// <param name="wearBtnCallback"></param>
        public void OpenWindow0ZuanGou(List<RewardItem> rewardList, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定", RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "", List<RewardItem> tomorrowRewardList = null, RewardPopupsCallback wearBtnCallback = null)
        {
            // Same rejection and queueing as OpenWindowNormal, but the entry is shown in
            // UILingZuanGouReward.
            if (null == rewardList || 0 == rewardList.Count)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }

            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.LINGZUANGOU,
                rewardList = rewardList,
                tomorrowRewardList = tomorrowRewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                wearBtnCallback = wearBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }
        /// <summary>
        /// 四象转盘奖励界面
        /// </summary>
        public void OpenWindowSiXiang(List<RewardItem> rewardList, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定", RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "", List<RewardItem> tomorrowRewardList = null, RewardPopupsCallback wearBtnCallback = null)
        {
            // Same rejection and queueing as OpenWindowNormal. PlayShowEff routes this type to the
            // SiXiang view.
            if (null == rewardList || 0 == rewardList.Count)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }

            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.SIXIANGCONTINUOUS,
                rewardList = rewardList,
                tomorrowRewardList = tomorrowRewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                wearBtnCallback = wearBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }
        /// <summary>
        /// Normaal类型弹框 + tip
        /// </summary>
        /// <param name="rewardList">奖励</param>
        /// <param name="tip">备注</param>
        /// <param name="okBtnCallback">点击确认（左按钮）回调</param>
        /// <param name="okBtnDesc">确认按钮文本</param>
        /// <param name="anBtnCallback">点击右按钮回调</param>
        /// <param name="anBtnDesc">右按钮文本</param>
        /// <param name="tomorrowRewardList">明日奖励列表</param>
        public void OpenWindowNormalTip(List<RewardItem> rewardList, string tip, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定", RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "", List<RewardItem> tomorrowRewardList = null)
        {
            if (null == rewardList || 0 == rewardList.Count)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }
            // Set before queueing, so a tip popup already showing sees this value if it reads
            // rewardTips again.
            rewardTips = tip;
            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.NORMAL_WITH_TIPS,
                rewardList = rewardList,
                tomorrowRewardList = tomorrowRewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }

        /// <summary>
        /// 年兽奖励界面
        /// </summary>
        public void OpenWindowYearMonster(List<RewardItem> rewardList,
            RewardPopupsCallback okBtnCallback = null,
            string okBtnDesc = "确定",
            RewardPopupsCallback anBtnCallback = null,
            string anBtnDesc = "")
        {
            // The tomorrow list and wear callback are not taken here; the playdata method leaves
            // those fields unchanged.
            if (rewardList == null || rewardList.Count == 0)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }

            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.YEARMONSTER,
                rewardList = rewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }

        /// <summary>
        /// 全新领取奖励界面
        /// </summary>
        public void OpenWindowRewardExtend(List<RewardItem> rewardList, List<RewardItem> tomorrowRewardList = null, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定",
            RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "")
        {
            // Same rejection rule; the entry is shown later by UIRewardPopupsExtendView.
            if (null == rewardList || 0 == rewardList.Count)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }

            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.EXTEND_REWARD,
                rewardList = rewardList,
                tomorrowRewardList = tomorrowRewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }
        /// <summary>
        /// 玩立得领取奖励界面
        /// </summary>
        public void OpenWindowRewardLuckyHunt(List<RewardItem> rewardList, string tip, List<RewardItem> tomorrowRewardList = null, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定", RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "")
        {
            if (null == rewardList || 0 == rewardList.Count)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }
            // As with OpenWindowNormalTip, the tip is stored right away and not kept with the
            // queued entry.
            rewardTips = tip;
            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.LUCKYHUNT,
                rewardList = rewardList,
                tomorrowRewardList = tomorrowRewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }

        /// <summary>
        /// 暂存回调参数 把复盘拦截放在PlayShowEff的触发链之后 保证普通奖励框始终做出入队动作 且重复队内弹窗不重复触发
        /// </summary>
        public void OpenWindowNormalPlay(UIRewardPopupsData playdata)
        {
            // During a replay the already dequeued entry is dropped and no window opens, so
            // rewards queued then are never shown.
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            // Each stored value is copied into the shared fields before the window opens.
            rewardPopupsType = playdata.rewardPopupsType;
            rewardList = playdata.rewardList;
            tomorrowGiftList = playdata.tomorrowRewardList;
            okBtnCallback = playdata.okBtnCallback;
            anotherBtnCallback = playdata.anBtnCallback;
            okBtnDesc = playdata.okBtnDesc;
            anotherBtnDesc = playdata.anBtnDesc;
            wearBtnCallback = playdata.wearBtnCallback;
            // For example, anBtnDesc "" or null gives false and only the OK button; "分享" gives
            // true.
            showAnotherBtn = !string.IsNullOrEmpty(playdata.anBtnDesc);

            // Tapping the background runs the same handler as the OK button.
            bgBtnCallback = playdata.okBtnCallback;

            // The coin effect runs before the window opens and uses the same list the window gets.
            JudgeShowCoinEff(rewardList);
            SilentBtnLabel();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsView>();
        }

        public void OpenWindowSiXiang(UIRewardPopupsData playdata)
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            rewardPopupsType = playdata.rewardPopupsType;
            rewardList = playdata.rewardList;
            tomorrowGiftList = playdata.tomorrowRewardList;
            okBtnCallback = playdata.okBtnCallback;
            anotherBtnCallback = playdata.anBtnCallback;
            okBtnDesc = playdata.okBtnDesc;
            anotherBtnDesc = playdata.anBtnDesc;
            wearBtnCallback = playdata.wearBtnCallback;
            showAnotherBtn = !string.IsNullOrEmpty(playdata.anBtnDesc);

            bgBtnCallback = playdata.okBtnCallback;

            JudgeShowCoinEff(rewardList);
            SilentBtnLabel();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsSiXiangView>();
        }

        /// <summary>
        /// Opens UILingZuanGouReward, which PlayShowEff does not check. See the note there about
        /// popups opening on top of it.
        /// </summary>
        public void OpenWindow0ZuanGou(UIRewardPopupsData playdata)
        {
            if (MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                return;
            }
            rewardPopupsType = playdata.rewardPopupsType;
            rewardList = playdata.rewardList;
            tomorrowGiftList = playdata.tomorrowRewardList;
            okBtnCallback = playdata.okBtnCallback;
            anotherBtnCallback = playdata.anBtnCallback;
            okBtnDesc = playdata.okBtnDesc;
            anotherBtnDesc = playdata.anBtnDesc;
            wearBtnCallback = playdata.wearBtnCallback;
            showAnotherBtn = !string.IsNullOrEmpty(playdata.anBtnDesc);

            bgBtnCallback = playdata.okBtnCallback;

            JudgeShowCoinEff(rewardList);
            SilentBtnLabel();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILingZuanGouReward>();
        }
        /// <summary>
        /// 年兽奖励窗口
        /// </summary>
        public void OpenWindowYearMonster(UIRewardPopupsData playdata)
        {
            // Has no replay check and does not assign tomorrowGiftList or wearBtnCallback, so
            // those keep the previous popup's values.
            rewardPopupsType = playdata.rewardPopupsType;
            rewardList = playdata.rewardList;
            okBtnCallback = playdata.okBtnCallback;
            anotherBtnCallback = playdata.anBtnCallback;
            okBtnDesc = playdata.okBtnDesc;
            anotherBtnDesc = playdata.anBtnDesc;
            showAnotherBtn = !string.IsNullOrEmpty(playdata.anBtnDesc);

            bgBtnCallback = playdata.okBtnCallback;

            JudgeShowCoinEff(rewardList);
            SilentBtnLabel();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsYearMonsterView>();
        }
        /// <summary>
        /// 全新奖励框
        /// </summary>
        public void OpenWindowRewardExtendPlay(UIRewardPopupsData playdata)
        {
            // Has no replay check. wearBtnCallback is not assigned here and keeps its previous
            // value.
            rewardPopupsType = playdata.rewardPopupsType;
            rewardList = playdata.rewardList;
            tomorrowGiftList = playdata.tomorrowRewardList;
            okBtnCallback = playdata.okBtnCallback;
            anotherBtnCallback = playdata.anBtnCallback;
            okBtnDesc = playdata.okBtnDesc;
            anotherBtnDesc = playdata.anBtnDesc;
            showAnotherBtn = !string.IsNullOrEmpty(playdata.anBtnDesc);

            bgBtnCallback = playdata.okBtnCallback;

            JudgeShowCoinEff(rewardList);
            SilentBtnLabel();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsExtendView>();
        }
        /// <summary>
        /// 奖励去广告窗口
        /// </summary>
        public void OpenWindowRewardLeadToAds(List<RewardItem> rewardList)
        {
            // Skips the queue, the active-window check, the flags and the callbacks. It sets only
            // rewardList and opens the view at once.
            this.rewardList = rewardList;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsLeadToADSView>();
        }
        /// <summary>
        /// 奖励玩立得领取弹框
        /// </summary>
        public void OpenWindowLuckyHunt(UIRewardPopupsData playdata)
        {
            // Has no replay check and does not assign tomorrowGiftList or wearBtnCallback.
            rewardPopupsType = playdata.rewardPopupsType;
            rewardList = playdata.rewardList;
            okBtnCallback = playdata.okBtnCallback;
            anotherBtnCallback = playdata.anBtnCallback;
            okBtnDesc = playdata.okBtnDesc;
            anotherBtnDesc = playdata.anBtnDesc;
            showAnotherBtn = !string.IsNullOrEmpty(playdata.anBtnDesc);

            bgBtnCallback = playdata.okBtnCallback;

            JudgeShowCoinEff(rewardList);
            SilentBtnLabel();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsLuckyHuntView>();
        }
        /// <summary>
        /// ADS类型弹框
        /// </summary>
        /// <param name="rewardList">奖励</param>
        /// <param name="okBtnCallback">点击确认（左按钮）调会播放视频的回调,结果为true会继续播放AD</param>
        /// <param name="okBtnDesc">确认按钮文本</param>
        /// <param name="anBtnCallback">点击右按钮回调</param>
        /// <param name="anBtnDesc">右按钮文本</param>
        public void OpenWindowADS(List<RewardItem> rewardList, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定", RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "")
        {
            if (null == rewardList || 0 == rewardList.Count)
            {
                Debug.Log("invalid rewardList");
                showNormalWinItemBg = true;
                resizeRewardImg = false;
                return;
            }

            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.NORMALAD,
                rewardList = rewardList,
                okBtnCallback = okBtnCallback,
                anBtnCallback = anBtnCallback,
                okBtnDesc = okBtnDesc,
                anBtnDesc = anBtnDesc,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }
        /// <summary>
        /// 去广告界面
        /// </summary>
        public void OpenWindowADSPlay(UIRewardPopupsData playdata)
        {
            rewardPopupsType = playdata.rewardPopupsType;
            rewardList = playdata.rewardList;
            okBtnCallback = playdata.okBtnCallback;
            anotherBtnCallback = playdata.anBtnCallback;

            okBtnDesc = playdata.okBtnDesc;
            anotherBtnDesc = playdata.anBtnDesc;
            // Same rule as string.IsNullOrEmpty, written out.
            showAnotherBtn = !("" == playdata.anBtnDesc || null == playdata.anBtnDesc);

            bgBtnCallback = playdata.okBtnCallback;

            JudgeShowCoinEff(rewardList);
            SilentBtnLabel();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsADSView>();
        }
        /// <summary>
        /// 成就奖励框
        /// </summary>
        /// <param name="rewardList"></param>
        /// <param name="popupsInfo"></param>
        /// <param name="okBtnCallback"></param>
        public void OpenWindowAchievement(List<RewardItem> rewardList, PopupsInfo popupsInfo, RewardPopupsCallback okBtnCallback = null)
        {
            // No null or empty check is made here, so the list is queued as given.
            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.ACHIEVEMENT,
                rewardList = rewardList,
                popupsInfo = popupsInfo,
                okBtnCallback = okBtnCallback,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }

        /// <summary>
        /// 成就窗口
        /// </summary>
        /// <param name="playdata"></param>
        public void OpenWindowAchievementPlay(UIRewardPopupsData playdata)
        {
            // The achievement and title entries both open UIRewardPopupsView2 and differ only in
            // the coin-effect check. They carry popupsInfo, and they do not set the second button,
            // the descriptions or the tomorrow list.
            rewardPopupsType = playdata.rewardPopupsType;
            popupsInfo = playdata.popupsInfo;
            rewardList = playdata.rewardList;
            okBtnCallback = playdata.okBtnCallback;
            bgBtnCallback = playdata.okBtnCallback;
            SilentBtnLabel();
            JudgeShowCoinEff(rewardList);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsView2>();
        }

        /// <summary>
        /// 称号奖励框
        /// </summary>
        /// <param name="rewardList"></param>
        /// <param name="popupsInfo"></param>
        /// <param name="okBtnCallback"></param>
        public void OpenWindowTitle(List<RewardItem> rewardList, PopupsInfo popupsInfo, RewardPopupsCallback okBtnCallback = null)
        {
            UIRewardPopupsData uid = new UIRewardPopupsData()
            {
                rewardPopupsType = RewardPopupsType.TITLE,
                rewardList = rewardList,
                popupsInfo = popupsInfo,
                okBtnCallback = okBtnCallback,
            };
            showList.Enqueue(uid);
            PlayShowEff();
        }
        /// <summary>
        /// 称号窗口
        /// </summary>
        public void OpenWindowTitlePlay(UIRewardPopupsData playdata)
        {
            // Unlike the achievement entry, this path runs no coin-effect check.
            rewardPopupsType = playdata.rewardPopupsType;
            popupsInfo = playdata.popupsInfo;
            rewardList = playdata.rewardList;
            okBtnCallback = playdata.okBtnCallback;
            bgBtnCallback = playdata.okBtnCallback;
            SilentBtnLabel();
            // Reached from PlayShowEff for queued TITLE entries.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRewardPopupsView2>();
        }


        /// <summary>
        /// Normaal类型窗口关闭接口
        /// </summary>
        public void CloseWindowNormal()
        {
            // Closes six popup views. UIRewardPopupsView2 and UILingZuanGouReward are not in this
            // list.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsSiXiangView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsADSView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsExtendView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsYearMonsterView>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsLuckyHuntView>();
            // Clearing the list here empties the list object the caller passed in. The next
            // popup's values are then copied in by its playdata method.
            EventCenter.Instance.SendEvent(MarketActiveEvenType.CardHide);
            // Clearing happens before the next popup may open, so only the closed popup's list is
            // cleared. Callers' lists are not copied.
            tomorrowGiftList?.Clear();
            PlayShowEff();
        }

        /// <summary>
        /// 称号+成就类型窗口关闭接口
        /// </summary>
        public void CloseWindow2()
        {
            // View2 is closed first, so that the PlayShowEff call inside CloseWindowNormal no
            // longer finds it active and can open the next entry.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIRewardPopupsView2>();
            CloseWindowNormal();
        }


        /// <summary>
        /// 金币奖励超过阈值时播放金币特效
        /// </summary>
        public void JudgeShowCoinEff(List<RewardItem> rewards)
        {
            // Adds the counts of every item whose itemId contains "chip" (an ordinal,
            // case-sensitive match) and shows the effect only above the threshold.
            long chipsCount = 0;
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].itemId.Contains("chip"))
                {
                    chipsCount += rewards[i].count;
                }
            }

            // Strictly greater: a total of exactly 1000000 shows nothing. For example, items of
            // 800000 and 300000 give 1100000, which triggers the effect.
            if (chipsCount > 1000000)
            {
                var coinData = new CoinExchangeData()
                {
                    totalCoinCount = chipsCount
                };
                GameCommon.ShowCoinEffect(coinData);
            }
        }

        public void SetanBtnStr(string anBtnStr = "")
        {
            // Only stores the string; nothing in this file reads it back.
            this.anBtnStr = anBtnStr;
        }
    }
}
