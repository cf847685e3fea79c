/*
 * Drives the rate-the-app reward flow over the "dizhu" channel. A "goodCommentShow" response
 * stores GoodCommentData. A later GoodCommentNoti event then opens UIFiveStarView, or, the first
 * time it fires while the player is at a game table, queues a home-page popup instead.
 * SendReqNotifyRecordTime and SendReqNotifyGetReward send requests, and a "goodCommentGetReward"
 * response becomes a reward popup. Handlers are added in Init and removed in Destroy, so the two
 * calls must be paired.
 */
using DDZ;
using DDZ.UI;
using QFramework;


namespace DDZ
{
    /// <summary>
    /// 评价有礼
    /// </summary>
    public class DDZFiveStarMgr : Singleton<DDZFiveStarMgr>
    {
        /// <summary>
        /// Set only by a "goodCommentShow" response and cleared by ClearData. While it is null,
        /// GoToAppStoreFiveStar does nothing and the reward request sends a null ccrc.
        /// </summary>
        public GoodComment GoodCommentData;

        /// <summary>
        /// Set once the popup has been queued from a game table. ClearData leaves it set, so later
        /// notifications from this instance open the window directly.
        /// </summary>
        public bool hasPopWnd;  //是否弹出过窗口

        #region 初始化
        protected override void Init()
        {
            base.Init();
            RegisterMsgHandler();
        }

        public override void Destroy()
        {
            base.Destroy();
            UnRegisterMsgHandler();
        }
        #endregion

        public void ClearData()
        {
            GoodCommentData = null;
        }

        #region 消息监听处理相关

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", DealShowReward);
            // 监听服务端通知
            EventCenter.Instance.Register(EventDefine.GoodCommentNoti, GoToAppStoreFiveStar);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", DealShowReward);

            EventCenter.Instance.Unregister(EventDefine.GoodCommentNoti, GoToAppStoreFiveStar);
        }
        #endregion

        #region 请求发送

        //去App Store发表
        public void GoToAppStoreComment()
        {
        }

        //去App Store五星
        public void GoToAppStoreFiveStar()
        {
            if (GoodCommentData != null)
            {
                // At a game table the window is not opened at once. The first notification is
                // queued for the home-page popup list with sort weight 8, and later ones fall
                // through and open UIFiveStarView.
                if (MonoSingleton<TableManager>.Instance.IsInGameTable() && !hasPopWnd)
                {
                    hasPopWnd = true;
                    //添加到主页弹窗优先队列
                    Add2ShowList("goodComment", 8);
                    return;
                }
                DDZUIMgr.Instance.OpenWindow<UIFiveStarView>();
            }
        }

        /// <summary>
        /// 点击应用商店Link后调用
        /// </summary>
        public void SendReqNotifyRecordTime()
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "goodCommentRecordTime");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        /// <summary>
        /// 请求领取好评奖励
        /// </summary>
        public void SendReqNotifyGetReward()
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<FiveStarRewardActionVo>("dizhu", "goodCommentGetReward");
            FiveStarRewardActionVo actionVo = baseNetSendPackage.@params as FiveStarRewardActionVo;
            // The request is sent only when the package params really are a
            // FiveStarRewardActionVo.
            if (actionVo != null)
            {
                // Copies ccrc from the stored comment data; if none was received, ccrc is sent as
                // null.
                actionVo.ccrc = GoodCommentData?.ccrc;
                QMsgService.Instance.SendMsg(baseNetSendPackage);
            }
        }

        /// <summary>
        /// 加入弹窗队列
        /// </summary>
		private void Add2ShowList(string type, int sortWeights, System.Collections.Generic.Dictionary<string, object> param = null)
        {
            PopWindData windData = new PopWindData();
            windData.type = type;
            windData.sortWeights = sortWeights;
            windData.paramsDic = param;

            // The window data goes onto PopWindMgr's show list rather than being opened here;
            // param is passed through as given, even when null.
            MonoSingleton<PopWindMgr>.Instance.AddPopWindToShowList(windData);
        }
        #endregion

        #region 消息包处理
        /// <summary>
        /// 处理奖励展示
        /// </summary>
        private void DealShowReward(TMsgBody netPackage)
        {
            // Both handled actions arrive on the shared "dizhu" channel, and any other ActionName
            // is ignored.
            switch (netPackage.ActionName)
            {
                case "goodCommentGetReward":    //领取奖励
                    ShowRewardsResult showRewardsResult = (netPackage.registerObj as ShowRewardsPackage)?.result;
                    // A missing package, a missing result or an empty reward list shows nothing.
                    if (showRewardsResult?.rewards == null || showRewardsResult.rewards.Count == 0)
                        return;

                    System.Collections.Generic.List<RewardItem> rewardItemVo;
                    RewardItem itemVo;
                    rewardItemVo = new System.Collections.Generic.List<RewardItem>();
                    foreach (Reward reward in showRewardsResult.rewards)
                    {
                        // pic_yuan takes precedence; pic is used only when pic_yuan is null or
                        // empty.
                        if (string.IsNullOrEmpty(reward.pic_yuan))
                        {
                            itemVo = new RewardItem(reward.itemId, reward.pic, reward.name, reward.count);
                        }
                        else
                        {
                            itemVo = new RewardItem(reward.itemId, reward.pic_yuan, reward.name, reward.count);
                        }
                        rewardItemVo.Add(itemVo);
                    }
                    UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemVo);
                    break;
                case "goodCommentShow":    //显示弹窗
                    // A package of another type stores null here, which turns off the five-star
                    // window.
                    GoodCommentData = (netPackage.registerObj as GoodCommentPackage)?.result;
                    break;
            }
        }
        #endregion
    }
}
