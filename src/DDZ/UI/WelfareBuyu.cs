/*
 * Drives a reward window with three login-reward slots (the morning, noon and afternoon
 * transforms). Awake asks UIBulletinActivityMgr for activity info, and the
 * BuyuRewardGetRefreshData event returns it to fill the cycle count, the time range and each slot,
 * where only the button for the server state is shown. Some claims are sent at once. Others open a
 * WelfareVideo window after setting WelfareMgr.buyuRewardType, and BullentionVideoSuccess then
 * sends the claim. The chosen reward id waits in the buyuReward field between click and callback.
 * Handlers are registered only while the window is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    /*
     * 捕鱼界面
     */
    public class WelfareBuyu : UIAniBaseView
    {
        public RectTransform morning_RectTrans;
        public RectTransform noon_RectTrans;
        public RectTransform afternoon_RectTrans;
        public Text limitTime;
        public Text cycleCount;
        public UISoundButton m_closeBtn;
        public UISoundButton m_ruleBtn;
        private const string AD_TYPE_BULLETIN_ACTIVITY_VIDEO_REWARD = "video_reward";
        /// <summary>
        /// These two type strings are written into WelfareMgr.buyuRewardType before a video and are
        /// matched against the second '#' field in WatchVedioHandler.
        /// </summary>
        private const string AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_BULING = "buyu_reward_buling";
        private const string AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_HIGH = "buyu_reward_high";
        private List<Transform> rewardsShowTrans = new List<Transform>();
        /// <summary>
        /// The index is the server state and the value is the child of "state" to show. For
        /// example, state 2 shows "toReceive", and states 3 and 4 both show "received". A state
        /// outside 0 to 5 throws ArgumentOutOfRangeException in ShowTransButtonState.
        /// </summary>
        private List<string> ButtonsNameToWebState = new List<string>() { "waitReceive", "gotoBuyu", "toReceive", "received", "received", "videoReceive" };
        /// <summary>
        /// Holds the rewardId of the last slot clicked, so the later claim request knows which
        /// reward to ask for. It is replaced by a fresh instance after each grant.
        /// </summary>
        private BuyuRewardGet buyuReward = new BuyuRewardGet();
        public const string AN_GET_ACTIVITY_VIDEO_REWARD_INFO = "videoReward_info";
        /// <summary>
        /// Action name sent with selectedActivityTabActId to ask for the slot data; WelfareLobby
        /// sends it too.
        /// </summary>
        public const string AN_GET_ACTIVITY_BUYU_REWAEDS_INFO = "newfish_login_info";
        public const string AN_GET_ACTIVITY_BUYU_REWAEDS_GET = "newfish_login_reward";
        //初始化视频奖励按钮为当次活动
        private string selectedActivityTabActId = "newfishLogin02";

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // CurrentObject hands out the bound objects in a fixed order, so these assignments
            // must keep the same order as the component's list. If two are swapped, the "as" casts
            // yield wrong objects or null.
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponent.Reset();
            morning_RectTrans = runtimeComponent.CurrentObject() as RectTransform;
            noon_RectTrans = runtimeComponent.CurrentObject() as RectTransform;
            afternoon_RectTrans = runtimeComponent.CurrentObject() as RectTransform;
            limitTime = runtimeComponent.CurrentObject() as Text;
            cycleCount = runtimeComponent.CurrentObject() as Text;
            m_closeBtn = runtimeComponent.CurrentObject() as UISoundButton;
            m_ruleBtn = runtimeComponent.CurrentObject() as UISoundButton;

        }
        protected override void Awake()
        {
            base.Awake();
            // The info request goes out once per Awake. The fields are refreshed later by the
            // response event, not here.
            InitView();
        }

        public void RegisterEventHandler()
        {
            // Each Register here has a matching Unregister in UnRegisterEventHandler. These run
            // from OnEnable and OnDisable, so a hidden window ignores responses.
            EventCenter.Instance.Register(Bulletin.EventID.BuyuRewardGetRefreshData, GetBuyuRewardRefreshData);
            EventCenter.Instance.Register(Bulletin.EventID.WelfareBuyuRefreshData, GetBuyuInfoRefresh);
            EventCenter.Instance.Register(Bulletin.EventID.BuyuRewardGetData, GetBuyuRewards);
            EventCenter.Instance.Register(EventID.BullentionVideoSuccess, WatchVedioHandler);      


        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(Bulletin.EventID.BuyuRewardGetRefreshData, GetBuyuRewardRefreshData);
            EventCenter.Instance.Unregister(Bulletin.EventID.BuyuRewardGetData, GetBuyuRewards);
            EventCenter.Instance.Unregister(Bulletin.EventID.WelfareBuyuRefreshData, GetBuyuInfoRefresh);
            EventCenter.Instance.Unregister(EventID.BullentionVideoSuccess, WatchVedioHandler);

        }


        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        //绑定按钮回调接口
        public override void OnAddListener()
        {
            // Existing listeners are cleared first, so running OnAddListener again still leaves
            // one callback per button.
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(() =>
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareBuyu>();
                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "warfare_fishing", new string[] {"card1","close"});
            }, true, false);


            m_ruleBtn.RemoveAllListeners();
            m_ruleBtn.AddListener(() =>
            {
                CommonRuleViewData ruleViewData = new CommonRuleViewData();
                ruleViewData.title = "规则";
                // Reads the rule from the stored info result, so the info response must already
                // have arrived or this throws NullReferenceException.
                ruleViewData.content = Singleton<UIBulletinActivityMgr>.Instance.buyuRewardsInfoResult.result.rule;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, ruleViewData);
            }, true, true);
        }

        public override void OnRemoveListener()
        {

        }

        //向服务器请求捕鱼活动信息
        public void InitView()
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(selectedActivityTabActId, AN_GET_ACTIVITY_BUYU_REWAEDS_INFO);
            MonoSingleton<GAManager>.Instance.track("warfare_fishing");
        }
        public void SetView()
        {

        }
        //从服务器请求成功 回调数据刷新界面
        private void GetBuyuRewardRefreshData(object packageResult)
        {
            // The local buyuReward shadows the field of the same name. Inside this method it means
            // the server result, and the field is reached only through "this.buyuReward". A
            // payload of any other type becomes null and fails at the cycleCount line.
            ActivityBuyuRewardInfoSubResult buyuReward = packageResult as ActivityBuyuRewardInfoSubResult;
            // Rebuilt on each refresh. loginRewards index 0, 1 and 2 map to morning, noon and
            // afternoon, so more than three entries would index past this list.
            rewardsShowTrans = new List<Transform>() { morning_RectTrans.transform, noon_RectTrans.transform, afternoon_RectTrans.transform };
            cycleCount.text = buyuReward.cycleLeft.ToString();
            limitTime.text = string.Format("{0}-{1}", buyuReward.startTime, buyuReward.endTime);
            for (int i = 0; i < buyuReward.loginRewards.Count; i++)
            {
                int index = 0;
                // The lambdas capture this per-iteration copy. The for variable i is one shared
                // variable, so capturing it would make every button read the final value, for
                // example 3.
                index = i;
                // Listeners are cleared before adding because this method runs on every info
                // response, and without clearing, one click would fire once per past refresh.
                rewardsShowTrans[index].Find("state/waitReceive").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/waitReceive").GetComponent<Button>().onClick.AddListener(() =>
                {
                    GameCommon.ShowTips("还未到登陆时间哦！");
                });
                rewardsShowTrans[index].Find("state/gotoBuyu").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/gotoBuyu").GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    MonoSingleton<ScenesMgr>.Instance.EnterBuyu("fish_reward_welfare");
                    // Slots are reported 1-based, so the noon slot (index 1) is sent as "2".
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickBuyuRewardGoFish", new string[] { "card1", (index + 1).ToString() });
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareBuyu>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareLobby>();
                });
                //未领取时的值
                rewardsShowTrans[index].Find("state/toReceive").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/toReceive").GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    // Builds the preview list: each base reward with flag 0, plus the activity's
                    // extra reward with flag 1 when the slot has hasExtra == 1. The extra reward's
                    // pic_yuan is used unless it is empty, in which case pic is used.
                    List<RewardItem> items = new List<RewardItem>();
                    items.Clear();
                    List<Reward> extraRewards = buyuReward.loginRewards[index].rewards;
                    for (int j = 0; j < extraRewards.Count; j++)
                    {
                        RewardItem item = new RewardItem(extraRewards[j].itemId, "", "", extraRewards[j].count, 0);
                        items.Add(item);
                    }

                    if (buyuReward.loginRewards[index].hasExtra == 1)
                    {
                        RewardItem item = null;
                        if (string.IsNullOrEmpty(buyuReward.extraReward.pic_yuan))
                        {
                            item = new RewardItem(buyuReward.extraReward.itemId, buyuReward.extraReward.pic, "", buyuReward.extraReward.count, 1);
                        }
                        else
                        {
                            item = new RewardItem(buyuReward.extraReward.itemId, buyuReward.extraReward.pic_yuan, "", buyuReward.extraReward.count, 1);
                        }
                        items.Add(item);
                    }
                    // Stores the slot's id on the field, because the claim may be sent later from
                    // a popup callback or from WatchVedioHandler.
                    this.buyuReward.rewardId = buyuReward.loginRewards[index].id;
                    MonoSingleton<GAHelper>.Instance.TrackAdboxShow("fishgift3times", index);

                    // When adclosed is set, the claim is sent at once with no popup. Otherwise the
                    // popup's confirm button claims directly and its "3倍领取" button goes through a
                    // video.
                    if (MonoSingleton<LobbyMgr>.Instance.adclosed)
                    {
                        GetBuyuRewardBase();

                    }
                    else
                    {
                        UIRewardPopupsMgr.Instance.OpenWindowADS(items, () =>
                        {

                            GetBuyuRewardBase();
                        }, "确定", () =>
                        {
                            GetBuyuRewardMultiple();

                        }, "3倍领取");
                    }
                });
                //未领取状态下领取的值
                rewardsShowTrans[index].Find("state/videoReceive").GetComponent<Button>().onClick.RemoveAllListeners();
                rewardsShowTrans[index].Find("state/videoReceive").GetComponent<Button>().onClick.AddListener(() =>
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    // The id is stored before the video opens, and the claim is sent with second
                    // argument 0 when the BULING video reports success.
                    this.buyuReward.rewardId = buyuReward.loginRewards[index].id;
                    PlayAdsForBuyuRewardBulingGet(index);
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "ClickBuyuRewardBuling", new string[] { "card1", (index + 1).ToString() });
                });
                // Each slot needs at least two timeRange entries and one reward, because only
                // rewards[0] is shown; otherwise this throws.
                rewardsShowTrans[index].Find("loginTime").GetComponent<Text>().text = string.Format("{0}-{1}", buyuReward.loginRewards[index].timeRange[0], buyuReward.loginRewards[index].timeRange[1]);
                rewardsShowTrans[index].Find("rewardsTxt").GetComponent<Text>().text = string.Format("X{0}", GameCommon.ConvertLongNum2DisplayStrStore(buyuReward.loginRewards[index].rewards[0].count));
                ShowTransButtonState(rewardsShowTrans[index], buyuReward.loginRewards[index].state);
            }
        }
        /// <summary>
        /// 设置可领取奖励的状态
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="webState"></param>
        void ShowTransButtonState(Transform trans, int webState)
        {
            // Exactly the child whose name matches the state's entry is activated and the others
            // are hidden. If no child has that name, all are hidden.
            Transform tran = trans.Find("state");
            for (int i = 0; i < tran.childCount; i++)
            {
                if (tran.GetChild(i).name == ButtonsNameToWebState[webState])
                {
                    tran.GetChild(i).gameObject.SetActiveEx(true);
                }
                else
                {
                    tran.GetChild(i).gameObject.SetActiveEx(false);
                }
            }
        }

        /// <summary>
        /// 播放视频获取奖励
        /// </summary>
        /// <param name="index"></param>
        private void PlayAdsForBuyuRewardBulingGet(int index)
        {
            // Reports the slot 1-based, then tags the video as BULING so WatchVedioHandler sends a
            // claim with second argument 0.
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(index + 1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
            MonoSingleton<WelfareMgr>.Instance.buyuRewardType = AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_BULING;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareVideo>();
        }
        /// <summary>
        /// 直接获取奖励
        /// </summary>
        private void GetBuyuRewardBase()
        {
            // Sends the claim with second argument 0 right away, using the rewardId stored by the
            // click.
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgGetLoginBuyuRewards(buyuReward.rewardId, 0, selectedActivityTabActId);
        }
        /// <summary>
        /// 播放视频领取3倍奖励
        /// </summary>
        private void GetBuyuRewardMultiple()
        {
            MonoSingleton<GAHelper>.Instance.TrackAdboxClick(-1, GAHelper.AdSource.Adbox, GAHelper.AdType.IncentiveVideo);
            // Tags the video as HIGH, so a successful view leads WatchVedioHandler to send the
            // claim with second argument 1.
            MonoSingleton<WelfareMgr>.Instance.buyuRewardType = AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_HIGH;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<WelfareVideo>();
        }

        //领取捕鱼奖励成功后展示奖励
        private void GetBuyuRewards(object packageResult)
        {
            // Re-requests the info first so the slot states refresh, then closes any open popup
            // and clears the stored id.
            GetBuyuInfoRefresh();

            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            buyuReward = new BuyuRewardGet();
            ActivityBuyuRewardGetSubResult buyuGetResult = packageResult as ActivityBuyuRewardGetSubResult;

            List<RewardItem> items = new List<RewardItem>();
            items.Clear();
            List<Reward> extraRewards = buyuGetResult.rewards;
            for (int i = 0; i < extraRewards.Count; i++)
            {
                RewardItem item = new RewardItem(extraRewards[i].itemId, "", "", extraRewards[i].count, 0);
                items.Add(item);
            }

            // Unlike the preview, which checks the hasExtra flag, the grant includes the extra
            // item whenever the server sends one, with the same pic_yuan-then-pic choice.
            if (buyuGetResult.extraReward != null)
            {
                RewardItem item = null;
                if (string.IsNullOrEmpty(buyuGetResult.extraReward.pic_yuan))
                {
                    item = new RewardItem(buyuGetResult.extraReward.itemId, buyuGetResult.extraReward.pic, "", buyuGetResult.extraReward.count, 1);

                }
                else
                {
                    item = new RewardItem(buyuGetResult.extraReward.itemId, buyuGetResult.extraReward.pic_yuan, "", buyuGetResult.extraReward.count, 1);

                }
                items.Add(item);
            }

            // Confirming the popup runs CloseBuyuEndReward, which closes it and updates the reward
            // info.
            UIRewardPopupsMgr.Instance.OpenWindowNormal(items, () =>
            {
                CloseBuyuEndReward();
            }, "确定");


        }

        private void CloseBuyuEndReward()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            //通知 捕鱼界面刷新数据
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
        }


        //刷新活动界面
        void GetBuyuInfoRefresh()
        {
            // Sends the same request as InitView but without the analytics event. It is used both
            // after a grant and on the WelfareBuyuRefreshData event.
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId(selectedActivityTabActId, AN_GET_ACTIVITY_BUYU_REWAEDS_INFO);
        }

        #region   处理播放视频的回调
        //处理播放视频的回调接口
        private void WatchVedioHandler(string param)
        {
            // Expects "flag#type". For example, "1#buyu_reward_high" sends the claim with second
            // argument 1 for the stored rewardId. Input with fewer than two fields is ignored, a
            // non-numeric flag makes int.Parse throw FormatException, and other types such as
            // "video_reward" fall through the switch.
            string[] sArray = param.Split('#');
            if (sArray.Length < 2)
            {
                return;
            }
            int isSuccess = int.Parse(sArray[0]);
            if (isSuccess == 1)
            {
                switch (sArray[1])
                {
                    case AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_BULING:
                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgGetLoginBuyuRewards(buyuReward.rewardId, 0, selectedActivityTabActId);
                        break;
                    case AD_TYPE_BULLETIN_ACTIVITY_BUYU_REWARD_HIGH:
                        Singleton<UIBulletinActivityMgr>.Instance.SendMsgGetLoginBuyuRewards(buyuReward.rewardId, 1, selectedActivityTabActId);
                        break;
                }
            }


        }

        //视频结束后获取视频领取的奖励
        void VideoEndOpenRewardWin()
        {
            // Returns silently when there is no result, and shows the server's error text as a tip
            // when no reward came back.
            if (Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result == null)
            {
                return;
            }
            if (Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.reward == null
                && Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.errorInfo != null)
            {
                GameCommon.ShowTips(Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.errorInfo);
                return;
            }

            List<RewardItem> items = new List<RewardItem>();
            // Only the first reward entry is shown. itemCount is 1, so the shown count equals
            // reward.count.
            ActivityVideoRewardItem reward = Singleton<UIBulletinActivityMgr>.Instance.videoRewardSelectResult.result.reward[0];
            //展示道具
            string desc = reward.desc;
            int itemCount = 1;
            items.Add(new RewardItem(reward.itemId, reward.pic, "", itemCount * reward.count, 0));

            UIRewardPopupsMgr.Instance.OpenWindowNormal(items, CloseReward, "确定");
        }
        void CloseReward()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            // The video-reward get request with argument 1 is sent only after the popup is closed.
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgVideoRewardGet(1);
        }


        #endregion
    }
}
