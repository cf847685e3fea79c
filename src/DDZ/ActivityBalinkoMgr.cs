/*
 * Drives the marbles activity's client side over the "dizhu" message channel. Public Req methods
 * send requests, and OnReceiveMsg routes each reply by action name to a handler. Each handler
 * unwraps the typed package and caches its result in a public field before it raises an event or
 * opens a window, so views notified afterwards find the fresh data. The info and reward-track
 * handlers refresh an already active window by event and otherwise open it. Claiming track rewards
 * shows a popup and then re-requests the track info, which comes back through the same path.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class ActivityBalinkoMgr : Singleton<ActivityBalinkoMgr>
    {
        /// <summary>
        /// Each of these six fields holds the latest result for one action and is overwritten by
        /// every reply of that action; it keeps its default until that reply first arrives.
        /// receive_marbles_battle_rws is the one routed action with no cache field.
        /// </summary>
        public MarblesInfoResult marblesInfo;
        public MarblesDrawResult marblesDraw;
        public MarblesTurnResult marblesTurn;
        public MarblesBattleRwsInfoResult battleRwsInfo;
        public MarblesRankInfoResult rankInfo;
        public MarblesHitBlockResult marblesHit;

        /// <summary>
        /// Subscribes OnReceiveMsg to the "dizhu" channel after the base registration.
        /// UnRegisterMsg removes the same method, so the two must stay paired or the handler stays
        /// subscribed after teardown.
        /// </summary>
        protected override void RegisterMsg()
        {
            base.RegisterMsg();
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        protected override void UnRegisterMsg()
        {
            base.UnRegisterMsg();
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }


        /// <summary>
        /// Action names not listed here are ignored, so a new server action needs both a case here
        /// and a handler. Every handler assumes registerObj is the package type matching its
        /// action; with any other type the as-cast yields null and reading .result throws.
        /// </summary>
        void OnReceiveMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "marbles_info":
                    MarblesInfoHandler(netpackage);
                    break;
                case "marbles_hit_block":
                    MarblesHitBlockHandler(netpackage);
                    break;
                case "marbles_draw":
                    MarblesDrawHandler(netpackage);
                    break;
                case "marbles_turn":
                    MarblesTurnHandler(netpackage);
                    break;
                case "marbles_battle_rws_info":
                    MarblesBattleRwsInfoHandler(netpackage);
                    break;
                case "receive_marbles_battle_rws":
                    ReceiveMarblesBattleRwsHandler(netpackage);
                    break;
                case "marbles_rank_info":
                    MarblesRankInfoHandler(netpackage);
                    break;
            }
        }

        void MarblesInfoHandler(TMsgBody netpackage)
        {
            MarblesInfoResult result = (netpackage.registerObj as MarblesInfoPackage).result;
            marblesInfo = result;

            // If the activity view is already showing, only an update event is raised so it can
            // re-read marblesInfo. Otherwise the view is opened, and the field is already set by
            // then.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBalinkoView>())
            {
                EventCenter.Instance.SendEvent(EventEnum.UI_NOTICE_BALINKO_INFO_UPDATE);
                return;
            }
            
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBalinkoView>();
        }

        void MarblesHitBlockHandler(TMsgBody netpackage)
        {
            MarblesHitBlockResult result = (netpackage.registerObj as MarblesHitBlockPackage).result;
            marblesHit = result;
            // The result is cached before the event is sent, so any listener reading marblesHit
            // during the event sees this reply; the draw and turn handlers follow the same order.
            EventCenter.Instance.SendEvent(EventEnum.UI_NOTICE_BALINKO_ON_HIT);
        }

        void MarblesDrawHandler(TMsgBody netpackage)
        {
            MarblesDrawResult result = (netpackage.registerObj as MarblesDrawPackage).result;
            marblesDraw = result;
            EventCenter.Instance.SendEvent(EventEnum.UI_NOTICE_BALINKO_DRAW_CARD);
        }

        void MarblesTurnHandler(TMsgBody netpackage)
        {
            MarblesTurnResult result = (netpackage.registerObj as MarblesTurnPackage).result;
            marblesTurn = result;

            // This handler signals with EventEnum.MarblesTurn rather than a UI_NOTICE event.
            EventCenter.Instance.SendEvent(EventEnum.MarblesTurn);
        }

        void MarblesBattleRwsInfoHandler(TMsgBody netpackage)
        {
            MarblesBattleRwsInfoResult result = (netpackage.registerObj as MarblesBattleRwsInfoPackage).result;
            battleRwsInfo = result;

            // Same show-or-refresh choice as MarblesInfoHandler, applied to the reward-track view
            // and battleRwsInfo.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIBalinkoZhanlingView>())
            {
                EventCenter.Instance.SendEvent(EventEnum.UI_NOTICE_BALINKO_ZHANLING_ON_INFO_UPDATE);
                return;
            }

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBalinkoZhanlingView>();
        }

        void ReceiveMarblesBattleRwsHandler(TMsgBody netpackage)
        {
            ReceiveMarblesBattleRwsResult result = (netpackage.registerObj as ReceiveMarblesBattleRwsPackage).result;
            // The claimed rewards are not cached and go straight to the popup. The follow-up info
            // request fetches the track data again, and MarblesBattleRwsInfoHandler then refreshes
            // the view if it is open or opens it otherwise.
            UIRewardPopupsMgr.Instance.OpenWindowNormal(result.rewards,okBtnDesc: "确定");
            ReqMarblesBattleRwsInfo();
        }

        void MarblesRankInfoHandler(TMsgBody netpackage)
        {
            MarblesRankInfoResult result = (netpackage.registerObj as MarblesRankInfoPackage).result;
            rankInfo = result;
            // Opens the rank view without the active-window check that the info and track handlers
            // use.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBalinkoRankView>();
        }

        public void ReqMarblesInfo()
        {
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage("dizhu", "marbles_info");
            QMsgService.Instance.SendMsg(netMsg);
        }

        /// <summary>
        /// Sends the three hit counts and the level in one marbles_hit_block request; the typed
        /// overload supplies a MarblesHitBlockVo that is filled in place before sending. The reply
        /// is cached in marblesHit.
        /// </summary>
        public void ReqMarblesHitBlock(int leftHit, int midHit, int rightHit, int level)
        {
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage<MarblesHitBlockVo>("dizhu", "marbles_hit_block");
            MarblesHitBlockVo paramVo = netMsg.@params as MarblesHitBlockVo;
            paramVo.leftHit = leftHit;
            paramVo.midHit = midHit;
            paramVo.rightHit = rightHit;
            paramVo.level = level;

            QMsgService.Instance.SendMsg(netMsg);
        }

        /// <summary>
        /// drawIndex is passed through unchecked; the reply arrives as marbles_draw and is cached
        /// in marblesDraw.
        /// </summary>
        public void ReqMarblesDraw(int drawIndex)
        {
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage<MarblesDrawVo>("dizhu", "marbles_draw");
            MarblesDrawVo paramVo = netMsg.@params as MarblesDrawVo;

            paramVo.drawIndex = drawIndex;
            QMsgService.Instance.SendMsg(netMsg);
        }

        public void ReqMarblesTurn()
        {
            // Requests without parameters use the untyped GetBaseSendPackage overload; the reply
            // comes back as marbles_turn.
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage("dizhu", "marbles_turn");
            QMsgService.Instance.SendMsg(netMsg);
        }

        public void ReqMarblesBattleRwsInfo()
        {
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage("dizhu", "marbles_battle_rws_info");
            QMsgService.Instance.SendMsg(netMsg);
        }

        public void ReqReceiveMarblesBattleRws()
        {
            // The server answers with receive_marbles_battle_rws, whose handler chains a fresh
            // ReqMarblesBattleRwsInfo.
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage("dizhu", "receive_marbles_battle_rws");
            QMsgService.Instance.SendMsg(netMsg);
        }

        public void ReqMarblesRankInfo()
        {
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage("dizhu", "marbles_rank_info");
            QMsgService.Instance.SendMsg(netMsg);
        }
    }

    /// <summary>
    /// MarblesInfoHandler expects this type in TMsgBody.registerObj and caches its result.
    /// </summary>
    public class MarblesInfoPackage : BaseNetReadPackage
    {
        public MarblesInfoResult result { get; set; }
    }

    /// <summary>
    /// Payload of a marbles_info reply; ActivityBalinkoMgr keeps the whole object in marblesInfo.
    /// </summary>
    public class MarblesInfoResult
    {
        public int status { get; set; }
        public int colorfulBallCount { get; set; }
        public MarblesProductInfo probInfoH { get; set; }
        public int remainTimes { get; set; }
        public int buyCountLimitH { get; set; }
        public int useCountLimit { get; set; }
        public List<int> turn_reward_list { get; set; }
        public int turn { get; set; }
        public List<MarblesTurnReward> turn_rewards { get; set; }
        public MarblesPay pay { get; set; }
        public List<long> pHoleData { get; set; }
        public int battleState { get; set; }
    }

    /// <summary>
    /// Product entry nested in MarblesInfoResult. Prices, identifiers and image references are kept
    /// as strings, while the counts and limits are ints.
    /// </summary>
    public class MarblesProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string nameurl { get; set; }
        public string price { get; set; }
        public string priceurl { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string tag { get; set; }
        public string buy_type { get; set; }
        public string price_diamond { get; set; }
        public int remainBuyCount { get; set; }
        public int rBuyCount { get; set; }
        public List<Reward> items { get; set; }
        public int buyCountLimit { get; set; }
    }
}
