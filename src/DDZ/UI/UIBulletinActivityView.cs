/*
 * Runs a popup with two top tabs, bulletins and activities, whose entries come from
 * UIBulletinActivityMgr.actWxResult. initView caches scene nodes and wires the close and tab
 * buttons once. Each OnEnable refreshes the activity list, registers event and message handlers,
 * and starts a coroutine that loads the tab and shared item prefabs before UpdateData builds the
 * tabs and selects defaults. Selecting an activity tab maps its actId to a typeId, shows that
 * type's content object and lets GetActivityContent send the type's request, at most once per
 * typeId while this instance lives. Manager events then fill the content through the many
 * Set...Content handlers, and OnDisable destroys the tabs, hides content, unregisters handlers and
 * stops the scoreboard marquee.
 */
using GamePlugin;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// The component survives disable and enable. activityContentGoDic, activityDic and the loaded
    /// prefabs therefore carry over between openings, while bulletin and activity tabs are
    /// destroyed and rebuilt every time.
    /// </summary>
    public class UIBulletinActivityView : UIAniBaseView
    {
        private const string STR_DESC_FORMAT = "<color=#EC5213>{0}元</color>可得下列所有物品";
        private const string PATH_GO_BULLETIN = "ContentRoot/Bulletin";
        private const string PATH_GO_ACTIVITY = "ContentRoot/Activity";
        /// <summary>
        /// {0} is filled with a child name under ContentRoot/buttons: "btn_activity",
        /// "btn_bulletin" or "btn_x". InitVars and GetButtonByName both resolve their buttons
        /// through it, so goActivity and the "btn_activity" button are the same object.
        /// </summary>
        private const string PATH_GO_BUTTON = "ContentRoot/buttons/{0}";

        /// <summary>
        /// {0} is filled with the value registeredActivity holds for a typeId.
        /// SetSelectedActivityTab loads this path only for types whose content entry is still null.
        /// </summary>
        private const string PATH_ACTIVITY_ASSES = "UI/Prefabs/View/activity/{0}.prefab";
        /// <summary>
        /// Not read by the methods below; bulletin tabs are parented under bulletinTabPanel
        /// instead.
        /// </summary>
        private const string PATH_GO_BULLETIN_ITEM = "ContentRoot/Bulletin/bulletinList/itemPanel/item";


        private const string PATH_ASSET_SPRITE_SELECTED_TAB = "UI/Atlas/comment/pop_window/tab_selected.png";
        private const string PATH_ASSET_SPRITE_SELECTED_TAB_0 = "UI/Atlas/comment/pop_window/tab_selected_0.png";
        private const string PATH_ASSET_SPRITE_NORMAL_TAB = "UI/Atlas/comment/pop_window/C2.png";

        /// <summary>
        /// A single tab prefab serves both the bulletin and the activity lists. It is loaded once
        /// by UpdateAfterLoadAsset and kept across openings.
        /// </summary>
        private const string PATH_TAB_ITEM = "UI/Prefabs/View/activity/tabItem.prefab";

        /// <summary>
        /// WatchVedioHandler compares the second "#"-separated field of its callback string against
        /// these five constants. They must match the strings the ad callback sends, or the switch
        /// falls to default.
        /// </summary>
        private const string AD_TYPE_BULLETIN_ACTIVITY_VIDEO_REWARD = "video_reward";
        private const string AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_BULING = "buyu_reward_buling";
        private const string AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_HIGH = "buyu_reward_high";
        private const string AD_TYPE_BULLETIN_ACTIVITY_MAJIANG_REWARD_BULING = "majiang_reward_buling";
        private const string AD_TYPE_BULLETIN_ACTIVITY_MAJIANG_REWARD_HIGH = "majiang_reward_high";

        /// <summary>
        /// These are the two top tab buttons. SetBulActActive toggles their selected art, and their
        /// click listeners call ShowActitvity or ShowBulletin.
        /// </summary>
        private GameObject goActivity, goBulletin;
        private Sprite tabNormalSprite, tabSelectedSprite0;

        //Tab
        private GameObject activityTabPanel, bulletinTabPanel;
        private GameObject selectedBulletinTab;
        private GameObject selectedActivityTab;
        /// <summary>
        /// This is the actId of the last tab passed to SetSelectedActivityTab. It is set even when
        /// that tab or its content is missing. Tab clicks compare against it to ignore repeat
        /// clicks, and the buyu login requests use it as their actId.
        /// </summary>
        private string selectedActivityTabActId;
        /// <summary>
        /// This is the content object currently shown, looked up by the typeId of the selected tab.
        /// While it is null, ShowActitvity treats the activity tab as never opened and picks a
        /// default tab.
        /// </summary>
        private GameObject selectedActivityContent;
        /// <summary>
        /// The list is index-aligned with proclaimList, because UpdateBulletinData creates one tab
        /// per proclaim in order. SetSelectedBulletinTab relies on that alignment. InactAllItem
        /// empties the list on every disable.
        /// </summary>
        private List<GameObject> bulletinItemList;
        /// <summary>
        /// Keys are actIds and values are tab objects. The map is rebuilt by UpdateActivityData on
        /// each show and destroyed and cleared in InactAllItem.
        /// </summary>
        private Dictionary<string, GameObject> activityTabDic;
        /// <summary>
        /// Keys are typeIds, not actIds, so all actIds of one type share one content object. A null
        /// value means the type's own prefab has not been loaded yet. The map is never cleared, so
        /// content objects are reused across openings.
        /// </summary>
        private Dictionary<string, GameObject> activityContentGoDic;
        private GameObject tabItem;

        /// <summary>
        /// SetDefaultSelectedTabActId fills this in. It is not reset between calls, so it keeps its
        /// previous value when no rule matches.
        /// </summary>
        private string defaultSelectedActivityTabActId = "";
        /// <summary>
        /// Read once in InitVars. Unlike activityList, it is not re-read on OnEnable.
        /// </summary>
        private List<Proclaim> proclaimList;
        /// <summary>
        /// Re-read from the manager in OnEnable, UpdateActivityRedPointData and
        /// UpdateDailyGameRedPointState. It refers to the manager's own list, so setting hasReward
        /// on an entry changes the manager data.
        /// </summary>
        private List<Act> activityList;

        //Bulletin 
        private GameObject bulletinScrollView;
        private Text bulletinTitleTxt, bulletinContentTxt;

        //cdk
        private Button cdkeyBtn;
        private Button QQCopyBtn;
        private InputField InputContentTxt;
        private Text cdkeyText;

        //ios cdk
        private InputField IosInputContentTxt;
        private Text iosCdkeyText;
        private CDKComponent cdkPanel;

        private List<GameObject> seasonItems;
        private List<List<GameObject>> seasonRewardItems;

        private GameObject seasonItemPrefab, seasonRewardItemPrefab;
        private string seasonBgPath, seasonRewardBgPath, seasonLabelPath;
        private Color seasonRewardDescColor;
        /// <summary>
        /// SetVideoRewardPackageContent binds both buttons. The later video-reward handlers, such
        /// as GetRewardRefreshData and SetGetRewardBtnEnable, expect that binding to have happened
        /// already.
        /// </summary>
        private Button getRewardBtn, contentBtn;
        /// <summary>
        /// These objects come from the video-reward content. The two tips are mutually exclusive:
        /// guanYingQuanTip when FreeAdMgr reports HasGuanYingQuan, rewardTimesTip otherwise.
        /// </summary>
        private GameObject noRewardBtn, rewardTimesTip, rewardTimesTipGo, guanYingQuanTip;


        //顶部Tab红点
        private GameObject ActivityTabRedpoint;
        private GameObject huodongzhongxin_text;
        private GameObject fulizhongxin_text;

        //loading菊花
        private GameObject loadingObj;

        /// <summary>
        /// Added lazily to the phoneBind content object the first time that type's content is
        /// requested.
        /// </summary>
        ActivityBindPhone _bindPhone;
        /// <summary>
        /// Holds the typeIds whose content request GetActivityContent has already handled. Created
        /// on first use and never cleared, so it also survives OnDisable.
        /// </summary>
        private List<string> activityDic;
        //activity
        private GameObject noGo, actListGo, actContGo;
        private URLRawImage masterImg;

        //InitPrefab
        private const string PATH_CLICKJUMP_ITEM = "UI/Prefabs/View/activity/CommonItem/ClickJumpItem.prefab";
        private const string PATH_ONEPIC_ITEM = "UI/Prefabs/View/activity/CommonItem/OnePicItem.prefab";
        /// <summary>
        /// These are the shared prefabs behind the generic content types. GetGoByPrefabName
        /// instantiates them, so both must be loaded before RegisterActivityContentPrefab runs.
        /// </summary>
        private GameObject clickJumpItem, onePicItem;

        //ios支付宝
        private Button iosZFBRewardBtn;
        //新手登录活动
        private Transform morningTrans;
        private Transform noonTrans;
        private Transform afternoonTrans;
        private Text cycleCount;
        private Text limitTime;
        /// <summary>
        /// Index-aligned with loginRewards. It is replaced with the three cached slots on the first
        /// buyu info.
        /// </summary>
        List<Transform> rewardsShowTrans = new List<Transform>();

        //活动状态转换
        List<string> ButtonsNameToWebState = new List<string>(new string[] { "waitReceive", "gotoBuyu", "toReceive", "received", "received", "videoReceive" });
        /// <summary>
        /// Holds the reward id and multiplier flag between a buyu slot click and the claim request.
        /// GetBuyuRewards replaces it with a fresh instance once the server grants rewards.
        /// </summary>
        private BuyuRewardGet buyuReward = new BuyuRewardGet();

        //大师赛信息
        private Button enterMasterTournamemtBtn;
        /// <summary>
        /// The marquee runs inside scoreboardLedBg. scoreboardLedMoveGo is the moving child and
        /// scoreboardLed is its text. ShowScoreboardLed keeps scoreboardLedCoroutine so that a new
        /// start or a hide can stop the running pass.
        /// </summary>
        private GameObject scoreboardLedBg;
        private Transform scoreboardLedMoveGo;
        private Text scoreboardLed;
        private Coroutine scoreboardLedCoroutine;

		//狂欢庆典
		private CarnivalDyComponent _carnivalDyPanel;
		/// <summary>
		/// Keys are publicize actIds and values are their picture URLs. A publicize tab click sends
		/// the stored URL through UI_ACTIVITY_PUBLICIZE to ShowPicUpdate.
		/// </summary>
		private Dictionary<string, string> ActidForPic;

        /// <summary>
        /// ClickIOSZFBRewardFunc opens this through NativeInterface.OpenUrl.
        /// </summary>
        private const string ZFBRewardUrl = "https://render.alipay.com/p/c/180020570000047789/index.html?channelCode=tuyouddz";

		/// <summary>
		/// This is the actId of the last daily-task type shown, and it is mirrored into the
		/// manager's curActId. SetDailyGamePackageContent uses it to pick the content object, and
		/// GetActivityContent skips re-requesting when the same actId comes again.
		/// </summary>
		public string curActId;
		/// <summary>
		/// Runs once per instance. InitVars must come first, because RegisterBtnClickHandler
		/// attaches listeners to goActivity and goBulletin, which InitVars looks up.
		/// </summary>
		public override void initView()
        {
            base.initView();

            InitVars();

            RegisterBtnClickHandler();

            EventCenter.Instance.SendEvent(UIEventType.SCENE_NAME_CHANGE, "hall_act");

        }


        protected override void OnEnable()
        {
            base.OnEnable();
            // Runs before anything reads the manager's per-type request flags, so each opening
            // starts with the manager's reset state.
            Singleton<UIBulletinActivityMgr>.Instance.ResetNoReqActivityLabel();
            activityList = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act;
          
            // The manager decides which top panel opens first. UpdateData may later switch to
            // bulletins when defaultTabId names a proclaim.
            SetBulActActive(Singleton<UIBulletinActivityMgr>.Instance.showActivity);

            // Handlers are registered before UpdateAfterLoadAsset, so responses to requests sent
            // from UpdateData reach this view.
            RegisterEventHandler();
            RegisterMsgHandler();
            // Tab building waits for this coroutine, so the tabs appear at least one frame after
            // the view is enabled.
            StartCoroutine(UpdateAfterLoadAsset());

            UpdateTopTabRedpoint();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("UIBulletinActivityViewOpen");

            // Sent on every enable after the local setup. Its result is handled by code outside
            // this class.
            MonoSingleton<UILuckyHuntMgr>.Instance.SendMsgJumpToActivity();
        }
        protected override void OnDisable()
        {
            // Order matters here. Tabs are destroyed and content hidden before the handlers go, so
            // a late event cannot act on half-torn-down state. The marquee is stopped last.
            base.OnDisable();
            InactAllItem();
            UnRegisterEventHandler();
            UnRegisterMsgHandler();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("UIBulletinActivityViewClose");
            HideScoreboardLed();
        }
        protected override void OnDestroy()
        {
            // Only the button listeners from initView are removed here. Event and message handlers
            // are already gone after OnDisable.
            UnRegisterBtnClickHandler();
        }
        #region private func
        /// <summary>
        /// Each Find path is fixed to the window prefab's layout. A renamed node makes the chained
        /// .gameObject or GetComponent throw here, during initView.
        /// </summary>
        private void InitVars()
        {
            bulletinItemList = new List<GameObject>();
            activityTabDic = new Dictionary<string, GameObject>();
            activityContentGoDic = new Dictionary<string, GameObject>();
            seasonItems = new List<GameObject>();
            seasonRewardItems = new List<List<GameObject>>();
            ActidForPic = new Dictionary<string, string>();
            // This is the same list object the manager holds. Changes made to it elsewhere show up
            // here, but a replaced list does not.
            proclaimList = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.proclaim;

            bulletinTabPanel = transform.Find("ContentRoot/Bulletin/bulletinList/Viewport/itemPanel").gameObject;
            activityTabPanel = transform.Find("ContentRoot/Activity/activityList/Viewport/itemPanel").gameObject;

            goActivity = transform.Find(string.Format(PATH_GO_BUTTON, "btn_activity")).gameObject;
            goBulletin = transform.Find(string.Format(PATH_GO_BUTTON, "btn_bulletin")).gameObject;

            bulletinScrollView = transform.Find("ContentRoot/Bulletin/bulletinScrollView").gameObject;
            bulletinTitleTxt = transform.Find("ContentRoot/Bulletin/bulletinScrollView/title/wenzi").GetComponent<Text>();
            bulletinContentTxt = transform.Find("ContentRoot/Bulletin/bulletinScrollView/Viewport/Content").GetComponent<Text>();

            ActivityTabRedpoint = transform.Find("ContentRoot/buttons/btn_activity/redPointSimple").gameObject;
            huodongzhongxin_text = transform.Find("ContentRoot/BackGround/HDZX/HDTEXT").gameObject;
            fulizhongxin_text = transform.Find("ContentRoot/BackGround/HDZX/HDTEXT1").gameObject;

            scoreboardLedBg = transform.Find("ContentRoot/ledBg").gameObject;
            scoreboardLedMoveGo = scoreboardLedBg.transform.Find("led");
            scoreboardLed = scoreboardLedMoveGo.Find("Text").GetComponent<Text>();
            noGo = transform.Find("ContentRoot/Activity/NoActivity").gameObject;
            actListGo = transform.Find("ContentRoot/Activity/activityList").gameObject;
            actContGo = transform.Find("ContentRoot/Activity/activityContent").gameObject;

            // Forces the header text and both top buttons visible regardless of how the prefab was
            // saved.
            huodongzhongxin_text.SetActiveEx(true);
            fulizhongxin_text.SetActiveEx(false);
            transform.Find("ContentRoot/buttons/btn_activity").gameObject.SetActiveEx(true);
            transform.Find("ContentRoot/buttons/btn_bulletin").gameObject.SetActiveEx(true);

            loadingObj = transform.Find("ContentRoot/loading").gameObject;

        }

        /// <summary>
        /// The badge is visible exactly when RedPointMgr counts at least one activity red point.
        /// </summary>
        private void UpdateTopTabRedpoint()
        {
            ActivityTabRedpoint.SetActiveEx(MonoSingleton<RedPointMgr>.Instance.activityRedPointCount > 0);
        }
        /// <summary>
        /// Picks the activity tab to open, in priority order. First comes a non-empty defaultTabId
        /// from the manager. Next is the first activity with hasRewardBool whose local red point is
        /// still showing today. Last is the first activity whose typeId is registered, excluding
        /// phoneBind. For example, acts [A: no reward, B: reward but seen today, C: reward and
        /// unseen] pick C. When nothing matches, the previous value stays.
        /// </summary>
        private void SetDefaultSelectedTabActId()
        {
            if (!string.IsNullOrEmpty(Singleton<UIBulletinActivityMgr>.Instance.defaultTabId) && Singleton<UIBulletinActivityMgr>.Instance.defaultTabId != null)
            {
                defaultSelectedActivityTabActId = Singleton<UIBulletinActivityMgr>.Instance.defaultTabId;
                // "activity_exchange" is consumed on read. The manager's defaultTabId is cleared
                // so this request applies only to this selection.
                if (defaultSelectedActivityTabActId == "activity_exchange")
                {
                    Singleton<UIBulletinActivityMgr>.Instance.defaultTabId = "";
                }
            }
            else
            {
                if (Singleton<UIBulletinActivityMgr>.Instance.actWxResult != null)
                {
                    if (Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act != null && Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act.Count > 0)
                    {
                        for (int i = 0; i < Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act.Count; i++)
                        {
                            if (Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act[i].hasRewardBool &&
                                MonoSingleton<RedPointMgr>.Instance.GetActivityLocalRedPointToday(Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act[i].actId))
                            {
                                defaultSelectedActivityTabActId = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act[i].actId;
                                return;
                            }
                        }
                    }
                }
                // Reached only when no activity with an unseen reward exists. The loop takes the
                // first registered type in server order.
                if (activityList != null && activityList.Count > 0)
                {
                    foreach (var act in activityList)
                    {
                        if (Singleton<UIBulletinActivityMgr>.Instance.registeredActivity.ContainsKey(act.typeId) && act.typeId != "ddz.act.wx.phoneBind")
                        {
                            defaultSelectedActivityTabActId = act.actId;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Waits one frame after OnEnable, then loads any prefab not already cached. The fields
        /// keep their values across openings, so later shows skip the loads. The loads run one
        /// after another, and RegisterActivityContentPrefab runs only after all three finish,
        /// because GetGoByPrefabName instantiates clickJumpItem and onePicItem. UpdateData needs
        /// tabItem.
        /// </summary>
        private IEnumerator UpdateAfterLoadAsset()
        {
            yield return null;
            if (null == tabItem)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PATH_TAB_ITEM, typeof(GameObject), (Object pref) =>
                {
                    tabItem = pref as GameObject;
                }, true);
            }

            if (null == clickJumpItem)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PATH_CLICKJUMP_ITEM, typeof(GameObject), (Object pref) =>
                {
                    clickJumpItem = pref as GameObject;
                }, true);
            }

            if (null == onePicItem)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PATH_ONEPIC_ITEM, typeof(GameObject), (Object pref) =>
                {
                    onePicItem = pref as GameObject;
                }, true);
            }

            yield return null;

            RegisterActivityContentPrefab();

            UpdateData();
        }

        /// <summary>
        /// Adds one entry per registered activity type. A type without a shared generic prefab gets
        /// a null value, which SetSelectedActivityTab reads as "load this type's own prefab on
        /// demand". A type added on an earlier show keeps its object.
        /// </summary>
        private void RegisterActivityContentPrefab()
        {
            Dictionary<string, string> activityPrefabName = Singleton<UIBulletinActivityMgr>.Instance.registeredActivity;
            foreach (var item in activityPrefabName.Keys)
            {
                if (!activityContentGoDic.ContainsKey(item))
                {
                    activityContentGoDic.Add(item, GetGoByPrefabName(item, activityPrefabName[item]));
                }
            }
        }

        /// <summary>
        /// Maps a typeId to a content object. "ddz.act.wx.publicize" gets an onePicItem copy, the
        /// listed click-jump types get a clickJumpItem copy, and any other type gets null, which is
        /// loaded on demand. Each copy is parented under actContGo, named after its registered
        /// prefab name and left inactive until selected.
        /// </summary>
        private GameObject GetGoByPrefabName(string typeId, string name)
        {
            if (typeId == "ddz.act.wx.publicize")
            {
                // Each call makes a new copy. RegisterActivityContentPrefab calls this only for
                // keys not yet in the map, so a type gets one copy for the instance's lifetime.
                GameObject go = Instantiate(onePicItem.transform, actContGo.transform).gameObject;
                go.name = name;
                go.gameObject.SetActiveEx(false);
                return go;
            }
            else if (typeId == "ddz.act.wx.bonusMatch" || typeId == "ddz.act.wx.3d_fish" || typeId == "ddz.act.chip_challenge"
                || typeId == "ddz.act.wx.friendTable" || typeId == "ddz.act.themeRelease" || typeId == "ddz.act.wenjuandiaocha" || typeId == "ddz.act.grandFestival"
                || typeId == "ddz.act.common_one_button" || typeId == "ddz.act.dualDanSprint")
            {
                GameObject go = Instantiate(clickJumpItem.transform, actContGo.transform).gameObject;
                go.name = name;
                go.gameObject.SetActiveEx(false);
                return go;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Each Register here is mirrored in UnRegisterEventHandler. A new event must be added to
        /// both lists, or its handler keeps firing after the view is disabled and is added again on
        /// the next enable.
        /// </summary>
        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_BULLETIN_RECEIVED, SetBulletinContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_VIDEO_REWARD_INFO_RECEIVED, SetVideoRewardPackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_VIDEO_REWARD_SELECT_RECEIVED, PlayAdsForVideoReward);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_VIDEO_REWARD_GET_RECEIVED, GetRewardRefreshData);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_BUYU_REWARDS_INFO_RECEIVED, GetBuyuRewardRefreshData);
            EventCenter.Instance.Register(UIEventType.UI_BUYU_LOGIN_SUCCESS, GetBuyuInfoRefresh);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_BUYU_REWARDS_GET_RECEIVED, GetBuyuRewards);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_CDK_UPDATE, SetCDKPackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_HAS_REWARD_UPDATE, UpdateTopTabRedpoint);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_RED_REFRESH, UpdateActivityRedPointData);
            // This event carries a "#"-separated string. WatchVedioHandler parses it.
            EventCenter.Instance.Register(1307, WatchVedioHandler);
            EventCenter.Instance.Register(UIEventType.UI_ACTID_UPDATE, UpdateTag);
            EventCenter.Instance.Register(UIEventType.UI_VIP_GUAN_YING_QUAN_UPDATE, UpdateGuanYingQuanCount);
            EventCenter.Instance.Register(UIEventType.UI_SCOREBOARD_SHOW_LED, ScoreboardLed);
            EventCenter.Instance.Register(UIEventType.UI_ACT_DAILYGAME_UPDATE, SetDailyGamePackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACT_DAILYGAME_STARCOIN_UPDATE, SetDailyGameStarCoinPackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACT_DAILYGAME_REWARD_GET, DailyGameRewardsReceiveHandler);
            EventCenter.Instance.Register(UIEventType.UI_ACT_DAILYGAME_REDPOINT_REFRESH, UpdateDailyGameRedPointState);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_ArenaOB, ShowArenaOB);
            EventCenter.Instance.Register(UIEventType.UI_SCOREBOARD_ACTIVITY_REWARD_REDPOINT, OnUpdateScoreboardRedPoint);

            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_PUBLICIZE, ShowPicUpdate);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_CARVINAL, SetCarnivalContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_CARVINAL_DY, SetCarnivalContentDy);

            //福利签到
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_SIGNINBOX_UPDATE, SetSigninBoxPackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_DEFENDING_ANCHOR_DESC, SetDeffending_AnchorContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_DEFENDING_ANCHOR_RANKLIST, SetDeffending_AnchorRankContent);

            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_VOTING, SetVotingPackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_CHUNJIEZHUTI, SetChunJieZhuTiPackageContent);
            //神秘商店
            EventCenter.Instance.Register(UIEventType.UI_MYSTERYSTORE_ACTIVITY, SetMysteryStorePackageContent);
            EventCenter.Instance.Register(UIEventType.UI_WISHCHENZE_ACTIVITY, SetWishDaldalinPackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_BONUSMATCHRULES, SetBounchMatchContent);
            EventCenter.Instance.Register(UIEventType.UI_RECRUITMENT_ACTIVITY, OnUpdateRecruitment);
            EventCenter.Instance.Register(UIEventType.UI_RECRUITMENT_ACTIVITY_APPLY, OnUpdateRecruitmentApply);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_IOS_SUBSCRIBE_RERWARD, HideIOSSubscribeRedPoint);
            EventCenter.Instance.Register(UIEventType.UI_ACT_PUSH_MESSAGE_REWARDS, PushMessageRewardsReceiveHandler);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_LUCKY_HUNT, SetLuckyHuntContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_PEAK_RACE, SetPeakRacePackageContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_JINBIPENGZHANG, SetJinBiPengZhangContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_DUALDAN, SetDualDanContent);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_SEVEN_CHARGE, SetSevenChargeContent);

            // ShowLoading and HideLoading react only to these two events. Nothing else in this
            // class shows or hides the spinner.
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_STARTURLIMG, ShowLoading);
            EventCenter.Instance.Register(UIEventType.UI_ACTIVITY_ENDURLIMG, HideLoading);
            
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_BULLETIN_RECEIVED, SetBulletinContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_VIDEO_REWARD_INFO_RECEIVED, SetVideoRewardPackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_VIDEO_REWARD_SELECT_RECEIVED, PlayAdsForVideoReward);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_VIDEO_REWARD_GET_RECEIVED, GetRewardRefreshData);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_HAS_REWARD_UPDATE, UpdateTopTabRedpoint);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_BUYU_REWARDS_INFO_RECEIVED, GetBuyuRewardRefreshData);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_BUYU_REWARDS_GET_RECEIVED, GetBuyuRewards);
            EventCenter.Instance.Unregister(UIEventType.UI_BUYU_LOGIN_SUCCESS, GetBuyuInfoRefresh);
            EventCenter.Instance.Unregister(1307, WatchVedioHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_RED_REFRESH, UpdateActivityRedPointData);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTID_UPDATE, UpdateTag);
            EventCenter.Instance.Unregister(UIEventType.UI_VIP_GUAN_YING_QUAN_UPDATE, UpdateGuanYingQuanCount);
            EventCenter.Instance.Unregister(UIEventType.UI_SCOREBOARD_SHOW_LED, ScoreboardLed);
            EventCenter.Instance.Unregister(UIEventType.UI_ACT_DAILYGAME_UPDATE, SetDailyGamePackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACT_DAILYGAME_STARCOIN_UPDATE, SetDailyGameStarCoinPackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACT_DAILYGAME_REWARD_GET, DailyGameRewardsReceiveHandler);
            EventCenter.Instance.Unregister(UIEventType.UI_ACT_DAILYGAME_REDPOINT_REFRESH, UpdateDailyGameRedPointState);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_ArenaOB, ShowArenaOB);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_CDK_UPDATE, SetCDKPackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_SCOREBOARD_ACTIVITY_REWARD_REDPOINT, OnUpdateScoreboardRedPoint);

            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_PUBLICIZE, ShowPicUpdate);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_CARVINAL, SetCarnivalContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_CARVINAL_DY, SetCarnivalContentDy);

            //福利签到
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_SIGNINBOX_UPDATE, SetSigninBoxPackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_DEFENDING_ANCHOR_DESC, SetDeffending_AnchorContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_DEFENDING_ANCHOR_RANKLIST, SetDeffending_AnchorRankContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_VOTING, SetVotingPackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_CHUNJIEZHUTI, SetChunJieZhuTiPackageContent);
            //神秘商店
            EventCenter.Instance.Unregister(UIEventType.UI_MYSTERYSTORE_ACTIVITY, SetMysteryStorePackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_WISHCHENZE_ACTIVITY, SetWishDaldalinPackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_BONUSMATCHRULES, SetBounchMatchContent);
            EventCenter.Instance.Unregister(UIEventType.UI_RECRUITMENT_ACTIVITY, OnUpdateRecruitment);
            EventCenter.Instance.Unregister(UIEventType.UI_RECRUITMENT_ACTIVITY_APPLY, OnUpdateRecruitmentApply);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_IOS_SUBSCRIBE_RERWARD, HideIOSSubscribeRedPoint);
            EventCenter.Instance.Unregister(UIEventType.UI_ACT_PUSH_MESSAGE_REWARDS, PushMessageRewardsReceiveHandler);

            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_LUCKY_HUNT, SetLuckyHuntContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_PEAK_RACE, SetPeakRacePackageContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_JINBIPENGZHANG, SetJinBiPengZhangContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_DUALDAN, SetDualDanContent);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_SEVEN_CHARGE, SetSevenChargeContent);

            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_STARTURLIMG, ShowLoading);
            EventCenter.Instance.Unregister(UIEventType.UI_ACTIVITY_ENDURLIMG, HideLoading);
        }

        /// <summary>
        /// Both message names go to the same manager handler. They are registered only while the
        /// view is enabled.
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("prod_delivery", Singleton<UIBulletinActivityMgr>.Instance.ChargeReturnProdDeliveryMsgRspHandler);
            QMsgService.Instance.RegisterMsg("prod_delivery5", Singleton<UIBulletinActivityMgr>.Instance.ChargeReturnProdDeliveryMsgRspHandler);
        }
        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("prod_delivery", Singleton<UIBulletinActivityMgr>.Instance.ChargeReturnProdDeliveryMsgRspHandler);
            QMsgService.Instance.UnregisterMsg("prod_delivery5", Singleton<UIBulletinActivityMgr>.Instance.ChargeReturnProdDeliveryMsgRspHandler);
        }

        /// <summary>
        /// Shows the spinner and starts an endless spin: -360 degrees every 1.2 seconds, with
        /// FastBeyond360 so a full turn is made and SetLoops(-1) so it repeats forever. HideLoading
        /// only deactivates the object and leaves the tween alive. The IsTweening check stops a
        /// second infinite rotation from stacking on the first when the event repeats.
        /// </summary>
        private void ShowLoading()
        {
            loadingObj.SetActive(true);
            Transform icon = loadingObj.transform.GetChild(0);
            if (!DOTween.IsTweening(icon))
            {
                icon.DORotate(new Vector3(0, 0, -360), 1.2f, RotateMode.FastBeyond360).SetEase(Ease.Flash).SetLoops(-1);
            }           
        }

        private void HideLoading()
        {
            loadingObj.SetActive(false);
        }

        /// <summary>
        /// The manager resolves title and body for the given proclaim actId. Setting
        /// normalizedPosition to (0,1) scrolls back to the top, so a newly chosen bulletin starts
        /// at its first line rather than where the previous one was left.
        /// </summary>
        private void SetBulletinContent(string actId)
        {
            string _title;
            string _context;
            Singleton<UIBulletinActivityMgr>.Instance.GetProClaimTitleAndContent(out _title, out _context, actId);
            bulletinTitleTxt.text = _title;
            bulletinContentTxt.text = _context;
            bulletinScrollView.GetComponent<ScrollRect>().normalizedPosition = new Vector2(0f, 1);
        }

        /// <summary>
        /// Fills the video-reward content from the server result. The content object must already
        /// exist for "ddz.act.wx.videoReward", otherwise the indexer throws. When userCount equals
        /// dayLimit, both tips hide, the buttons switch to the no-reward state and the tab badge is
        /// cleared. Otherwise the remaining count is shown; for example, dayLimit 5 and userCount 2
        /// display 3.
        /// </summary>
        private void SetVideoRewardPackageContent(object packageResult)
        {
            ActivityVideoRewardSubResult resultData = packageResult as ActivityVideoRewardSubResult;
            string typeId = "ddz.act.wx.videoReward";
            // Marks this type in the manager's request flags. GetActivityContent checks those
            // flags through NoReq before sending a request.
            Singleton<UIBulletinActivityMgr>.Instance.SetNoReqActDic(typeId, true);

            GameObject go = activityContentGoDic[typeId];
            contentBtn = go.transform.Find("ContentRoot").GetComponent<Button>();

            Transform rewardsTrans = go.transform.Find("ContentRoot/rewardPanel");
            getRewardBtn = go.transform.Find("ContentRoot/Button/getReward").GetComponent<Button>();
            noRewardBtn = go.transform.Find("ContentRoot/Button/noReward").gameObject;
            rewardTimesTip = go.transform.Find("ContentRoot/Tips").gameObject;
            rewardTimesTip.SetActiveEx(false);
            rewardTimesTipGo = go.transform.Find("ContentRoot/Tips/Text").gameObject;
            guanYingQuanTip = go.transform.Find("ContentRoot/UIGuanYingQuanTip").gameObject;
            SetVideoRewardsData(rewardsTrans, resultData.rewards);
            if (resultData.userCount == resultData.dayLimit)
            {
                rewardTimesTip.SetActiveEx(false);
                guanYingQuanTip.SetActiveEx(false);
                SetGetRewardBtnEnable(false);
                SetVideoRewardRedPoint(false);
            }
            else
            {
                // Exactly one of the two tips shows, chosen by whether FreeAdMgr reports
                // HasGuanYingQuan.
                if (MonoSingleton<FreeAdMgr>.Instance.HasGuanYingQuan())
                {
                    guanYingQuanTip.SetActiveEx(true);
                    rewardTimesTip.SetActiveEx(false);
                }
                else
                {
                    guanYingQuanTip.SetActiveEx(false);
                    rewardTimesTip.SetActiveEx(true);
                }
                rewardTimesTipGo.GetComponent<Text>().text = string.Format("剩余{0}次机会", resultData.dayLimit - resultData.userCount);

                SetGetRewardBtnEnable(true);
                // Listeners are replaced rather than added, so repeated info events do not stack
                // several SelectRewardToVideoShow calls on one click.
                getRewardBtn.onClick.RemoveAllListeners();
                getRewardBtn.onClick.AddListener(SelectRewardToVideoShow);
                contentBtn.onClick.RemoveAllListeners();
                contentBtn.onClick.AddListener(SelectRewardToVideoShow);
            }
        }

        /// <summary>
        /// Only sends the selection request. The ad result arrives later through WatchVedioHandler.
        /// </summary>
        private void SelectRewardToVideoShow()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgVideoRewardSelect();
            MonoSingleton<EvmeTia.GAManager>.Instance.track("ActivityVideoRewardGetReward");
        }

        /// <summary>
        /// Walks the reward panel's children and fills child i from rewards[i], so rewards needs at
        /// least as many entries as the panel has children. Counts of 10000 or more are divided by
        /// 10000 and given a suffix: 25000 shows "x2.5" plus the suffix, while 9999 shows "x9999".
        /// </summary>
        private void SetVideoRewardsData(Transform rewardsTrans, List<StoreProductItem> rewards)
        {
            for (int i = 0; i < rewardsTrans.childCount; i++)
            {
                rewardsTrans.GetChild(i).Find("desc").GetComponent<Text>().text = rewards[i].name;
                rewardsTrans.GetChild(i).Find("num").GetComponent<Text>().text = "x" + (rewards[i].count >= 10000 ? (rewards[i].count / 10000f).ToString() + "万" : rewards[i].count.ToString());
                rewardsTrans.GetChild(i).Find("pic").GetComponent<URLRawImage>().ImgUrl = rewards[i].pic;
                rewardsTrans.GetChild(i).Find("pic").GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            }
        }

        /// <summary>
        /// Swaps the getReward and noReward buttons. Passing false also turns off the whole-content
        /// button. Passing true leaves contentBtn.enabled as it was.
        /// </summary>
        private void SetGetRewardBtnEnable(bool status)
        {
            getRewardBtn.gameObject.SetActiveEx(status);
            noRewardBtn.gameObject.SetActiveEx(!status);
            if (!status)
            {
                contentBtn.enabled = false;
            }
        }

        /// <summary>
        /// The actId comes from the manager's typeId map. Clearing also records the activity as
        /// seen in RedPointMgr (value 1) and pushes the change to the manager's red-point summary.
        /// Setting only goes through SetActivityTabRedPoint, which can keep a visible badge but not
        /// show a hidden one.
        /// </summary>
        private void SetVideoRewardRedPoint(bool status)
        {
            string actId = Singleton<UIBulletinActivityMgr>.Instance.TypeIdToActId["ddz.act.wx.videoReward"];
            if (status)
            {
                SetActivityTabRedPoint(actId, true);
            }
            else
            {
                SetActivityTabRedPoint(actId, false);
                MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(actId, 1);
                Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
            }
        }

        /// <summary>
        /// Only records the ad click. The reward window opens from WatchVedioHandler once the ad
        /// callback reports success.
        /// </summary>
        private void PlayAdsForVideoReward()
        {
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
        }

        /// <summary>
        /// Opens the reward popup after a finished video. It returns silently when there is no
        /// result, and shows errorInfo when the server sent no reward but an error. Only reward[0]
        /// is shown, and the multiplier of 1 leaves its count unchanged.
        /// </summary>
        private void VideoEndOpenRewardWin()
        {
            if (Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result == null)
            {
                return;
            }
            if (Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.reward == null && Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.errorInfo != null)
            {
                GameCommon.ShowTips(Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.errorInfo);
                return;
            }
            List<RewardItem> rewardItems = new List<RewardItem>();
            ActivityVideoRewardItem rewardItem = Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.reward[0];
            string desc = rewardItem.desc;
            int multiple = 1;
            rewardItems.Add(new RewardItem(rewardItem.itemId, rewardItem.pic, "", multiple * rewardItem.count, 0));
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, CloseReward, "确定");
        }

        /// <summary>
        /// The claim is sent only when the popup closes, with argument 1, so a popup that stays
        /// open defers the claim.
        /// </summary>
        private void CloseReward()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgVideoRewardGet(1);
        }

        /// <summary>
        /// Applies a claim result. A leftCount of 0 switches to the exhausted state, clears the
        /// badge and asks the manager to recompute reward flags. Any other value refreshes the tip;
        /// for example, leftCount 2 shows 2.
        /// </summary>
        private void GetRewardRefreshData(object packageResult)
        {
            ActivityVideoRewardGetSubResult resultData = packageResult as ActivityVideoRewardGetSubResult;
            if (resultData.leftCount == 0)
            {
                rewardTimesTip.SetActiveEx(false);
                guanYingQuanTip.SetActiveEx(false);
                SetGetRewardBtnEnable(false);
                SetVideoRewardRedPoint(false);
                Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
            }
            else
            {
                if (MonoSingleton<FreeAdMgr>.Instance.HasGuanYingQuan())
                {
                    guanYingQuanTip.SetActiveEx(true);
                    rewardTimesTip.SetActiveEx(false);
                }
                else
                {
                    guanYingQuanTip.SetActiveEx(false);
                    rewardTimesTip.SetActiveEx(true);
                }
                rewardTimesTipGo.GetComponent<Text>().text = string.Format("剩余{0}次机会", resultData.leftCount);
            }
        }

        /// <summary>
        /// Runs only while the video reward still has chances, which is when one of the two tips is
        /// visible. It then re-picks which tip to show after the ticket count changes.
        /// </summary>
        private void UpdateGuanYingQuanCount()
        {
            if (guanYingQuanTip.activeSelf || rewardTimesTip.activeSelf)
            {
                if (MonoSingleton<FreeAdMgr>.Instance.HasGuanYingQuan())
                {
                    guanYingQuanTip.SetActiveEx(true);
                    rewardTimesTip.SetActiveEx(false);
                }
                else
                {
                    guanYingQuanTip.SetActiveEx(false);
                    rewardTimesTip.SetActiveEx(true);
                }
            }
        }
        /// <summary>
        /// Fills the buyu login content. The slot transforms are looked up once, keyed on
        /// morningTrans being null. loginRewards entry i drives slot i, so the list must hold at
        /// most three entries. Every state button's listener is replaced on each call, and each
        /// slot's time range, first reward count and visible state button are refreshed.
        /// </summary>
        private void GetBuyuRewardRefreshData(object packageResult)
        {
            ActivityBuyuRewardInfoSubResult subResult = packageResult as ActivityBuyuRewardInfoSubResult;
            if (morningTrans == null)
            {
                // Reads the "ddz.act.wx.newfishLogin" content. That object must already be
                // instantiated, which happens when its tab is selected.
                GameObject go = activityContentGoDic["ddz.act.wx.newfishLogin"].transform.gameObject;
                morningTrans = go.transform.Find("ContentRoot/morning");
                noonTrans = go.transform.Find("ContentRoot/noon");
                afternoonTrans = go.transform.Find("ContentRoot/afternoon");
                limitTime = go.transform.Find("ContentRoot/limitTimeTxt").GetComponent<Text>();
                cycleCount = go.transform.Find("ContentRoot/cycleTimeTxt").GetComponent<Text>();
                rewardsShowTrans = new List<Transform>() { morningTrans, noonTrans, afternoonTrans };
            }
            cycleCount.text = subResult.cycleLeft.ToString();
            limitTime.text = string.Format("{0}-{1}", subResult.startTime, subResult.endTime);
            for (int i = 0; i < subResult.loginRewards.Count; i++)
            {
                // A for-loop variable is shared by all iterations. Copying it gives each listener
                // its own slot index.
                int index = i;
                rewardsShowTrans[index].Find("state/waitReceive").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/waitReceive").GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        GameCommon.ShowTips("还未到登陆时间哦！");
                    });
                rewardsShowTrans[index].Find("state/gotoBuyu").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/gotoBuyu").GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        SoundMgr.Instance.PlayVoice("effect_btn_click");
                        MonoSingleton<ScenesMgr>.Instance.EnterBuyu("fish_reward", false, false);
                        MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickBuyuRewardGoFish");
                    });
                rewardsShowTrans[index].Find("state/toReceive").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/toReceive").GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        SoundMgr.Instance.PlayVoice("effect_btn_click");

                        List<RewardItem> rewards = new List<RewardItem>();
                        rewards.Clear();
                        List<Reward> rawRewards = subResult.loginRewards[index].rewards;
                        for (int j = 0; j < rawRewards.Count; j++)
                        {
                            RewardItem reward = new RewardItem(rawRewards[j].itemId, "", "", rawRewards[j].count, 0);
                            rewards.Add(reward);
                        }
                        // A hasExtra value of 1 appends the shared extraReward, using pic_yuan
                        // when it is non-empty and pic otherwise, and marks it with the last
                        // constructor argument 1.
                        if (subResult.loginRewards[index].hasExtra == 1)
                        {
                            RewardItem reward = null;
                            if (string.IsNullOrEmpty(subResult.extraReward.pic_yuan))
                            {
                                reward = new RewardItem(subResult.extraReward.itemId, subResult.extraReward.pic, "", subResult.extraReward.count, 1);
                            }
                            else
                            {
                                reward = new RewardItem(subResult.extraReward.itemId, subResult.extraReward.pic_yuan, "", subResult.extraReward.count, 1);
                            }
                            rewards.Add(reward);
                        }
                        // Stored before any popup appears, so GetBuyuRewardBase sends the id of
                        // the clicked slot.
                        buyuReward.rewardId = subResult.loginRewards[index].id;
                        MonoSingleton<GAHelper>.Instance.TrackAdboxShow("fishgift3times", index);
                        
                        // When LobbyMgr reports adclosed, the base reward is claimed at once
                        // without the popup. Otherwise the popup offers base and multiplied
                        // buttons.
                        if (MonoSingleton<LobbyMgr>.Instance.adclosed)
                        {
                            GetBuyuRewardBase();
                        }
                        else
                        {
                            UIRewardPopupsMgr.Instance.OpenWindowADS(rewards,
                            GetBuyuRewardBase, "确定",
                            GetBuyuRewardMultiple, "3倍领取");
                        }

                    });
                // Selects the non-high claim path (isHigh 0). The actual request is sent by
                // WatchVedioHandler when the ad callback for the buling type succeeds.
                rewardsShowTrans[index].Find("state/videoReceive").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/videoReceive").GetComponent<Button>().onClick.AddListener(
                    () =>
                    {
                        SoundMgr.Instance.PlayVoice("effect_btn_click");
                        buyuReward.rewardId = subResult.loginRewards[index].id;
                        buyuReward.isHigh = 0;
                        PlayAdsForBuyuRewardBulingGet(index);
                        MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickBuyuRewardBuling");
                    }
                    );
                // timeRange must hold at least two entries and rewards at least one, otherwise
                // these indexers throw.
                rewardsShowTrans[index].Find("loginTime").GetComponent<Text>().text = string.Format("{0}-{1}", subResult.loginRewards[index].timeRange[0], subResult.loginRewards[index].timeRange[1]);
                //显示的奖励个数
                rewardsShowTrans[index].Find("rewardsTxt").GetComponent<Text>().text = string.Format("X{0}", GameCommon.ConvertLongNum2DisplayStrStore(subResult.loginRewards[index].rewards[0].count));
                //状态更新
                ShowTransButtonState(rewardsShowTrans[index], subResult.loginRewards[index].state);
            }
        }

        //显示对应状态的button按钮
        private void ShowTransButtonState(Transform trans, int webState)
        {
            Transform buttonTrans = trans.Find("state");
            for (int i = 0; i < buttonTrans.childCount; i++)
            {
                if (buttonTrans.GetChild(i).name == ButtonsNameToWebState[webState])
                {
                    //激活
                    buttonTrans.GetChild(i).gameObject.SetActiveEx(true);
                }
                else
                {
                    //非激活
                    buttonTrans.GetChild(i).gameObject.SetActiveEx(false);
                }
            }

        }

        private void PlayAdsForBuyuRewardBulingGet(int index)
        {
            // The ad position sent is index + 1, so slots 0, 1 and 2 report 1, 2 and 3.
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(index + 1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
        }

        /// <summary>
        /// Claims the slot stored in buyuReward with multiplier flag 0, using the currently
        /// selected actId.
        /// </summary>
        private void GetBuyuRewardBase()
        {
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgGetLoginBuyuRewards(buyuReward.rewardId, 0, selectedActivityTabActId);
        }

        /// <summary>
        /// Only records the click, with -1 as the position.
        /// </summary>
        private void GetBuyuRewardMultiple()
        {
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(-1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
        }

        /// <summary>
        /// Handles a granted buyu claim. It first re-requests login info so the slots refresh,
        /// closes the choice popup, resets buyuReward, and then shows the items the server actually
        /// granted, with extraReward appended when present.
        /// </summary>
        private void GetBuyuRewards(object packageResult)
        {
            //重新拉取信息更新页面刷新
            GetBuyuInfoRefresh();
            //显示的奖励取决于服务器返回的item
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            buyuReward = new BuyuRewardGet();
            ActivityBuyuRewardGetSubResult subResult = packageResult as ActivityBuyuRewardGetSubResult;
            List<RewardItem> rewards = new List<RewardItem>();
            rewards.Clear();
            List<Reward> rawRewards = subResult.rewards;
            for (int j = 0; j < rawRewards.Count; j++)
            {
                RewardItem reward = new RewardItem(rawRewards[j].itemId, "", "", rawRewards[j].count, 0);
                rewards.Add(reward);
            }
            if (subResult.extraReward != null)
            {
                RewardItem reward = null;
                if (string.IsNullOrEmpty(subResult.extraReward.pic_yuan))
                {
                    reward = new RewardItem(subResult.extraReward.itemId, subResult.extraReward.pic, "", subResult.extraReward.count, 1);
                }
                else
                {
                    reward = new RewardItem(subResult.extraReward.itemId, subResult.extraReward.pic_yuan, "", subResult.extraReward.count, 1);
                }
                rewards.Add(reward);
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, CloseBuyuEndReward, "确定");
        }

        /// <summary>
        /// Closing the grant popup asks the manager to recompute reward flags.
        /// </summary>
        private void CloseBuyuEndReward()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();

        }

        /// <summary>
        /// Uses selectedActivityTabActId, so the refresh targets whichever tab is selected.
        /// UI_BUYU_LOGIN_SUCCESS also triggers it.
        /// </summary>
        private void GetBuyuInfoRefresh()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(selectedActivityTabActId, "newfish_login_info");
        }

        /// <summary>
        /// Parses "flag#adType". For example, "1#video_reward" opens the video reward window, and
        /// "0#video_reward" re-enables getRewardBtn. Strings with fewer than two fields are
        /// ignored. A non-numeric flag makes int.Parse throw.
        /// </summary>
        private void WatchVedioHandler(string param)
        {
            string[] videoCallBackParam = param.Split('#');
            if (videoCallBackParam.Length < 2)
            {
                return;
            }
            if (int.Parse(videoCallBackParam[0]) == 1)
            {
                switch (videoCallBackParam[1])
                {
                    case AD_TYPE_BULLETIN_ACTIVITY_VIDEO_REWARD:
                        VideoEndOpenRewardWin();
                        MonoSingleton<EvmeTia.GAManager>.Instance.track("ActivityVideoRewardVideoOverForToReceived");
                        break;
                    case AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_BULING:
                        // Uses the multiplier flag set by the slot click, which is 0 from the
                        // videoReceive button.
                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgGetLoginBuyuRewards(buyuReward.rewardId, buyuReward.isHigh, selectedActivityTabActId);
                        break;
                    case AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_HIGH:
                        // The high ad type always claims with flag 1, whatever buyuReward.isHigh
                        // holds.
                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgGetLoginBuyuRewards(buyuReward.rewardId, 1, selectedActivityTabActId);
                        break;
                    default:
                        break;
                }

            }
            else
            {
                if (AD_TYPE_BULLETIN_ACTIVITY_VIDEO_REWARD == videoCallBackParam[1])
                {
                    getRewardBtn.enabled = true;
                }
            }
        }

        /// <summary>
        /// The index must be valid for both bulletinItemList and proclaimList, which share order.
        /// The previous tab's selected art is reverted before the new one is marked, and its body
        /// is loaded through SetBulletinContent.
        /// </summary>
        private void SetSelectedBulletinTab(int index)
        {
            if (null != selectedBulletinTab)
            {
                selectedBulletinTab.transform.Find("selected").gameObject.SetActiveEx(false);
                selectedBulletinTab.transform.Find("unselect_wenzi").gameObject.SetActiveEx(true);
            }

            selectedBulletinTab = bulletinItemList[index];
            selectedBulletinTab.transform.Find("selected").gameObject.SetActiveEx(true);
            selectedBulletinTab.transform.Find("unselect_wenzi").gameObject.SetActiveEx(false);
            SetBulletinContent(proclaimList[index].actId);
        }

        /// <summary>
        /// Runs in this order: analytics for two types, deselect the old tab, hide the old content,
        /// record actId, then show the new tab. If the actId has no tab or its type has no entry in
        /// activityContentGoDic, it stops after hiding, leaving no content shown. An existing
        /// content object is shown at once. A null entry loads the type's own prefab first. The
        /// optional action runs only after GetActivityContent.
        /// </summary>
        private void SetSelectedActivityTab(string actId, System.Action action = null)
        {
            string typeId = Singleton<UIBulletinActivityMgr>.Instance.GetTypeIdByActId(actId);
            // An empty defaultTabId means the tab was not opened through a manager redirect, so
            // only such selections of the newfish type are tracked.
            if (Singleton<UIBulletinActivityMgr>.Instance.defaultTabId == "" && typeId == "ddz.act.wx.newfishLogin")
            {
                MonoSingleton<EvmeTia.GAManager>.Instance.track("ClickActivityBuyuShow");
            }
            switch (typeId)
            {
                case "ddz.act.wx.videoReward":
                    MonoSingleton<GAHelper>.Instance.TrackAdboxShow("adactivity", 1);
                    break;
                case "ddz.act.wx.newfishLogin":
                    MonoSingleton<GAHelper>.Instance.TrackAdboxShow("fishgift", 1);
                    break;
                default:
                    break;
            }
            // The old tab is reverted only when a content object was shown with it, so a tab whose
            // content never loaded keeps its selected art.
            if (null != selectedActivityTab && null != selectedActivityContent)
            {
                selectedActivityTab.transform.Find("selected").gameObject.SetActiveEx(false);
                selectedActivityTab.transform.Find("unselect_wenzi").gameObject.SetActiveEx(true);
            }
            if (null != selectedActivityContent)
            {
                selectedActivityContent.SetActiveEx(false);
            }
            // Recorded before the existence check, so a later click on the same actId is ignored
            // even when this call returned early.
            selectedActivityTabActId = actId;
            if (!activityTabDic.ContainsKey(actId) || !activityContentGoDic.ContainsKey(typeId))
            {
                return;
            }
            selectedActivityTab = activityTabDic[actId];
            selectedActivityTab.transform.Find("selected").gameObject.SetActiveEx(true);
            selectedActivityTab.transform.Find("unselect_wenzi").gameObject.SetActiveEx(false);

            // Unity's bool conversion is false for both null and destroyed objects, and either
            // leads to the load branch.
            if (activityContentGoDic[typeId])
            {
                selectedActivityContent = activityContentGoDic[typeId];
                GetActivityContent(actId);
                action?.Invoke();
            }
            else
            {
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(string.Format(PATH_ACTIVITY_ASSES, Singleton<UIBulletinActivityMgr>.Instance.registeredActivity[typeId]), typeof(GameObject), (Object pref) =>
                {
                    // Checked again inside the callback, so two loads for the same type create
                    // only one copy. A callback that finds the object already present does
                    // nothing, including not running the action.
                    if (activityContentGoDic[typeId] == null)
                    {
                        activityContentGoDic[typeId] = Instantiate(pref as GameObject, actContGo.transform).gameObject;
                        activityContentGoDic[typeId].transform.name = Singleton<UIBulletinActivityMgr>.Instance.registeredActivity[typeId];
                        activityContentGoDic[typeId].SetActiveEx(false);
                        selectedActivityContent = activityContentGoDic[typeId];
                        GetActivityContent(actId);
                        action?.Invoke();
                    }
                }, true);
            }
        }
        private void changeLeftTabPosition(string actId)
        {
            int activityCount = 0;
            for (int i = 0; i < Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act.Count; i++)
            {
                if (Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId.ContainsKey(Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act[i].actId))
                    activityCount++;
            }
        }

        /// <summary>
        /// Activates the content, then sends at most one request per typeId for this instance.
        /// Types flagged by the manager's NoReq, or already listed in activityDic, are skipped. For
        /// example, selecting the videoReward tab twice sends "videoReward_info" once. Because
        /// activityDic is never cleared, reopening the view does not re-send; content objects keep
        /// what they last showed.
        /// </summary>
        private void GetActivityContent(string actId)
        {
            selectedActivityContent.SetActiveEx(true);
            string typeId = Singleton<UIBulletinActivityMgr>.Instance.GetTypeIdByActId(actId);
            // The ZFB button listener is attached once, keyed on iosZFBRewardBtn being null. No
            // request is sent for this type.
            if (typeId == "ddz.act.wx.alipay")
            {
                if(iosZFBRewardBtn == null)
                {
                    Transform trans = activityContentGoDic["ddz.act.wx.alipay"].transform;
                    iosZFBRewardBtn = trans.Find("ContentRoot/BtnReward").GetComponent<Button>();
                    IOSZFBActInit();
                }
            }
            else if (typeId == "ddz.act.common_one_button")
            {
                ActivityCarnivalResult resultDate = new ActivityCarnivalResult();
                resultDate.actId = actId;
                resultDate.result = new CarnivalResult();
                foreach (var item in activityList)
                {
                    if (actId.Equals(item.actId))
                    {
                        resultDate.result.pic = item.pic;
                        break;
                    }                
                }
                SetBounchMatchContent(resultDate);
                return;
            }

            if (Singleton<UIBulletinActivityMgr>.Instance.NoReq(typeId))
            {
                return;
            }
            if (activityDic == null)
            {
                activityDic = new List<string>();
            }
            if (activityDic.Contains(typeId))
            {
                return;
            }
            activityDic.Add(typeId);

            switch (typeId)
            {
                case "ddz.act.wx.videoReward":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "videoReward_info");
                    break;
                case "ddz.act.wx.newfishLogin":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "newfish_login_info");
                    break;
                // The enter button is rebound with this actId each time. The background picture
                // comes from the manager's preview data for the type, which must exist, because
                // info.pic is read without a check.
                case "ddz.act.wx.scoreBoard":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgScoreBoardActivityPreview(actId);
                    Transform ScoreboardTrans = activityContentGoDic["ddz.act.wx.scoreBoard"].transform;
                    enterMasterTournamemtBtn = ScoreboardTrans.Find("ContentRoot/Button").GetComponent<Button>();
                    enterMasterTournamemtBtn.onClick.RemoveAllListeners();
                    enterMasterTournamemtBtn.onClick.AddListener(() => { EnterMasterTournamemt(actId); });
                    masterImg = ScoreboardTrans.Find("ContentRoot/BackGround/img_bg").GetComponent<URLRawImage>();
                    Act info = Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData(typeId);
                    masterImg.ImgUrl = info.pic;
                    break;
                
                // These daily-task types share one path. A request is sent only when actId differs
                // from curActId. curActId is then updated here and in the manager, and later
                // content and reward handlers use it.
                case "ddz.act.wx.dailyTask":
                case "ddz.act.wx.dailyTaskComboBomb":
                case "ddz.act.wx.dailyTaskBigBang":
                case "ddz.act.wx.dailyTaskQixing":
                case "ddz.act.wx.dailyTaskQiXing3D":
                case "ddz.act.wx.dailyTaskClassic":
                    if(!string.Equals(curActId,actId))
                    {
						Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "daily_task");

					}

					curActId = actId;
					Singleton<UIBulletinActivityMgr>.Instance.curActId = actId;
					break;
                case "ddz.act.wx.smallTarget2":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "smallTargetRulesV2");
                    break;
                // The bind-phone component is added to the content object once and reused on later
                // selections.
                case "ddz.act.wx.phoneBind":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "phone_bind_info");
                    if (_bindPhone == null)
                    {
                        Transform pice = activityContentGoDic["ddz.act.wx.phoneBind"].transform;
                        _bindPhone = pice.gameObject.AddComponent<ActivityBindPhone>();

                    }
                    break;
                case "ddz.act.subscriptionTry":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "subscription_try_info");
                    break;
                case "ddz.act.wx.carnival":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "carnival_info");
                    break;
                // The component must exist before SetCarnivalContentDy receives data, because that
                // handler calls it without a check.
                case "ddz.act.wx.newYearBundle":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "new_year_bundle");
                    if(_carnivalDyPanel == null)
                    {
                        GameObject go = activityContentGoDic["ddz.act.wx.newYearBundle"];
                        _carnivalDyPanel = go.AddComponent<CarnivalDyComponent>();
                    }
                    break;
                // The exchange controls are looked up and CDKComponent is added once.
                // SetCDKPackageContent uses cdkPanel without a check, so this branch must run
                // before that event arrives.
                case "ddz.act.wx.exchangeCode":
                    Singleton<UIBulletinActivityMgr>.Instance.SendCDKInfoMsg();
                    if (cdkeyBtn == null)
                    {
                        Transform _TF =  activityContentGoDic["ddz.act.wx.exchangeCode"].transform;
                        cdkeyBtn = _TF.Find("ContentRoot/Button_exchange/getReward").GetComponent<Button>();
                        QQCopyBtn = _TF.Find("ContentRoot/Text/Text2/Button").GetComponent<Button>();
                        InputContentTxt = _TF.Find("ContentRoot/InputContentTxt").GetComponent<InputField>();
                        cdkeyText = _TF.Find("ContentRoot/InputContentTxt/Text").GetComponent<Text>();
                        cdkPanel = _TF.gameObject.AddComponent<CDKComponent>();
                        cdkeyActInit();
                    }
                    break;
                case "ddz.act.wx.newerSignin":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "get_newer_signin_info");
                    break;
                case "ddz.act.wx.invitational":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "invitational_act_info");
                    break;
                case "ddz.act.defending_anchor_desc":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "defending_anchor_desc");
                    break;
                // The rank request is sent with 1 as its argument.
                case "ddz.act.defending_anchor":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgDefending_Anchor_Rank(1);
                    break;
                case "ddz.act.wx.bonusMatch":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgBounchMatchRules();
                    break;
                case "ddz.act.wx.3d_fish":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "3d_fish_info");
                    break;
                case "ddz.act.chip_challenge":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "chip_challenge_info");
                    break;
                case "ddz.act.themeRelease":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "theme_release_info");
                    break;
                case "ddz.act.grandFestival":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "grand_festival_info");
                    break;
                // No request is sent here. The content is filled straight from the manager's
                // preview data.
                case "ddz.act.wenjuandiaocha":
                    SetPicAndUrlContent(typeId);
                    break;
                case "ddz.act.wx.friendTable":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "friend_table_info");
                    break;
                case "ddz.act.activityRecruitment":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "activity_recruitment_info");
                    break;
				case "ddz.act.chunjiezhutihua":
					Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "chunjiezhutihua_info");
					break;
				//神秘商店
				case "ddz.act.mysteryShopV2":
					Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "mystery_shop_v2_info");
					break;
				case "ddz.act.wishSavingsBook":
					Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "wish_savings_book_info");
					break;
				case "ddz.act.activityVoting":
					Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "activity_voting_info");
					break;
			
				// The picture comes from the matching entry in the manager's activity list. The
				// click opens UIDragonPalaceView and marks the activity as seen only when actId is
				// exactly "treasure".
				case "ddz.act.treasure":
                    // 天宫涌宝活动
                    Transform  trans = activityContentGoDic[typeId].transform;
                    Button enterButton = trans.Find("ContentRoot").GetComponent<Button>();
                    for (int i = 0; i < Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act.Count; i++)
                    {
                        if (actId == Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act[i].actId)
                        {
                            trans.Find("ContentRoot/Image").GetComponent<URLRawImage>().ImgUrl = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act[i].pic;
                            break;
                        }
                    }
                    
                    enterButton.onClick.RemoveAllListeners();
                    enterButton.onClick.AddListener(() =>
                    {
                        if (actId == "treasure")
                        {
                            MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(actId, 1);
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDragonPalaceView>();
                        }
                    });
                    break;
                // No request is sent here. The content is filled from preview data and the reward
                // button is bound.
                case "ddz.act.wx.pushMessage":       // 推送领奖
                    InitPushMessageInfo(typeId);
                    break;
                case "ddz.act.luckyHunt":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "lucky_hunt_info");
                    break;
                //周周领现金
                case "ddz.act.wx.weeklyPay":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "weekly_pay_info");
                    break;
                case "ddz.act.dualDan":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "dual_dan_info");
                    break;
                case "ddz.act.dualDanSprint":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "dual_dan_sprint_info");
                    break;
                case "ddz.act.peakMatch":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "peakMatch_info");
                    break;
                case "ddz.act.jinbipengzhang":
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(actId, "jinbipengzhang_info");
                    break;
            }
        }

        /// <summary>
        /// Bulletin tabs are destroyed at once and activity tabs after 0.1 seconds. Both
        /// collections are cleared so the next UpdateData can rebuild them without duplicate keys.
        /// Content objects are only hidden, because activityContentGoDic keeps them for reuse.
        /// </summary>
        private void InactAllItem()
        {
            for (int i = 0; i < bulletinItemList.Count; i++)
            {
                Destroy(bulletinItemList[i]);
            }
            bulletinItemList.Clear();

            foreach (GameObject go in activityContentGoDic.Values)
            {
                if (go)
                {
                    go.SetActiveEx(false);
                }
            }

            foreach (GameObject go in activityTabDic.Values)
            {
                Destroy(go, 0.1f);
            }
            activityTabDic.Clear();
        }

        /// <summary>
        /// Runs once from initView. The close button asks the manager to close the window and sends
        /// UI_PUSH_WINDOW_CLOSED.
        /// </summary>
        private void RegisterBtnClickHandler()
        {
            GetButtonByName("btn_x").onClick.AddListener(() =>
            {
                Singleton<UIBulletinActivityMgr>.Instance.CloseWindow();
                EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            });

            goActivity.GetComponent<Button>().onClick.AddListener(() =>
            {
                ShowActitvity(true);
            });

            goBulletin.GetComponent<Button>().onClick.AddListener(() =>
            {
                ShowBulletin(true);
            });
        }
        private void UnRegisterBtnClickHandler()
        {
            // btn_bulletin and btn_activity resolve to goBulletin and goActivity through
            // PATH_GO_BUTTON, so their initView listeners are removed here as well.
            GetButtonByName("btn_x").onClick.RemoveAllListeners();
            GetButtonByName("btn_bulletin").onClick.RemoveAllListeners();
            GetButtonByName("btn_activity").onClick.RemoveAllListeners();
        }

        /// <summary>
        /// isClick is true only for a user click, so the sound plays only then. The scoreboard
        /// marquee background is hidden because it sits outside the activity panel.
        /// </summary>
        private void ShowBulletin(bool isClick = false)
        {
            if (isClick)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
            scoreboardLedBg.SetActiveEx(false);
            SetBulActActive(false);
        }

        /// <summary>
        /// On the first show, when no content has been selected, the manager's defaultTabId is
        /// cleared, a default tab is picked and the marquee starts if that tab is the scoreboard.
        /// On later shows, only the marquee check runs. Both paths index activityContentGoDic with
        /// the scoreboard typeId, so that type must be registered.
        /// </summary>
        private void ShowActitvity(bool isClick = false)
        {
            if (isClick)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            }
            QDebug.Log("UIBulletinActivityView ShowActivity");
            SetBulActActive(true);
            if (selectedActivityContent == null)//第一次初始化
            {
                Singleton<UIBulletinActivityMgr>.Instance.defaultTabId = "";
                SetDefaultSelectedTabActId();
                SetSelectedActivityTab(defaultSelectedActivityTabActId, () =>
                {
                    if (selectedActivityContent == activityContentGoDic["ddz.act.wx.scoreBoard"] && selectedActivityContent.activeSelf)
                    {
                        ScoreboardLed();
                    }
                });

            }
            else
            {
                if (selectedActivityContent == activityContentGoDic["ddz.act.wx.scoreBoard"] && selectedActivityContent.activeSelf)
                {
                    ScoreboardLed();
                }

            }
        }
        #endregion
        #region 活动承载
        /// <summary>
        /// Shows one of the two content panels and hides the other, then updates both top tabs'
        /// art. A missing panel is skipped.
        /// </summary>
        private void SetBulActActive(bool showActivity)
        {
            Transform trans = transform.Find(PATH_GO_ACTIVITY);
            if (null != trans)
            {
                GameObject go = trans.gameObject;
                go.SetActiveEx(showActivity);
            }
            Transform trans1 = transform.Find(PATH_GO_BULLETIN);
            if (null != trans1)
            {
                GameObject go1 = trans1.gameObject;
                go1.SetActiveEx(!showActivity);
            }
            SetTabPic(goActivity, goBulletin, showActivity);
            SetTabPic(goBulletin, goActivity, !showActivity);
        }

        /// <summary>
        /// When selected is true, goTab shows img_selected and otherTab shows "unselected". For
        /// example, SetBulActActive(true) first turns on the activity tab's highlight and the
        /// bulletin tab's "unselected" art. The second call, with false, then turns off the
        /// bulletin tab's highlight and the activity tab's "unselected" art.
        /// </summary>
        private void SetTabPic(GameObject goTab, GameObject otherTab, bool selected)
        {
            otherTab.transform.Find("unselected").gameObject.SetActiveEx(selected);

            goTab.transform.Find("img_selected").gameObject.SetActiveEx(selected);

        }
        #endregion
        #region 活动公告信息
        /// <summary>
        /// Builds both tab lists, then selects defaults. Bulletin 0 is selected, or the proclaim
        /// matching defaultTabId, in which case the view also switches to the bulletin panel. Next
        /// it picks and selects the default activity tab and marks it as seen. Red points are
        /// reapplied before that selection.
        /// </summary>
        public void UpdateData()
        {
            UpdateBulletinData();
            UpdateActivityData();

            // A defaultTabId that matches a proclaim wins over the panel chosen in OnEnable,
            // because ShowBulletin(false) switches panels.
            if (proclaimList != null && proclaimList.Count > 0)
            {
                SetSelectedBulletinTab(0);
                if (!string.IsNullOrEmpty(Singleton<UIBulletinActivityMgr>.Instance.defaultTabId))
                {
                    for (int i = proclaimList.Count, j = 0; j < i; j++)
                    {
                        if (proclaimList[j].actId == Singleton<UIBulletinActivityMgr>.Instance.defaultTabId)
                        {
                            SetSelectedBulletinTab(j);
                            ShowBulletin(false);
                            break;
                        }
                    }
                }
            }

            if (activityList != null && activityList.Count > 0)
            {
                // Recomputes the default activity for this build. It reads activityList, which
                // OnEnable has already refreshed.
                SetDefaultSelectedTabActId();
                if (!string.IsNullOrEmpty(Singleton<UIBulletinActivityMgr>.Instance.defaultTabId))
                {
                    for (int i = activityList.Count, j = 0; j < i; j++)
                    {
                        if (activityList[j].actId == Singleton<UIBulletinActivityMgr>.Instance.defaultTabId)
                        {
                            SetDefaultSelectedTabActId();
                            break;
                        }
                    }
                }
            }

            // Runs after the tabs exist, because it indexes activityTabDic by every actId in
            // activityList.
            UpdateActivityRedPointData();

            if (activityList != null && activityList.Count > 0)
            {
                selectedActivityTabActId = defaultSelectedActivityTabActId;
                SetSelectedActivityTab(defaultSelectedActivityTabActId);
                changeLeftTabPosition(defaultSelectedActivityTabActId);
                // Opening a tab by default counts as viewing it. The local red data is set to 1
                // and the manager's summary is refreshed.
                MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(defaultSelectedActivityTabActId, 1);
                Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
                // These two actIds also have their tab badge hidden right away when selected by
                // default.
                switch (defaultSelectedActivityTabActId)
                {
                    case "wenjuandiaocha":
                    case "peakMatch":
                        SetActivityTabRedPoint(defaultSelectedActivityTabActId, false);
                        break;
                }
            }
        }

        /// <summary>
        /// 更新公告【服务器是返回的排序结果】也即item次序:公告 也只能看见这么多
        /// </summary>
        private void UpdateBulletinData()
        {
            if (proclaimList != null)
            {
                // Creating and filling in the same loop keeps bulletinItemList[i] paired with
                // proclaimList[i].
                for (int i = 0; i < proclaimList.Count; i++)
                {
                    GenNewBulletinItem(proclaimList[i].actId);
                    SetBulletinTabInfo(i);

                    bulletinItemList[i].SetActiveEx(true);
                }
            }
        }

        /// <summary>
        /// 生成新的标签
        /// </summary>
        private void GenNewBulletinItem(string actId)
        {
            // The label and red point of the shared tab prefab are hidden, because bulletin tabs
            // use neither.
            GameObject tabPref = Instantiate(tabItem, bulletinTabPanel.transform);
            tabPref.transform.Find("img_label_bg").gameObject.SetActiveEx(false);
            tabPref.transform.Find("redPointSimple").gameObject.SetActiveEx(false);

            tabPref.transform.Find("selected").gameObject.SetActiveEx(false);
            tabPref.transform.Find("unselect_wenzi").gameObject.SetActiveEx(true);
            bulletinItemList.Add(tabPref);
        }

        /// <summary>
        /// 更新活动
        /// </summary>
        private void GenNewActivityItem(string actId)
        {
            // The tab object is named after its actId. Dictionary.Add throws on a duplicate actId,
            // so callers check ContainsKey first.
            GameObject tabPref = Instantiate(tabItem, activityTabPanel.transform);
            tabPref.gameObject.name = actId;
            activityTabDic.Add(actId, tabPref);
            tabPref.transform.Find("selected").gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// The index is a parameter captured by the listener, so each tab selects its own proclaim.
        /// Clicks do nothing while the manager's isCanClickTab is false.
        /// </summary>
        private void SetBulletinTabInfo(int index)
        {
            SetTabDescPic(bulletinItemList[index].transform, proclaimList[index].desc);
            Button tabBtn = bulletinItemList[index].GetComponent<Button>();
            tabBtn.onClick.RemoveAllListeners();
            tabBtn.onClick.AddListener(() =>
            {
                if (!Singleton<UIBulletinActivityMgr>.Instance.isCanClickTab)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                SetSelectedBulletinTab(index);
            });
        }

        /// <summary>
        /// The badge stays visible only if active is true, it is already visible and RedPointMgr
        /// still shows it for today; anything else hides it. For example, a visible badge with
        /// active true but already seen today is hidden. This method cannot reveal a hidden badge.
        /// An unknown actId logs an error and returns.
        /// </summary>
        private void SetActivityTabRedPoint(string actId, bool active)
        {
            GameObject go;
            if (!activityTabDic.TryGetValue(actId, out go))
            {
                Debug.LogError("Not find actId : " + actId);
                return;
            }
            GameObject redPoint = go.transform.Find("redPointSimple").gameObject;
            bool isRedPointShow = MonoSingleton<RedPointMgr>.Instance.GetActivityLocalRedPointToday(actId);
            redPoint.SetActiveEx(active && redPoint.activeSelf && isRedPointShow);
        }

        /// <summary>
        /// Tab栏对应的信息
        /// </summary>
        private void SetActivityTabInfo(int index, bool canBuy)
        {
            string actId = activityList[index].actId;
            SetTabDescPic(activityTabDic[actId].transform, activityList[index].desc);
            SetActivityTabLabel(actId, activityList[index].typeId, activityTabDic[actId].transform);
            SetActivityTabRedPoint(actId, canBuy);

            activityTabDic[actId].GetComponent<Button>().onClick.RemoveAllListeners();
            activityTabDic[actId].GetComponent<Button>().onClick.AddListener(() =>
            {
                if (!Singleton<UIBulletinActivityMgr>.Instance.isCanClickTab)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (actId == selectedActivityTabActId)
                {
                    return;
                }
                SetSelectedActivityTab(actId);
                if (Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId[actId] != "ddz.act.wx.scoreBoard")
                {
                    scoreboardLedBg.SetActiveEx(false);
                }
                if (Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId.ContainsKey(actId))
                {
                    string typeId = Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId[actId];
                    switch (typeId)
                    {
                        // These types leave the badge untouched on click. Their own content
                        // handlers decide when the badge clears.
                        case "ddz.act.wx.dailyTask":
                        case "ddz.act.wx.dailyTaskComboBomb":
                        case "ddz.act.wx.dailyTaskBigBang":
                        case "ddz.act.wx.dailyTaskQixing":
                        case "ddz.act.wx.dailyTaskClassic":
                        case "ddz.act.wx.bonusMatch":
                        case "ddz.act.activityVoting":
                        case "ddz.act.wx.newfishLogin":
                        case "ddz.act.grandFestival":
                        case "ddz.act.wx.scoreBoard":
                        case "ddz.act.wx.newerSignin":
                        case "ddz.act.chip_challenge":
                        case "ddz.act.wx.phoneBind":
                        case "ddz.act.wx.carnival":
                        case "ddz.act.wx.newYearBundle":
                        case "ddz.act.wx.alipay":
                        case "ddz.act.subscriptionTry":
                        case "ddz.act.luckyHunt":
                        case "ddz.act.wx.weeklyPay":
                        case "ddz.act.dualDan":
                        case "ddz.act.jinbipengzhang":
                        case "ddz.act.dualDanSprint":
                            break;
                        case "ddz.act.wx.videoReward":
                            MonoSingleton<EvmeTia.GAManager>.Instance.track("ActivityVideoRewardTabClick");
                            break;
                        // Sends the stored picture URL to ShowPicUpdate, then treats the tab as
                        // seen. Only actIds that UpdateActivityData recorded in ActidForPic can be
                        // looked up here.
                        case "ddz.act.wx.publicize":
                            EventCenter.Instance.SendEvent(UIEventType.UI_ACTIVITY_PUBLICIZE, ActidForPic[actId]);
                            SetActivityTabRedPoint(actId, false);
                            MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(actId, 1);
                            Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
                            break;
                        case "ddz.act.wx.pushMessage":       // 推送领奖
                            bool hasReward = false;
                            // With push messages off, hasReward stays false and the badge hides.
                            // With them on, it follows the manager's hasRewardBool for this type.
                            if (MonoSingleton<UISettingMgr>.Instance.isOpenedPushMessage == true)
                            {
                                hasReward = Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData("ddz.act.wx.pushMessage").hasRewardBool;
                            }
                            SetActivityTabRedPoint(actId, hasReward);
                            MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(actId, 1);
                            Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
                            break;
                        // Unlike the default branch, the manager's red-point summary is not
                        // refreshed here.
                        case "ddz.act.peakMatch":
                            string[] paramsPeakMatch = new string[]
                            {
                                "card1", "activity_center",
                                "card2", "label"
                            };
                            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
                                "peakMatch", paramsPeakMatch);
                            SetActivityTabRedPoint(actId, false);
                            MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(actId, 1);
                            break;
                        default:
                            // This actId returns before the badge handling, so its badge and
                            // seen-state are left as they are.
                            if ("rolePieceInfo".Equals(actId))
                            {
                                return;
                            }
                            SetActivityTabRedPoint(actId, false);
                            MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(actId, 1);
                            Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
                            break;
                    }
                }

            });
        }

        /// <summary>
        /// Selects a tab named by an event rather than a click. An actId the manager does not know
        /// shows a tip instead. Its badge handling keeps the badge for fewer types than the click
        /// listener does.
        /// </summary>
        private void UpdateTag(string actId)
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId.ContainsKey(actId))
            {
                SetSelectedActivityTab(actId);
                if (Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId.ContainsKey(actId))
                {
                    string typeId = Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId[actId];
                    switch (typeId)
                    {
                        case "ddz.act.wx.newfishLogin":
                        case "ddz.act.wx.alipay":
                        case "ddz.act.subscriptionTry":
                            break;
                        case "ddz.act.wx.videoReward":
                            MonoSingleton<EvmeTia.GAManager>.Instance.track("ActivityVideoRewardTabClick");
                            break;
                        default:
                            SetActivityTabRedPoint(actId, false);
                            MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData(actId, 1);
                            Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
                            break;
                    }
                }
            }
            else
            {
                GameCommon.ShowTips("宝箱活动已结束");
            }
        }

        /// <summary>
        /// Only the video-reward type gets a label image. Every other type, including the
        /// explicitly listed ones, gets an empty path, which hides the label background.
        /// </summary>
        private void SetActivityTabLabel(string actId, string typeId, Transform tabTf)
        {
            string labelPath = "";
            switch (typeId)
            {
                case "ddz.act.wx.videoReward":
                    labelPath = "UI/Atlas/activity/other/tip_zuixin.png";
                    break;
                case "ddz.act.wx.scoreBoard":
                    labelPath = "";
                    break;
                case "ddz.act.wx.dailyTask":
                    labelPath = "";
                    break;
            }
            if (labelPath == "")
            {
                tabTf.Find("img_label_bg").gameObject.SetActiveEx(false);
            }
            else
            {
                GeneralRewardUtil.LoadLocalImage(labelPath, tabTf.Find("img_label_bg").GetComponent<Image>());
            }
        }


        /// <summary>
        /// Tab栏对应的[活动]信息 活动数量应该是固定的 根据服务器返回的排序结果
        /// 可能没有活动就没有展示---客户端本地注册了的才显示标题 否则不展示
        /// </summary>
        private void UpdateActivityData()
        {
            if (null == activityList || activityList.Count == 0)
            {
                actListGo.SetActiveEx(false);
                actContGo.SetActiveEx(false);
                noGo.SetActiveEx(true);
                return;
            }
            noGo.SetActiveEx(false);
            actListGo.SetActiveEx(true);
            actContGo.SetActiveEx(true);
            for (int i = 0; i < activityList.Count; i++)
            {
                string actId = activityList[i].actId;
                string typeId = activityList[i].typeId;
                if (!activityTabDic.ContainsKey(actId))
                {
                    GenNewActivityItem(actId);
                }
                // The ZFB type takes its badge state from RedPointMgr's separate ZFB record
                // instead of the server's hasRewardBool.
                if (typeId == "ddz.act.wx.alipay")
                {
                    SetActivityTabInfo(i, MonoSingleton<RedPointMgr>.Instance.GetActivityZFBLocalRedPointToday(actId));
                }
                else
                {
                    SetActivityTabInfo(i, activityList[i].hasRewardBool);
                }

                activityTabDic[actId].SetActiveEx(Singleton<UIBulletinActivityMgr>.Instance.ActivityRegistered(activityList[i].typeId));
                if("ddz.act.wx.phoneBind" == activityList[i].typeId)
                {
                    activityTabDic[actId].SetActiveEx(MonoSingleton<BindPhoneMgr>.Instance._isBind == 0);
                }
                // Every actId in the list must be known to the manager's ActIdToTypeId, because
                // the indexer throws otherwise.
                if(Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId[actId] == "ddz.act.wx.publicize")
                {
                    // Publicize activities store their picture URL here for the tab click.
                    // A repeated actId overwrites its stored URL.
                    ActidForPic[actId] = activityList[i].pic;
                }
            }
        }

        /// <summary>
        /// Re-reads the manager's list when available, then re-applies SetActivityTabInfo to every
        /// entry. Each actId must already have a tab from UpdateActivityData. Listeners are rebound
        /// with RemoveAllListeners, so repeated refreshes do not stack click handlers.
        /// </summary>
        private void UpdateActivityRedPointData()
        {
            if (Singleton<UIBulletinActivityMgr>.Instance.actWxResult != null)
            {
                if (Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList != null)
                {
                    activityList = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act;
                }
            }
            if (null == activityList || activityList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < activityList.Count; i++)
            {
                string actId = activityList[i].actId;
                if (activityList[i].typeId == "ddz.act.wx.alipay")
                {
                    SetActivityTabInfo(i, MonoSingleton<RedPointMgr>.Instance.GetActivityZFBLocalRedPointToday(actId));
                }
                else
                {
                    SetActivityTabInfo(i, activityList[i].hasRewardBool);
                }

            }
        }

        #endregion
        #region [公共]
        private Button GetButtonByName(string btnName)
        {
            return transform.Find(string.Format(PATH_GO_BUTTON, btnName)).GetComponent<Button>();
        }

        /// <summary>
        /// An empty desc leaves the prefab's text as it is. Both the unselected and the selected
        /// label get the same text.
        /// </summary>
        private void SetTabDescPic(Transform tabTf, string desc)
        {
            if (desc == "")
            {
                return;
            }
            if (tabTf != null)
            {
                tabTf.Find("unselect_wenzi").GetComponent<Text>().text = desc;
                tabTf.Find("selected/select_wenzi").GetComponent<Text>().text = desc;
            }
        }

        #endregion
        #region 大师赛
        private void EnterMasterTournamemt(string actId)
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgScoreBoardActivityEnter(actId);
        }

        /// <summary>
        /// Does nothing without preview data. When times is 0 or there are no LED strings, the
        /// background is hidden. Otherwise any running marquee is stopped before a new one starts,
        /// so only one coroutine moves the text.
        /// </summary>
        private void ScoreboardLed()
        {
            ScoreboardActivityPreview scoreboardLedInfo = Singleton<UIBulletinActivityMgr>.Instance.scoreboardActivityPreview;
            if (scoreboardLedInfo != null)
            {
                List<string> leds = scoreboardLedInfo.leds;
                int times = scoreboardLedInfo.times;
                int cd = scoreboardLedInfo.cd;

                if (times == 0)
                {
                    if (scoreboardLedBg != null)
                    {
                        scoreboardLedBg.SetActiveEx(false);
                    }
                    return;
                }
                if (leds != null && leds.Count > 0)
                {
                    if (scoreboardLedBg != null)
                    {
                        scoreboardLedBg.SetActiveEx(true);
                    }
                    if (scoreboardLedCoroutine != null)
                    {
                        StopCoroutine(scoreboardLedCoroutine);
                    }
                    scoreboardLedCoroutine = StartCoroutine(ShowScoreboardLed(leds, times, cd));
                }
                else
                {
                    if (scoreboardLedBg != null)
                    {
                        scoreboardLedBg.SetActiveEx(false);
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls each string once in order. That is one pass, and it decrements times. If passes
        /// remain, it waits cd seconds and starts another pass. For example, times 3 and cd 5 give
        /// three passes with 5-second gaps, then the background hides.
        /// </summary>
        private IEnumerator ShowScoreboardLed(List<string> leds, int times, int cd)
        {
            for (int i = 0; i < leds.Count; i++)
            {
                yield return MoveScoreboardLed(leds[i]);
            }
            times--;
            scoreboardLedBg.SetActiveEx(false);
            if (times > 0)
            {
                yield return new WaitForSeconds(cd);
                scoreboardLedBg.SetActiveEx(true);
                StopCoroutine(scoreboardLedCoroutine);
                scoreboardLedCoroutine = StartCoroutine(ShowScoreboardLed(leds, times, cd));
            }
        }

        /// <summary>
        /// Places the text half the background width right of centre, waits one frame before
        /// measuring the text width, then slides it left by background width plus text width at 100
        /// units per second. For example, a 600-wide background and 400-wide text move 1000 units
        /// in 10 seconds, from x=300 to x=-700.
        /// </summary>
        private IEnumerator MoveScoreboardLed(string led)
        {
            // Stops a slide still running from an earlier string, so two tweens never fight over
            // the position.
            scoreboardLedMoveGo.DOKill();
            float bgWidth = scoreboardLedBg.transform.GetComponent<RectTransform>().sizeDelta.x;
            scoreboardLed.text = led;
            scoreboardLedMoveGo.localPosition = new Vector2(bgWidth / 2, 0);
            yield return 0;
            float ledWidth = scoreboardLed.transform.GetComponent<RectTransform>().sizeDelta.x;
            float moveSpeed = 100;
            float moveTime = (bgWidth + ledWidth) / moveSpeed;
            scoreboardLedMoveGo.DOLocalMoveX((bgWidth + ledWidth) * -1 + scoreboardLedMoveGo.localPosition.x, moveTime).SetEase(Ease.Linear);
            yield return new WaitForSeconds(moveTime);
        }

        /// <summary>
        /// Stops the pass, kills the slide, empties the text and returns it to its start position,
        /// so the next ScoreboardLed starts clean.
        /// </summary>
        private void HideScoreboardLed()
        {
            if (scoreboardLedCoroutine != null)
            {
                StopCoroutine(scoreboardLedCoroutine);
            }
            scoreboardLedMoveGo.DOKill();
            float bgWidth = scoreboardLedBg.transform.GetComponent<RectTransform>().sizeDelta.x;
            scoreboardLed.text = "";
            scoreboardLedMoveGo.localPosition = new Vector2(bgWidth / 2, 0);
        }
        #endregion
        #region [每日游戏]
        /// <summary>
        /// The content object is chosen by the daily-task type of curActId, so GetActivityContent
        /// must have set curActId first. The view component is added once and reused, and it then
        /// receives the raw payload.
        /// </summary>
        private void SetDailyGamePackageContent(object packageResult)
        {
            MonoSingleton<GAHelper>.Instance.TrackClickIntegrationShow(GAHelper.GAEventName.dailytableactivity);
            string typeId = Singleton<UIBulletinActivityMgr>.Instance.GetTypeIdByActId(curActId);
            Singleton<UIBulletinActivityMgr>.Instance.SetNoReqActDic(typeId, false);

            GameObject dailyGameActivityGo = activityContentGoDic[typeId];
            if (dailyGameActivityGo)
            {
                UIDailyGameView script = dailyGameActivityGo.GetComponent<UIDailyGameView>();
                if (script == null)
                {
                    script = dailyGameActivityGo.AddComponent<UIDailyGameView>();
                }
                script.InitActInfo(packageResult);
                dailyGameActivityGo.SetActiveEx(true);
            }
        }
        /// <summary>
        /// Same pattern as the daily game, bound to the fixed "ddz.act.wx.smallTarget2" content.
        /// </summary>
        private void SetDailyGameStarCoinPackageContent(object packageResult)
        {
            GameObject dailyGameStarCoinActivityGo = activityContentGoDic["ddz.act.wx.smallTarget2"];
            if (dailyGameStarCoinActivityGo)
            {
                UIDailyGameStarCoinView script = dailyGameStarCoinActivityGo.GetComponent<UIDailyGameStarCoinView>();
                if (script == null)
                {
                    script = dailyGameStarCoinActivityGo.AddComponent<UIDailyGameStarCoinView>();
                }
                script.InitActInfo(packageResult);
                dailyGameStarCoinActivityGo.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Same pattern, bound to the "ddz.act.wx.invitational" content.
        /// </summary>
        private void ShowArenaOB(object packageResult)
        {
            string typeId = "ddz.act.wx.invitational";
            GameObject dailyGameActivityGo = activityContentGoDic[typeId];
            if (dailyGameActivityGo)
            {
                UIArenaOBView script = dailyGameActivityGo.GetComponent<UIArenaOBView>();
                if (script == null)
                {
                    script = dailyGameActivityGo.AddComponent<UIArenaOBView>();
                }
                script.InitActInfo(packageResult);
                dailyGameActivityGo.SetActiveEx(true);
            }
        }
        /// <summary>
        /// isShow must be a boxed bool, because the cast throws otherwise. The tab badge and the
        /// matching activity's hasReward are updated first, so the following
        /// UpdateActivityRedPointData sees the new flag when it re-applies every tab.
        /// </summary>
        private void UpdateDailyGameRedPointState(object isShow)
        {
            SetActivityTabRedPoint(Singleton<UIBulletinActivityMgr>.Instance.curActId, (bool)isShow);
            activityList = Singleton<UIBulletinActivityMgr>.Instance.actWxResult.activityList.act;
            for (int i = 0; i < activityList.Count; i++)
            {
                if (activityList[i].actId == Singleton<UIBulletinActivityMgr>.Instance.curActId)
                {
                    activityList[i].hasReward = (bool)isShow;
                    break;
                }
            }
            UpdateActivityRedPointData();
            Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
        }

        /// <summary>
        /// A non-zero code is ignored without feedback. On success, the reward popup opens and the
        /// current daily task is requested again, so its content refreshes behind the popup.
        /// </summary>
        private void DailyGameRewardsReceiveHandler(object packageResult)
        {
            DailyGameRewards result = (packageResult as ActDailyGameRewardReceiveResp).result;
            if (result.code != 0)
            {
                return;
            }
            OpenNormalReward(result.reward, DailyGameRewardsReceiveComp, "确定");
            //重新获取当前活动
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(Singleton<UIBulletinActivityMgr>.Instance.curActId, "daily_task");   

        }
        private void DailyGameRewardsReceiveComp()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
        }
        #endregion

		#region[狂欢庆典]
		//狂欢庆典
		private void SetCarnivalContent(object msgObj)
		{
			// Only actIds "carnival" and "carnival_common" bind anything. The common variant also
			// sets the picture. Both open UICommonActivityView with their own GaEnterType and
			// close this view.
			ActivityCarnivalResult rst = msgObj as ActivityCarnivalResult;
			CarnivalResult result = rst.result;
			if (result != null)
			{
				string typeId = "ddz.act.wx.carnival";
				Transform trans = activityContentGoDic[typeId].transform;
				if (rst.actId == "carnival")
				{
					Button enterButton = trans.Find("ContentRoot").GetComponent<Button>();
					MonoSingleton<GAHelper>.Instance.GACarnivalShow("activity");
					enterButton.onClick.RemoveAllListeners();
					enterButton.onClick.AddListener(() =>
					{
						SoundMgr.Instance.PlayVoice("btn_click_positive");
						MonoSingleton<CarnivalMgr>.Instance.GaEnterType = "activity";
						MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonActivityView>();
						MonoSingleton<GAHelper>.Instance.GACarnivalEnter("activity");
						MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
					});
				}
				else if (rst.actId == "carnival_common")
				{
					trans.Find("ContentRoot/Image").GetComponent<URLRawImage>().ImgUrl = result.pic;
					Button enterButton = trans.Find("ContentRoot").GetComponent<Button>();
					MonoSingleton<GAHelper>.Instance.GACarnivalShow("activity_qingming");
					enterButton.onClick.RemoveAllListeners();
					enterButton.onClick.AddListener(() =>
					{
						SoundMgr.Instance.PlayVoice("btn_click_positive");
						MonoSingleton<CarnivalMgr>.Instance.GaEnterType = "activity_qingming";
						MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonActivityView>();
						MonoSingleton<GAHelper>.Instance.GACarnivalEnter("activity_qingming");
						MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
					});
				}
			}
		}
		/// <summary>
		/// _carnivalDyPanel is added by GetActivityContent's newYearBundle branch, which must run
		/// before this event arrives.
		/// </summary>
		private void SetCarnivalContentDy(object msgObj)
		{
			ActivityCarnivalDyResult rst = msgObj as ActivityCarnivalDyResult;
			CarnivalDyResult result = rst.result;
			if (result != null)
			{
				_carnivalDyPanel.SetShow(result.diamondCost, result.timePeriod, result.productId, "新春装扮特典", result.buyCount > 0, result.content);
			}
		}
		#endregion

        #region [CDK]
        /// <summary>
        /// Marks the type in the manager's request flags, then passes the typed payload to the CDK
        /// component that GetActivityContent attached.
        /// </summary>
        private void SetCDKPackageContent(object packageResult)
        {
            string _TypeID = "ddz.act.wx.exchangeCode";
            Singleton<UIBulletinActivityMgr>.Instance.SetNoReqActDic(_TypeID, true);
            cdkPanel.UpdateData(packageResult as ActivityCDKResp);
            
        }
        #endregion

        #region [支付宝]

        /// <summary>
        /// Called once, when GetActivityContent first finds iosZFBRewardBtn null, so the listener
        /// is never added twice.
        /// </summary>
        private void IOSZFBActInit()
        {
            iosZFBRewardBtn.onClick.AddListener(ClickIOSZFBRewardFunc);
        }

        /// <summary>
        /// Hides the tab badge and records the click in RedPointMgr's ZFB record before opening the
        /// external page through the native interface.
        /// </summary>
        private void ClickIOSZFBRewardFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<EvmeTia.GAManager>.Instance.track("UIBulletinActivityZFBClick");
            string actId = Singleton<UIBulletinActivityMgr>.Instance.TypeIdToActId["ddz.act.wx.alipay"];
            SetActivityTabRedPoint(actId, false);
            MonoSingleton<RedPointMgr>.Instance.UpdateActivityZFBLocalData(actId, 1);
            Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();

            GamePlugin.PluginMonoSingleton<NativeInterface>.Instance.OpenUrl(ZFBRewardUrl);
        }
        #endregion
        #region [cdk激活]
        private void cdkeyActInit()
        {
            cdkeyBtn.onClick.AddListener(ClickCDKEYFunc);
            QQCopyBtn.onClick.AddListener(ClickQQCopyFunc);
        }

        /// <summary>
        /// The code is read from the input field's text child, and the input is cleared after the
        /// request is sent.
        /// </summary>
        private void ClickCDKEYFunc()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            string txt = cdkeyText.text;
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgCDKEYExcRewardGet(txt);
            InputContentTxt.text = "";
        }

        /// <summary>
        /// Copies the label text to the system clipboard. The path runs from this view's root, so
        /// it depends on the exchange content object being named "CDKEYExc" under activityContent.
        /// </summary>
        private void ClickQQCopyFunc()
        {
            GUIUtility.systemCopyBuffer = transform.Find("ContentRoot/Activity/activityContent/CDKEYExc/ContentRoot/Text/Text2/number").GetComponent<Text>().text;
            GameCommon.ShowTips("复制成功");
        }
        #endregion

        #region [游戏高管招聘处理]
        /// <summary>
        /// Fills the recruitment content from the manager's preview. The button turns grey when
        /// recruitmentApplied is 1. Only when it is 0 is the apply click bound, sending the apply
        /// request for the type's actId.
        /// </summary>
        private void OnUpdateRecruitment()
        {
            string typeId = "ddz.act.activityRecruitment";
            GameObject go = activityContentGoDic[typeId];
            if (go)
            {
                URLRawImage contentImg = go.transform.Find("ContentRoot/BackGround").GetComponent<URLRawImage>();
                Button applyBtn = go.transform.Find("ContentRoot/btn_confrim").GetComponent<Button>();

                contentImg.ImgUrl = Singleton<UIBulletinActivityMgr>.Instance.recruitmentActivityPreview.pic;
                contentImg.imgSizeType = ImageSizeType.NativeSize;

                Image btnImg = applyBtn.GetComponent<Image>();
                GlobalFunc.Instance.SetImgGreyMaterial(btnImg, Singleton<UIBulletinActivityMgr>.Instance.recruitmentApplied == 1);

                if (Singleton<UIBulletinActivityMgr>.Instance.recruitmentApplied == 0)
                {
                    applyBtn.transform.Find("Text").GetComponent<Text>().text = "立即申请";

                    applyBtn.onClick.RemoveAllListeners();
                    applyBtn.onClick.AddListener(() => { Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(Singleton<UIBulletinActivityMgr>.Instance.TypeIdToActId[typeId], "activity_recruitment_apply"); });
                }
                else
                {
                    applyBtn.transform.Find("Text").GetComponent<Text>().text = "<color=grey>已申请</color>";
                }

            }
        }

        /// <summary>
        /// Once the manager reports applied (1), the button turns grey, its listeners are removed
        /// and the label switches to the applied text.
        /// </summary>
        private void OnUpdateRecruitmentApply()
        {
            string typeId = "ddz.act.activityRecruitment";
            GameObject go = activityContentGoDic[typeId];
            if (go)
            {
                Button applyBtn = go.transform.Find("ContentRoot/btn_confrim").GetComponent<Button>();
                Image btnImg = applyBtn.GetComponent<Image>();
                GlobalFunc.Instance.SetImgGreyMaterial(btnImg, Singleton<UIBulletinActivityMgr>.Instance.recruitmentApplied == 1);

                if (Singleton<UIBulletinActivityMgr>.Instance.recruitmentApplied == 1)
                {
                    applyBtn.onClick.RemoveAllListeners();
                    applyBtn.transform.Find("Text").GetComponent<Text>().text = "<color=grey>已申请</color>";
                }
            }
        }
        #endregion

        private void HideIOSSubscribeRedPoint()
        {
            SetActivityTabRedPoint("subscriptionTry", false);
        }

        /// <summary>
        /// An index of 1 asks to keep the scoreboard badge, and any other value hides it. Keeping
        /// is still subject to SetActivityTabRedPoint's rule.
        /// </summary>
        private void OnUpdateScoreboardRedPoint(int index)
        {
            SetActivityTabRedPoint("activity_scoreboard", index == 1);
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
        }

        /// <summary>
        /// 公众号二维码
        /// </summary>
        /// <param name="path"></param>
        private void ShowPicUpdate(string path)
        {
            // The path arrives from a publicize tab click, which sends ActidForPic's URL.
            string typeId = "ddz.act.wx.publicize";
            URLRawImage img = activityContentGoDic[typeId].transform.Find("pic").GetComponent<URLRawImage>();
            img.ImgUrl = path;
            img.imgSizeType = ImageSizeType.NativeSize;
        }

        /// <summary>
        /// Same add-once-then-init pattern, bound to the "ddz.act.wx.newerSignin" content.
        /// </summary>
        private void SetSigninBoxPackageContent(object packageResult)
        {
            GameObject signinBoxGo = activityContentGoDic["ddz.act.wx.newerSignin"];
            if (signinBoxGo)
            {
                UISigninBoxView script = signinBoxGo.GetComponent<UISigninBoxView>();
                if (script == null)
                {
                    script = signinBoxGo.AddComponent<UISigninBoxView>();
                }
                script.InitActInfo(packageResult);
                signinBoxGo.SetActiveEx(true);
            }
        }
        private void SetDeffending_AnchorContent(object packageResult)
        {
            GameObject activity_FangShouJianGuo_Go = activityContentGoDic["ddz.act.defending_anchor_desc"];
            if (activity_FangShouJianGuo_Go)
            {
                // TryAddComponent is used for the same add-once behaviour as the explicit
                // GetComponent checks elsewhere.
                GameObjectEx.TryAddComponent<UIDefending_AnchorView>(activity_FangShouJianGuo_Go).InitActInfo(packageResult);
                activity_FangShouJianGuo_Go.SetActiveEx(true);
            }
        }
        private void SetDeffending_AnchorRankContent(object packageResult)
        {
            GameObject activity_FangShouJianGuo_RankGo = activityContentGoDic["ddz.act.defending_anchor"];
            if (activity_FangShouJianGuo_RankGo)
            {
                GameObjectEx.TryAddComponent<UIDefending_Anchor_RankView>(activity_FangShouJianGuo_RankGo).InitActInfo(packageResult);
                activity_FangShouJianGuo_RankGo.SetActiveEx(true);
            }
        }

        //投票活动
        private void SetVotingPackageContent(object packageResult)
        {
            // Unlike SetActivityTabRedPoint, the badge here is set straight from RedPointMgr's
            // today state, so it can also be turned on. The fixed actId must have a tab, otherwise
            // an error is logged.
            if (activityContentGoDic.ContainsKey("ddz.act.activityVoting"))
            {
                GameObject dailyGameStarCoinActivityGo = activityContentGoDic["ddz.act.activityVoting"];
                if (dailyGameStarCoinActivityGo)
                {
                    VotingActivity script = dailyGameStarCoinActivityGo.GetComponent<VotingActivity>();
                    if (script == null)
                    {
                        script = dailyGameStarCoinActivityGo.AddComponent<VotingActivity>();
                    }
                    script.SetView(packageResult);
                    dailyGameStarCoinActivityGo.SetActiveEx(true);
                }

                bool isRedPointShow = MonoSingleton<RedPointMgr>.Instance.GetActivityLocalRedPointToday("activityVoting0531");

                GameObject go;
                if (!activityTabDic.TryGetValue("activityVoting0531", out go))
                {
                    Debug.LogError("Not find actId : activityVoting0531");
                    return;
                }
                GameObject redPoint = go.transform.Find("redPointSimple").gameObject;
                redPoint.SetActiveEx(isRedPointShow);
                Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
            }
        }

        //春节活动
        private void SetChunJieZhuTiPackageContent(object packageResult)
        {
            // The content is filled, then the fixed "chunjiezhutihua" tab's badge is hidden
            // outright.
            if (activityContentGoDic.ContainsKey("ddz.act.chunjiezhutihua"))
            {
                GameObject dailyGameStarCoinActivityGo = activityContentGoDic["ddz.act.chunjiezhutihua"];
                if (dailyGameStarCoinActivityGo)
                {
                    ChunJieZhuTiActivity script = dailyGameStarCoinActivityGo.GetComponent<ChunJieZhuTiActivity>();
                    if (script == null)
                    {
                        script = dailyGameStarCoinActivityGo.AddComponent<ChunJieZhuTiActivity>();
                    }
                    script.SetView(packageResult);
                    dailyGameStarCoinActivityGo.SetActiveEx(true);
                }
                GameObject go;
                if (!activityTabDic.TryGetValue("chunjiezhutihua", out go))
                {
                    Debug.LogError("Not find actId : chunjiezhutihua");
                    return;
                }
                GameObject redPoint = go.transform.Find("redPointSimple").gameObject;
                redPoint.SetActiveEx(false);
            }
        }
        //神秘商店
		private void SetMysteryStorePackageContent(object packageResult)
		{
			// Same pattern for "ddz.act.mysteryShopV2": fill the content, then hide the fixed
			// tab's badge.
			if (activityContentGoDic.ContainsKey("ddz.act.mysteryShopV2"))
			{
				GameObject dailyGameStarCoinActivityGo = activityContentGoDic["ddz.act.mysteryShopV2"];
				if (dailyGameStarCoinActivityGo)
				{
					MysteryStoreActivity script = dailyGameStarCoinActivityGo.GetComponent<MysteryStoreActivity>();
					if (script == null)
					{
						script = dailyGameStarCoinActivityGo.AddComponent<MysteryStoreActivity>();
					}
					script.SetView(packageResult);
					dailyGameStarCoinActivityGo.SetActiveEx(true);
				}
				GameObject go;
				if (!activityTabDic.TryGetValue("mysteryShopV2", out go))
				{
					Debug.LogError("Not find actId : mysteryShopV2");
					return;
				}
				GameObject redPoint = go.transform.Find("redPointSimple").gameObject;
				redPoint.SetActiveEx(false);
			}
		}
		private void SetWishDaldalinPackageContent(object packageResult)
		{
			// Same pattern for "ddz.act.wishSavingsBook": fill the content, then hide the fixed
			// tab's badge.
			if (activityContentGoDic.ContainsKey("ddz.act.wishSavingsBook"))
			{
				GameObject dailyGameStarCoinActivityGo = activityContentGoDic["ddz.act.wishSavingsBook"];
				if (dailyGameStarCoinActivityGo)
				{
					WishSavingsBook script = dailyGameStarCoinActivityGo.GetComponent<WishSavingsBook>();
					if (script == null)
					{
						script = dailyGameStarCoinActivityGo.AddComponent<WishSavingsBook>();
					}
					script.SetView(packageResult);
					dailyGameStarCoinActivityGo.SetActiveEx(true);
				}
				GameObject go;
				if (!activityTabDic.TryGetValue("wishSavingsBook", out go))
				{
					Debug.LogError("Not find actId : wishSavingsBook");
					return;
				}
				GameObject redPoint = go.transform.Find("redPointSimple").gameObject;
				redPoint.SetActiveEx(false);
			}
		}

        //巅峰对决
        private void SetPeakRacePackageContent(object packageResult)
        {
            // Fills the peak-match content and leaves the badge to the tab-click handling.
            if (activityContentGoDic.ContainsKey("ddz.act.peakMatch"))
            {
                GameObject peakRaceGo = activityContentGoDic["ddz.act.peakMatch"];
                if (peakRaceGo)
                {
                    PeakRaceActivity script = peakRaceGo.GetComponent<PeakRaceActivity>();
                    if (script == null)
                    {
                        script = peakRaceGo.AddComponent<PeakRaceActivity>();
                    }
                    script.SetView(packageResult);
                    peakRaceGo.SetActiveEx(true);
                }
            }
        }

        //双排争霸
        private void SetDualDanContent(object resut)
        {
            // The content entry must exist and be instantiated. Otherwise nothing happens.
            if (activityContentGoDic.ContainsKey("ddz.act.dualDan"))
            {
                GameObject dualDanGo = activityContentGoDic["ddz.act.dualDan"];

                if (dualDanGo)
                {
                    DualDanActivity script = dualDanGo.GetComponent<DualDanActivity>();
                    if (script == null)
                    {
                        script = dualDanGo.AddComponent<DualDanActivity>();
                    }
                    script.SetView(resut);
                    dualDanGo.SetActiveEx(true);
                }
            }
        }
        /// <summary>
        /// Shared by the click-jump types and by common_one_button through GetActivityContent. It
        /// finds the content by the actId's typeId, sets the picture and rebinds the click. The
        /// click then branches on actId, so actIds sharing one typeId get different destinations.
        /// An actId unknown to the manager is ignored.
        /// </summary>
        private void SetBounchMatchContent(object msgObj)
        {
            ActivityCarnivalResult rst = msgObj as ActivityCarnivalResult;
            CarnivalResult result = rst.result;
            if (result != null)
            {
                // Several actIds can map to one typeId and so share one content object, which is
                // why the destination is chosen by actId below.
                if (!Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId.ContainsKey(rst.actId))
                {
                    return;
                }
                string typeId = Singleton<UIBulletinActivityMgr>.Instance.ActIdToTypeId[rst.actId];
                Transform trans = activityContentGoDic[typeId].transform;
                Button enterButton = trans.Find("ContentRoot").GetComponent<Button>();
                trans.Find("ContentRoot/Image").GetComponent<URLRawImage>().ImgUrl = result.pic;
                enterButton.onClick.RemoveAllListeners();
                enterButton.onClick.AddListener(() =>
                {
                    if (rst.actId == "activity_bonusMatch")
                    {
                        Singleton<NewYearCompetitionMgr>.Instance.isActiviteGo = true;
                        SoundMgr.Instance.PlayVoice("btn_click_positive");
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UINewYearCompetitionMain>();
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);

                    }
                    else if (rst.actId == "activity_3d_fish")
                    {
                        MonoSingleton<ScenesMgr>.Instance.EnterBuyu("uibulletin_activity", false, true);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
                    }
                    else if (rst.actId == "chip_challenge")
                    {
                        MonoSingleton<CoinGoMgr>.Instance.SendMsgChallengeInfo(true);
                        string[] parmat = new string[] { "card1", "broadcast_jump" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "coinrush_btn", parmat);

                    }
                    else if (rst.actId == "activity_friend_table")
                    {
                        Singleton<FriendTableManager>.Instance.SendMsg_GetFtConfig();
                        string[] parmat = new string[] { "card1", "skip" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
                            "friendEvent", parmat);
                    }
                    else if (rst.actId == "treasure")//天宫涌宝
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDragonPalaceView>();
                    }
                    else if (rst.actId == "dual_dan_sprint")//双排争霸
                    {
                        Singleton<DualDanMainMgr>.Instance.entryType = DualDanEntryType.SPRINT;
                        Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
                        Singleton<UIBulletinActivityMgr>.Instance.CloseWindow();

                        string[] parmat = new string[] { "card1", "activity_kua" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "new_year_enter", parmat);
                    }
                    else if (rst.actId == "activity_anchor_role")
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIExchangeCodeView>();
                    }
                    else if (rst.actId == "siXiangZhuanPan")
                    {
                        Singleton<SiXiangZhuanPanMgr>.Instance.SendSiXiangZhuanPanMsg();
                        string[] parmat = new string[]{ "card1","pan_tao_enter","card2","activity_sixiang" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", parmat);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
                    }
                    else if (rst.actId == "baJieZhuanPan")
                    {
                        Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.BaJieZP);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
                        string[] parmat = new string[]{ "card1","pan_tao_enter","card2","activity_bajie" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", parmat);
                    }
                    else if (rst.actId == "feedMonkey")
                    {
                        Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.FeedMonkey);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
                        string[] parmat = new string[]{ "card1","activity_enter","card2","activity_dallelor" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "activity_collection", parmat);
                    }
                    else if (rst.actId == "fuhaobaobaowu")
                    {
                        // Opens the same FeedMonkey view as the previous branch, without the
                        // tracking call.
                        Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.FeedMonkey);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
                    }
					else if (rst.actId == "goldenTower")
					{
						Singleton<ActivityCollectionMgr>.Instance.OpenView(ActivityType.GoldenTower);
						MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
					}
					else if (rst.actId == "amusementParkEntrance")
                    {
                        Singleton<AmusementParkMgr>.Instance.OpenView(APActType.None);
                        string[] parmat = new string[] { "card1", "ActivityCenter_youyuanhui" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "Garden_party_main", parmat);

                    }
                    else if (rst.actId == "rolePieceInfo")
                    {
                        // The tab value is passed on to DecorationMgr as it stands.
                        Singleton<DecorationMgr>.Instance.willShowTabInDecorationStore = 22;
                        Singleton<DecorationMgr>.Instance.OpenDecorationStore(false);

                        string[] parmat = new string[] { "card1", "enter", "card2", "activity" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "jijia_mibao", parmat);
                    }
                });
                // Tracked when content arrives rather than on click, so each arrival of this
                // actId's content records one event.
                if (rst.actId == "actGrandFestival")
                {
                    string[] parmat = new string[] { "card1", "activity_dice" };
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,
                        "common_activity", parmat);
                }
            }
        }

        /// <summary>
        /// Needs preview data from the manager, and does nothing without it. The click opens the
        /// full-screen webview with the activity's url only for the wenjuandiaocha type.
        /// </summary>
        private void SetPicAndUrlContent(string typeId)
        {
            Transform trans = activityContentGoDic[typeId].transform;
            Act info = Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData(typeId);
            if (info != null && trans != null)
            {
                Button enterButton = trans.Find("ContentRoot").GetComponent<Button>();
                trans.Find("ContentRoot/Image").GetComponent<URLRawImage>().ImgUrl = info.pic;
                enterButton.onClick.RemoveAllListeners();
                enterButton.onClick.AddListener(() =>
                {
                    if (typeId == "ddz.act.wenjuandiaocha") // 跳转问卷链接
                    {
                        Singleton<UIBulletinActivityMgr>.Instance.webviewUrl = info.url;
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWebviewFullScreen>();
                    }
                });
            }
        }

        /// <summary>
        /// Refreshes the button art first, then binds the click. With push messages on, the click
        /// requests the reward. Otherwise it opens the notice tip window.
        /// </summary>
        private void InitPushMessageInfo(string typeId)
        {
            UpdatePushMessageInfo(typeId);
            Transform trans = activityContentGoDic[typeId].transform;
            if (trans != null)
            {
                Button rewardsBtn = trans.Find("ContentRoot/BtnReward").GetComponent<Button>();
                rewardsBtn.onClick.RemoveAllListeners();
                rewardsBtn.onClick.AddListener(() =>
                {
                    if (typeId == "ddz.act.wx.pushMessage")
                    {
                        GameCommon.ColorDebug("kestrel say 点击领奖按钮");
                        if (MonoSingleton<UISettingMgr>.Instance.isOpenedPushMessage)
                        {
                            Singleton<UIBulletinActivityMgr>.Instance.SendMsgPushMessageReward();
                        }
                        else
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWNoticeTipView>();
                        }
                    }
                });
            }            
        }      

        /// <summary>
        /// Shows the normal button image and a coloured tip when the preview reports a reward, and
        /// the grey image and white tip otherwise.
        /// </summary>
        public void UpdatePushMessageInfo(string typeId)
        {
            Transform trans = activityContentGoDic[typeId].transform;
            Act info = Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData(typeId);
            if (info != null && trans != null)
            {
                trans.Find("ContentRoot/BackGround/img_bg").GetComponent<URLRawImage>().ImgUrl = info.pic;
                Image img_normal = trans.Find("ContentRoot/BtnReward/img_normal").GetComponent<Image>();
                Image img_gray = trans.Find("ContentRoot/BtnReward/img_gray").GetComponent<Image>();
                Text txt_tip = trans.Find("ContentRoot/BtnReward/txtTip").GetComponent<Text>();
                img_normal.gameObject.SetActiveEx(info.hasRewardBool);
                img_gray.gameObject.SetActiveEx(!info.hasRewardBool);
                txt_tip.color = info.hasRewardBool ? new Color(172f / 255f, 74f / 255f, 22f / 255f) : new Color(1, 1, 1);
            }
        }

        /// <summary>
        /// On success, the manager's hasReward is cleared before UpdatePushMessageInfo runs, so the
        /// button turns grey at once. The tab is then marked seen. Any other result shows the
        /// server's tip.
        /// </summary>
        private void PushMessageRewardsReceiveHandler(object packageResult)
        {
            PushMessageRewardResult result = packageResult as PushMessageRewardResult;
            if (result != null && result.isOk == 1)
            {
                Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData("ddz.act.wx.pushMessage").hasReward = false;
                OpenNormalReward(result.rewards);

                UpdatePushMessageInfo("ddz.act.wx.pushMessage");

                SetActivityTabRedPoint("activity_pushMessage", false);
                MonoSingleton<RedPointMgr>.Instance.UpdateActivityLocalData("activity_pushMessage", 1);
                Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
            }
            else
            {
                GameCommon.ShowTips(result.tip);
            }
        }

        /// <summary>
        /// Converts server rewards to popup items, preferring pic_yuan when non-empty, and forwards
        /// every popup option unchanged.
        /// </summary>
        private void OpenNormalReward(List<Reward> rewards, RewardPopupsCallback okBtnCallback = null, string okBtnDesc = "确定", RewardPopupsCallback anBtnCallback = null, string anBtnDesc = "", List<RewardItem> tomorrowRewardList = null)
        {
            List<RewardItem> rewardList = new List<RewardItem>();
            rewardList.Clear();
            List<Reward> rawRewards = rewards;
            for (int j = 0; j < rawRewards.Count; j++)
            {
                RewardItem reward = null;
                Reward item = rawRewards[j];
                if (string.IsNullOrEmpty(item.pic_yuan))
                {
                    reward = new RewardItem(item.itemId, item.pic, item.desc, item.count, 0);
                }
                else
                {
                    reward = new RewardItem(item.itemId, item.pic_yuan, item.desc, item.count, 0);
                }
                rewardList.Add(reward);
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, okBtnCallback, okBtnDesc, anBtnCallback, anBtnDesc, tomorrowRewardList);
        }
        /// <summary>
        /// isUnlock drives the button art, the tip colour and the unlock hint. A click while
        /// unlocked opens UILuckyHuntView and closes this window if it is active. A click while
        /// locked only shows the level tip.
        /// </summary>
        private void SetLuckyHuntContent(object packageResult)
        {
            LuckyHuntInfoResult resultData = packageResult as LuckyHuntInfoResult;
            Transform go = activityContentGoDic["ddz.act.luckyHunt"].transform;
            if (resultData != null && go != null)
            {
                go.Find("ContentRoot/BackGround/img_bg").GetComponent<URLRawImage>().ImgUrl = resultData.pic;
                Image img_normal = go.Find("ContentRoot/BtnReward/img_normal").GetComponent<Image>();
                Image img_gray = go.Find("ContentRoot/BtnReward/img_gray").GetComponent<Image>();
                Text txt_tip = go.Find("ContentRoot/BtnReward/txtTip").GetComponent<Text>();
                Text txt_unlockTip = go.Find("ContentRoot/unlockTip").GetComponent<Text>();
                img_normal.gameObject.SetActiveEx(resultData.isUnlock);
                img_gray.gameObject.SetActiveEx(!resultData.isUnlock);
                txt_tip.color = resultData.isUnlock ? new Color(172f / 255f, 74f / 255f, 22f / 255f) : new Color(92f / 255f, 91f / 255f, 91f / 255f);
                txt_unlockTip.text = resultData.isUnlock ? "每日各种钥匙最多获取一个" : "用户等级6级解锁！";

                Button btn_rewards = go.Find("ContentRoot/BtnReward").GetComponent<Button>();
                btn_rewards.onClick.RemoveAllListeners();
                btn_rewards.onClick.AddListener(() =>
                {
                    if (resultData.isUnlock)
                    {
                        string[] parmat = new string[] { "card1", "activity" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_enter", parmat);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntView>();
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBulletinActivityView>())
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBulletinActivityView>(true);
                        }
                    }
                    else
                    {
                        string[] parmat = new string[] { "card1", "level_limnit", "card2", "activity" };
                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_enter", parmat);
                        GameCommon.ShowTips("用户等级6级解锁！");
                    }
                });
            }
        }
        //周周领钱
        public void SetSevenChargeContent(object packageResult)
        {
            SevenChargeInfoResult resultData = packageResult as SevenChargeInfoResult;
            if (resultData == null)
            {
                return;
            }
            GameObject go = activityContentGoDic["ddz.act.wx.weeklyPay"].transform.gameObject;
            go.TryAddComponent<SevenChargeComponent>().InitParams(resultData);
            if (resultData.info != null)
            {
                SetActivityTabRedPoint("activity_weeklyPay", resultData.info.redPoint);
                Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData("ddz.act.wx.weeklyPay").hasReward = resultData.info.redPoint;
                Singleton<UIBulletinActivityMgr>.Instance.UpdateActivityRedPointInfo();
            }
        }
        /// <summary>
        /// hasReward is read once, when the content arrives. The click uses that captured value
        /// until the next event rebinds it. A click with a reward opens the mail window for
        /// result.mailid and closes this window.
        /// </summary>
        private void SetJinBiPengZhangContent(object packageResult)
        {
            ActivityCarnivalResult resultData = packageResult as ActivityCarnivalResult;
            Transform go = activityContentGoDic["ddz.act.jinbipengzhang"].transform;
            if (resultData != null && go != null)
            {
                bool hasReward = Singleton<UIBulletinActivityMgr>.Instance.GetPreActivityData("ddz.act.jinbipengzhang").hasRewardBool;
                go.Find("ContentRoot/BackGround/img_bg").GetComponent<URLRawImage>().ImgUrl = resultData.result.pic;
                Image img_normal = go.Find("ContentRoot/BtnReward/img_normal").GetComponent<Image>();
                Image img_gray = go.Find("ContentRoot/BtnReward/img_gray").GetComponent<Image>();
                Text txt_tip = go.Find("ContentRoot/BtnReward/txtTip").GetComponent<Text>();
                img_normal.gameObject.SetActiveEx(hasReward);
                img_gray.gameObject.SetActiveEx(!hasReward);
                txt_tip.color = hasReward ? new Color(172f / 255f, 74f / 255f, 22f / 255f) : new Color(92f / 255f, 91f / 255f, 91f / 255f);
                txt_tip.text = hasReward ? "免费福利" : "已领取";
                
                Button btn_rewards = go.Find("ContentRoot/BtnReward").GetComponent<Button>();
                btn_rewards.onClick.RemoveAllListeners();
                btn_rewards.onClick.AddListener(() =>
                {
                    if (hasReward)
                    {
                        Singleton<UIEmailMgr>.Instance.OpenWindow(resultData.result.mailid);
                        Singleton<UIBulletinActivityMgr>.Instance.CloseWindow();
                    }
                    else
                    {
                        GameCommon.ShowTips("奖励已领取");
                    }
                });
            }
        }

        private delegate void LoadRemoteImageCallback(RawImage image);
	}
}
