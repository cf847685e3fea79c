/*
 * Drives the next-day gift panel. Awake sends the activity info request. While the panel is
 * enabled it handles three replies: the data reply fills the amounts, sets up the claim button and
 * starts a countdown; the rule reply opens the rule window; the claim reply marks today's gift as
 * taken and opens a reward popup. Update ticks once per real-time second to refresh the countdown,
 * and after zero it asks for fresh data. All of these share curTomorrowGiftInfo, which stays null
 * until the first data reply.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvmeTia;

namespace DDZ.UI
{
    public class WelfareTomorrowGift : UIAniBaseView
    {
        public UnityEngine.UI.Button btn_tomorrowGiftRule;
        public UnityEngine.UI.Button btn_tomorrowGiftReward;
        public UnityEngine.UI.Button btn_tomorrowGiftHistoray;
        public UnityEngine.UI.Text coin_txt;
        public UnityEngine.UI.Text diamond_txt;
        public UnityEngine.UI.Text getReward_txt;
        public UnityEngine.UI.Text getRewardContDown_txt;
        public UISoundButton m_closeBtn;
        public const string AN_GET_ACTIVITY_TOMORROWGIFT_INFO = "tomorrow_gift_info";
        public const string ACTIVITY_TYPEID_TOMORROWGIFT = "ddz.act.wx.tomorrowGift";

        private ActivityTomorrowGiftResultSub curTomorrowGiftInfo;  //明日有礼数据
        /// <summary>
        /// This is the real-time point of the next one-second tick. It starts at 0, so the first
        /// Update ticks at once.
        /// </summary>
        private float TickTimer;    //定时器
        private float TickTimeValue = 1f;    //更新时间
        /// <summary>
        /// Holds the seconds left until nextTimestamp. Each data reply sets it, and each tick
        /// lowers it by one.
        /// </summary>
        private int getRewardContDownTime;
        



        public override void initView()
        {
            base.initView();
            InitUi();
        }

       
        /// <summary>
        /// The fields are filled by successive CurrentObject calls after Reset, so the order of
        /// these lines ties each field to a position in the component list.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            btn_tomorrowGiftRule = components.CurrentObject() as UnityEngine.UI.Button;
            btn_tomorrowGiftReward = components.CurrentObject() as UnityEngine.UI.Button;
            btn_tomorrowGiftHistoray = components.CurrentObject() as UnityEngine.UI.Button;
            coin_txt = components.CurrentObject() as UnityEngine.UI.Text;
            diamond_txt = components.CurrentObject() as UnityEngine.UI.Text;
            getReward_txt = components.CurrentObject() as UnityEngine.UI.Text;
            getRewardContDown_txt = components.CurrentObject() as UnityEngine.UI.Text;
            m_closeBtn = components.CurrentObject() as UISoundButton;
        }

        protected override void Awake()
        {
            base.Awake();
            // Sends the info request once per instance. Its reply is only applied while the
            // handlers registered in OnEnable are active.
            this.InitView();
        }

        public void RegisterEventHandler()
        {
            //明日有礼数据回调
            EventCenter.Instance.Register(EventDefine.GetTomorrowGiftData, GetTomorrowGiftData);
            EventCenter.Instance.Register(EventDefine.GetTomorrowGiftRule, GetTomorrowGiftRule);
            EventCenter.Instance.Register(EventDefine.GetTomorrowGiftReward, GetTomorrowGiftReward);
        }

        public void UnRegisterEventHandler()
        {
            //明日有礼数据回调
            EventCenter.Instance.Unregister(EventDefine.GetTomorrowGiftData, GetTomorrowGiftData);
            EventCenter.Instance.Unregister(EventDefine.GetTomorrowGiftRule, GetTomorrowGiftRule);
            EventCenter.Instance.Unregister(EventDefine.GetTomorrowGiftReward, GetTomorrowGiftReward);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Handlers are registered on every enable and removed in OnDisable, so replies that
            // arrive while the panel is disabled are not applied to it.
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler(); 
        }

        public override void OnAddListener()
        {
            // Clearing first keeps repeated OnAddListener calls from stacking close handlers.
            m_closeBtn.RemoveAllListeners();
            m_closeBtn.AddListener(delegate
            {
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareTomorrowGift>();
            }, true, false);
        }

        public override void OnRemoveListener()
        {

        }

        public void InitView()//初始化
        {
            Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("activityTomorrowGift", AN_GET_ACTIVITY_TOMORROWGIFT_INFO);//当天礼物
        }

        public void SetView()//显示等处理
        {
            
        }
        /// <summary>
        /// 获取明日有礼
        /// </summary>
        private void GetTomorrowGiftData(object packageResult)
        {
            string[] datas = { "card1" , "tomorrow_gift" };
            GAManager.Instance.track(GAManager.EventType.game, "tomorrow_gift",datas);
            curTomorrowGiftInfo = packageResult as ActivityTomorrowGiftResultSub;
            // The countdown is counted in seconds. For example, nextTimestamp 1000 and
            // currentTimestamp 940 give 60, which the tick then lowers by one per second.
            getRewardContDownTime = curTomorrowGiftInfo.nextTimestamp - curTomorrowGiftInfo.currentTimestamp;
            // A todayChip of 0 means nothing can be claimed yet, so the grey remaining-time label
            // is shown. Otherwise the disappear-time label is shown, with the time in red.
            if (curTomorrowGiftInfo.todayChip== 0)
            {
                getRewardContDown_txt.text = string.Format("<color=#5C5B5B>剩余时间：{0}</color>", GameUtils.GetLastTimeStrSp(getRewardContDownTime,true));
            }
            else
            {
                getRewardContDown_txt.text = string.Format("<color=#5C5B5B>消失时间：</color><color=#f61111>{0}</color>", GameUtils.GetLastTimeStrSp(getRewardContDownTime,true));
            }

            // This method runs on every data reply, so old click handlers are cleared before the
            // branch below decides whether the claim button gets a new one.
            btn_tomorrowGiftHistoray.onClick.RemoveAllListeners();
            btn_tomorrowGiftReward.onClick.RemoveAllListeners();

            //明日有礼数据
            if (curTomorrowGiftInfo.todayChip > 0)
            {

                // When a gift can be claimed, today's coin and diamond amounts are shown and a
                // click sends the claim request.
                coin_txt.text = GameCommon.ConvertLongNum2DisplayStr(curTomorrowGiftInfo.todayChip);
                diamond_txt.text = GameCommon.ConvertLongNum2DisplayStr(curTomorrowGiftInfo.todayDiamond);
                getReward_txt.text = string.Format("<color=#AC4A16>{0}</color>", "立即领取");
                btn_tomorrowGiftReward.onClick.AddListener(delegate
                {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    Singleton<UIBulletinActivityMgr>.Instance.SendMsgTomorrowGiftReward();
                });
            }
            else
            {
                coin_txt.text = GameCommon.ConvertLongNum2DisplayStr(curTomorrowGiftInfo.tomorrowChip);
                diamond_txt.text = GameCommon.ConvertLongNum2DisplayStr(curTomorrowGiftInfo.tomorrowDiamond);
                // When nothing can be claimed, tomorrow's amounts are shown and the claim button
                // is greyed. This branch adds no listener, so clicks do nothing.
                GlobalFunc.Instance.SetImgGreyMaterial(btn_tomorrowGiftReward.transform.GetComponent<Image>(), true);
                getReward_txt.text = string.Format("<color=#5C5B5B>{0}</color>", "明日可领");
            }

            btn_tomorrowGiftRule.onClick.RemoveAllListeners();
            //说明
            btn_tomorrowGiftRule.onClick.AddListener(delegate {
                string[] datass = { "card1" , "rule" };
                GAManager.Instance.track(GAManager.EventType.game, "tomorrow_gift",datass);
                // The rule and history buttons send the same request and differ only in
                // tomorrowGiftRuleSelectIdx: 2 for rules, 1 for history.
                Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftRuleSelectIdx = 2;
                Singleton<UIBulletinActivityMgr>.Instance.SendMsgTomorrowGiftRule();
            });

            //记录
            btn_tomorrowGiftHistoray.onClick.AddListener(delegate {
                string[] datasss = { "card1" , "gift_list" };
                GAManager.Instance.track(GAManager.EventType.game, "tomorrow_gift",datasss);
                Singleton<UIBulletinActivityMgr>.Instance.tomorrowGiftRuleSelectIdx = 1;
                Singleton<UIBulletinActivityMgr>.Instance.SendMsgTomorrowGiftRule();
            });
          
         
        }

        /// <summary>
        /// 获取明日有礼说明记录数据
        /// </summary>
        private void GetTomorrowGiftRule(object packageResult)
        {
            // Ignores the payload and only opens the rule window.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITomorrowGiftRuleView>(null, null);
        }

        /// <summary>
        /// 获取明日有礼奖励
        /// </summary>
        private void GetTomorrowGiftReward(object packageResult)
        {
            //更新明日有礼
            Singleton<UIBulletinActivityMgr>.Instance.UpdateHasRewardInfo();
            // UpdateHasRewardInfo has already run above, whether or not this claim succeeded.
            ActivityTomorrowGiftRewardSub rewardData = packageResult as ActivityTomorrowGiftRewardSub;
            
           
            // An isOk of 0 means the claim failed. The server tip is shown and the panel is left
            // unchanged.
            if (rewardData.isOk == 0)
            {
                GameCommon.ShowTips(rewardData.tip);
                return;
            }
            // On success the local amounts are zeroed, so the countdown switches to the
            // remaining-time label. The panel then shows tomorrow's amounts with a greyed button
            // that has no listener, the same as the no-gift branch of GetTomorrowGiftData.
            curTomorrowGiftInfo.todayChip = 0;
            curTomorrowGiftInfo.todayDiamond = 0;
            coin_txt.text = GameCommon.ConvertLongNum2DisplayStr(curTomorrowGiftInfo.tomorrowChip);
            diamond_txt.text = GameCommon.ConvertLongNum2DisplayStr(curTomorrowGiftInfo.tomorrowDiamond);
            GlobalFunc.Instance.SetImgGreyMaterial(btn_tomorrowGiftReward.transform.GetComponent<Image>(), true);
            getReward_txt.text = string.Format("<color=#5C5B5B>{0}</color>", "明日可领");
            btn_tomorrowGiftReward.onClick.RemoveAllListeners();

            if (rewardData.reward != null && rewardData.reward.Count > 0)
            {
                List<RewardItem> normalList = new List<RewardItem>();
                normalList.Clear();
                RewardItem normalData;
                for (int i = 0; i < rewardData.reward.Count; i++)
                {
                    // Each reward uses pic_yuan as its image when it is set, and pic otherwise.
                    // All items go into one popup with a single confirm button.
                    if (string.IsNullOrEmpty(rewardData.reward[i].pic_yuan))
                    {
                        normalData = new RewardItem(rewardData.reward[i].itemId, rewardData.reward[i].pic, rewardData.reward[i].desc, rewardData.reward[i].count);
                    }
                    else
                    {
                        normalData = new RewardItem(rewardData.reward[i].itemId, rewardData.reward[i].pic_yuan, rewardData.reward[i].desc, rewardData.reward[i].count);
                    }
                    normalList.Add(normalData);
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(normalList, null, "确定");

            }
        }
        private void Update()
        {
            // Uses real time, so Time.timeScale has no effect. The next tick is set one
            // TickTimeValue after the current time, so a long frame delays the next tick instead
            // of running two.
            if (TickTimer < Time.realtimeSinceStartup)
            {
                NeedUpdateOneSeconds();
                TickTimer = Time.realtimeSinceStartup + TickTimeValue;
            }

        }
        private void NeedUpdateOneSeconds()
        {

            // Nothing counts down before the first data reply sets curTomorrowGiftInfo.
            if (curTomorrowGiftInfo != null && getRewardContDown_txt != null)
            {
                 getRewardContDownTime--;
                
                // The label is still refreshed at exactly 0. The first tick that goes below zero
                // takes the branch that re-requests data.
                if (getRewardContDownTime >= 0)
                {

                    if (curTomorrowGiftInfo.todayChip == 0)
                    {
                        getRewardContDown_txt.text = string.Format("<color=#5C5B5B>剩余时间：{0}</color>", GameUtils.GetLastTimeStrSp(getRewardContDownTime,true));
                    }
                    else
                    {
                        getRewardContDown_txt.text = string.Format("<color=#5C5B5B>消失时间：</color><color=#f61111>{0}</color>", GameUtils.GetLastTimeStrSp(getRewardContDownTime,true));
                    }
                }
				else
				{
					 // While the count is below zero, the info request is sent again on every tick
					 // until a data reply resets getRewardContDownTime.
					 Singleton<UIBulletinActivityMgr>.Instance.SendMsgActWxWithActId("activityTomorrowGift", AN_GET_ACTIVITY_TOMORROWGIFT_INFO);
				}
            }

        }
    }
}
