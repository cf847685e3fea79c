/*
 * Holds the latest sign-in data from the server and sends sign-in requests. Init registers one
 * handler on the "dizhu" channel, which dispatches by action name. Basic info is stored; it
 * refreshes an open UICheckInView through an event, or opens that view unless WelfareLobby is
 * open. A rewards reply is stored and triggers a new info request. When the reply holds rewards,
 * it also refreshes the lobby icons, raises an update event and records an analytics event.
 */
namespace DDZ.UI
{
    public class UICheckInMgr : MonoSingleton<UICheckInMgr>
    {       
        /// <summary>
        /// Last basic-info result; UICheckInRuleView reads its help text.
        /// </summary>
        public SigninInfoResult checkInfoResult;
        public SigninGetRewardsResult signInGetRewardsResult;
        /// <summary>
        /// Set by SendMsgGetReward and read when the reply arrives, so the handler can report which
        /// reward was claimed. A second request sent before the reply overwrites them.
        /// </summary>
        public int signInType;
        public int signInIndex;

        protected override void Init() {
            base.Init();
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgSigninInfo);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ParseMsgSigninInfo);
        }

        private void ParseMsgSigninInfo(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            switch (actionName)
            {
                case "signInBasicInfo":
                    SigninShowHandler(netpackage);
                    break;
                case "signInGetRewards":
                    SigninRewardsHandler(netpackage);
                    break;
                default:
                    break;
            }
        }

        private void SigninShowHandler(TMsgBody netpackage)
        {
            checkInfoResult = (netpackage.registerObj as SigninInfoPackage).result;
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICheckInView>())
            {
                EventCenter.Instance.SendEvent(EventDefine.UpdateCheckInInfo);
            }
            else
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<WelfareLobby>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICheckInView>(null);
                }
            }
        }

        private void SigninRewardsHandler(TMsgBody netpackage)
        {
            signInGetRewardsResult = (netpackage.registerObj as SigninGetRewardsPackage).result;
            // Info is requested again whether or not rewards came back, so the view is refreshed
            // by the next basic-info reply.
            SendMsgGetInfo();
            // A null or empty reward list only shows a failure tip; no icon refresh, event or
            // tracking happens.
            if (signInGetRewardsResult.rewards == null || signInGetRewardsResult.rewards.Count <= 0)
            {
                GameCommon.ShowTips("签到失败");
            }
            else
            {
                MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("topRight");
                EventCenter.Instance.SendEvent(EventDefine.UpdateCheckInReward);
                // Type 1 is tracked as getRewards_gift and type 2 as getRewards_day; any other
                // type is not tracked.
                if (signInType == 1)
                {
                    string[] datas = { "param01", "getRewards_gift", "param02", "hall", "param03", signInIndex.ToString() };
                    EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "NEW_SIGNIN", datas);
                }
                else if(signInType == 2)
                {
                    string[] datas = { "param01", "getRewards_day", "param02", "hall", "param03", signInIndex.ToString() };
                    EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "NEW_SIGNIN", datas);
                }
            }
        }

        /// <summary>
        /// 请求签到信息
        /// </summary>
        public void SendMsgGetInfo()
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "signInBasicInfo");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }
        /// <summary>
        /// 请求领取奖励
        /// </summary>
        public void SendMsgGetReward(int _signInType, int _signInIndex)
        {
            // Stored before sending because the reply handler reads them to choose the analytics
            // event.
            signInType = _signInType;
            signInIndex = _signInIndex;
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<CheckInRewardVo>("dizhu", "signInGetRewards");
            CheckInRewardVo checkInRewardVo = baseNetSendPackage.@params as CheckInRewardVo;
            checkInRewardVo.signInType = signInType;
            checkInRewardVo.signInIndex = signInIndex;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }
    }
}
