/*
 * Keeps the lucky-hunt state that arrives on the "dizhu" message channel and builds the requests
 * sent on that channel. Init registers one handler, LuckyHuntInfoMsgRspHandler, and Destroy
 * removes it. The handler switches on the action name, stores the decoded result in a public
 * field, and then raises a hall event, opens a window or shows a tip. Each SendMsg method builds a
 * base package for one action, fills in its params and sends it, and its reply comes back through
 * that handler. Box helpers map the short types "gold", "silver" and "copper" to the box name
 * constants and read from the cached luckyHuntInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
namespace DDZ.UI{
    public class UILuckyHuntMgr:MonoSingleton<UILuckyHuntMgr>{
	
		/// <summary>
		/// UpdateOpenedBox matches against these names, and GetBoxName returns them. They are
		/// static and not readonly, so reassigning one changes both for every caller.
		/// </summary>
		public static string GOLDEN_BOX_NAME = "box_golden";
		public static string SILVER_BOX_NAME = "box_silver";
		public static string WOOD_BOX_NAME = "box_wood";
        /// <summary>
        /// Replaced only when a lucky_hunt_info reply carries a non-null info. It stays null until
        /// then, and GetBoxInfo and UpdateOpenedBox return early while it is null.
        /// </summary>
        public LuckyHuntInfo luckyHuntInfo;
        /// <summary>
        /// Set by the open-box reply. The optional-reward reply reads its additionalPoint list
        /// later to build the popup text.
        /// </summary>
        public LuckyHuntOpenBoxResult luckyHuntOpenBoxResult;
        public LuckyHuntTaskFinishResult luckyHuntTaskResult;
        /// <summary>
        /// Assigned only when the key-promotion reply has code 0, just before the gift view opens.
        /// Other codes leave the previous value in place.
        /// </summary>
        public LuckyHuntShopResult luckyHuntShopResult;


        // 当前点击的宝箱，一个界面剩余活动的宝箱 三种type
        public string curOpenBoxType;

        // 活动入口url
        public string activityUrl;

        // 新手引导展示
        public bool showGuide;

        /// <summary>
        /// Runs through MonoSingleton setup. RegisterEvent is empty, so only the message handler is
        /// actually registered.
        /// </summary>
        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
            
        }

        /// <summary>
        /// Removes the registrations made by Init, in reverse order.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }
        //消息监听
        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", LuckyHuntInfoMsgRspHandler);
        }
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", LuckyHuntInfoMsgRspHandler);
        }

        public void RegisterEvent(){

        }
        public void UnRegisterEvent(){
        }
        private void LuckyHuntInfoMsgRspHandler(TMsgBody netpackage)
        {
            // Packages with no decoded object are dropped here. Action names that match no case
            // also fall through the switch with no effect.
            if (netpackage.registerObj == null)
            {
                return;
            }
            switch (netpackage.ActionName)
            {
                // 获取福袋信息
                case "lucky_hunt_info":
                    GameCommon.ColorDebug("devuser say lucky_hunt_info");
                    // The as-cast combined with ?. yields null for a package of another type, so
                    // nothing is stored and no event fires.
                    var luckyHuntResult = (netpackage.registerObj as LuckyHuntPackage)?.result;
                    if (luckyHuntResult != null && luckyHuntResult.info != null)
                    {
                        luckyHuntInfo = luckyHuntResult.info;
                        // The event is sent after the field is assigned, so listeners read the new
                        // info.
                        EventCenter.Instance.SendEvent(UIEventEnum.Event_Hall_LuckyHunt);
                    }
                    break;
                // 返回福袋奖励
                case "lucky_hunt_open_box":
                    var luckyHuntOpenBoxRes = (netpackage.registerObj as LuckyHuntOpenBoxPackage)?.result;
                    if (luckyHuntOpenBoxRes != null)
                    {
                        GameCommon.ColorDebug("devuser say lucky_hunt_open_box");
                        luckyHuntOpenBoxResult = luckyHuntOpenBoxRes;
                        EventCenter.Instance.SendEvent(UIEventEnum.Event_Hall_LuckyHuntOpenBox);
                    }
                    break;
                // 购买金钥匙后返回时光宝箱信息
                case "lucky_hunt_key_promotion":
                    GameCommon.ColorDebug("devuser say lucky_hunt_key_promotion");
                    var luckyHuntShopRes = (netpackage.registerObj as LuckyHuntShopPackage)?.result;
                    if (luckyHuntShopRes != null)
                    {
                        // Code 0 stores the result and opens the gift view, and codes 1 and 2 only
                        // show a tip. Any other code does nothing.
                        if (luckyHuntShopRes.code == 0){
                            luckyHuntShopResult = luckyHuntShopRes;
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntGiftView>();
                        }else if (luckyHuntShopRes.code == 1){
                            GameCommon.ShowTips("周日再来开宝箱吧!");
                        }else if (luckyHuntShopRes.code == 2){
                            GameCommon.ShowTips("无需购买");
                        }
                    }
                    break;
                // 领取可选奖励返回
                case "lucky_hunt_optional_reward":
                    var optionalRewardRes = (netpackage.registerObj as LuckyHuntOptionalPackage)?.result;
                    if (optionalRewardRes != null)
                    {
                        if (optionalRewardRes.code == 0){
                            var reward = optionalRewardRes.reward;
                            var rewardList = new List<RewardItem>();
                            // Turns each reward entry into a RewardItem. The display name is
                            // looked up in the "item" config by itemId, opt equal to 1 sets the
                            // tip flag, and add equal to 1 sets the double flag.
                            for(var i = 0; i <  reward.Count; i++){
                                string resId = reward[i].itemId;
                                int resNum =  reward[i].count;
								string resName;
								Singleton<ConfigFormMgr>.Instance.TryGetString("item", out resName, reward[i].itemId, "name");
                                bool resTip = reward[i].opt == 1;
                                bool resDouble = reward[i].add == 1;
                                rewardList.Add(new RewardItem(resId, "", resName, resNum, resTip, resDouble));
                            }
                            string msg = "";
                            // Joins the extra points from the last open-box result with spaces, so
                            // two entries A and B give "A B". The text stays empty when no
                            // open-box result is cached or its list is empty.
                            if (luckyHuntOpenBoxResult != null && luckyHuntOpenBoxResult.additionalPoint.Count > 0){
                                msg = string.Join(" ", luckyHuntOpenBoxResult.additionalPoint.ToArray());
                            }
                            UIRewardPopupsMgr.Instance.OpenWindowRewardLuckyHunt(rewardList, msg, null, null, "确定");
                        }else{
                            GameCommon.ColorDebug("devuser say 选择失败");
                        }
                    }
                    break;
                // 展示宝箱可点击引导
                case "lucky_hunt_guide":
                    var luckyHuntGuidePackage = netpackage.registerObj as LuckyHuntGuidePackage;
                    // The guide is shown only for a present result with code 0. It sets showGuide,
                    // raises the show-guide event and then the hide-red-point event with argument
                    // 0; any other reply clears showGuide.
                    if (luckyHuntGuidePackage?.result != null && luckyHuntGuidePackage.result.code == 0){
                        showGuide = true;
                        EventCenter.Instance.SendEvent(UIEventEnum.Event_Hall_LuckyHuntTipsShowGuide);
                        EventCenter.Instance.SendEvent(UIEventEnum.Event_Hall_LuckyHuntHideRedPointTips, 0);
                    }else{
                        showGuide = false;
                    }
                    break;
                // 引导结束返回宝箱信息
                case "lucky_hunt_guide_reward":
                    var luckyHuntGuideRewardPackage = netpackage.registerObj as LuckyHuntGuideRewardPackage;
                    // Any non-null result raises the guide-reward event, and the result's contents
                    // are not read here.
                    if (luckyHuntGuideRewardPackage?.result != null){
                        EventCenter.Instance.SendEvent(UIEventEnum.Event_Hall_LuckyHuntGuideReward);
                    }
                    break;
                //推送运势图充值任务达成
                case "lucky_hunt_congratulation":
                    var luckyHuntTaskResultPackage =
                        netpackage.registerObj as LuckyHuntTaskFinishPackage;
                    var luckyHuntTaskResult= luckyHuntTaskResultPackage?.result;
                    if (luckyHuntTaskResult != null){
                        // The result is stored first, then the red point is sent, a fresh info
                        // request goes out, and the task tips view opens. The info reply arrives
                        // later through the lucky_hunt_info case. The this. prefix separates the
                        // field from the local of the same name.
                        this.luckyHuntTaskResult = luckyHuntTaskResult;
                        //红点发送
                        MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("luckyHunt");
                        //获取信息刷新红点
                        SendMsgGetInfo();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntTaskTipsView>();
                    }
                    break;
            }
        }
        // _state 大于 0 表示从窗口进去
        public void SendMsgGetInfo(int _state = 0){
            // isEnterWind carries _state, which defaults to 0.
            var sendPackage = QMessageTools.GetBaseSendPackage<LuckyHuntInfoActionVo>("dizhu", "lucky_hunt_info");
            (sendPackage.@params as LuckyHuntInfoActionVo).isEnterWind = _state;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The reply is handled by the lucky_hunt_open_box case. The local openedBox list is not
        /// touched here, because UpdateOpenedBox does that separately.
        /// </summary>
        public void SendMsgOpenBox(string boxName, int boxIndex){
            var sendPackage = QMessageTools.GetBaseSendPackage<LuckyHuntBoxActionVo>("dizhu", "lucky_hunt_open_box");
            var action = sendPackage.@params as LuckyHuntBoxActionVo;
            action.boxName = boxName;
            action.boxIndex = boxIndex;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The reply either opens the gift view or shows a tip, depending on its code.
        /// </summary>
        public void SendMsgGetKeyItems(string boxName){
            var sendPackage = QMessageTools.GetBaseSendPackage<LuckyHuntGiftActionVo>("dizhu", "lucky_hunt_key_promotion");
            (sendPackage.@params as LuckyHuntGiftActionVo).boxName = boxName;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        // 领取可选奖励
        public void SendMsgGetOptionalRewards(string boxName, int boxIndex){
            // The box index goes into a field named index, not boxIndex as in the open-box
            // request.
            var sendPackage = QMessageTools.GetBaseSendPackage<LuckyHuntOptionalRewardActionVo>("dizhu", "lucky_hunt_optional_reward");
            var action = sendPackage.@params as LuckyHuntOptionalRewardActionVo;
            action.boxName = boxName;
            action.index = boxIndex;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        // 展示新手引导
        public void SendMsgGuide(){
            // Sends no params. The reply sets or clears showGuide.
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "lucky_hunt_guide");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        // 完成新手引导
        public void SendMsgGuideReward(){
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "lucky_hunt_guide_reward");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The handler has no case for this action name, so any reply to it is ignored.
        /// </summary>
        public void SendMsgJumpToActivity(){
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "lucky_hunt_open_act_notify");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Maps the short type to a cached box, for example "copper" to box_wood. The match is
        /// exact and case-sensitive, and unknown types or missing info give null.
        /// </summary>
        public LuckyHuntBoxInfo GetBoxInfo(string boxType){
            if (string.IsNullOrEmpty(boxType) || luckyHuntInfo == null){
                return null;
            }

            if (boxType == "gold"){
                return luckyHuntInfo.box_golden;
            }else if (boxType == "silver"){
                return luckyHuntInfo.box_silver;
            }else if(boxType == "copper"){
                return luckyHuntInfo.box_wood;
            }

            return null;
        }
        // 当前点击的宝箱
        public string GetBoxName(){
            // Uses the same short types as GetBoxInfo but returns the full name, for example
            // "silver" gives "box_silver". A null or unknown curOpenBoxType gives an empty string.
            string boxName  = "";
            if (curOpenBoxType == "gold"){
                boxName = GOLDEN_BOX_NAME;
            }else if (curOpenBoxType == "silver"){
                boxName = SILVER_BOX_NAME;
            }else if(curOpenBoxType == "copper"){
                boxName = WOOD_BOX_NAME;
            }
            return boxName;
        }

        // 更新宝箱打开状态
        public void UpdateOpenedBox(string boxName, int boxIndex)
        {
            if (luckyHuntInfo == null){
                return;
            }

            LuckyHuntBoxInfo boxInfo = null;
            if (boxName == GOLDEN_BOX_NAME){
                boxInfo = luckyHuntInfo.box_golden;
            }else if (boxName == SILVER_BOX_NAME){
                boxInfo = luckyHuntInfo.box_silver;
            }else if(boxName == WOOD_BOX_NAME){
                boxInfo = luckyHuntInfo.box_wood;
            }

            if (boxInfo == null){
                return;
            }

            var openedBox = boxInfo.openedBox;
            // Each index is recorded only once. With openedBox [0, 2], index 2 leaves it unchanged
            // and index 1 makes it [0, 2, 1].
            if (openedBox.IndexOf(boxIndex) == -1){
                openedBox.Add(boxIndex);
            }
        }

        // 获取是否已还开启
        public bool isUnlockLuckyHunt()
        {
            // Unlocked once the GloryRoadMgr grade is 6 or more.
            return MonoSingleton<GloryRoadMgr>.Instance.GetCurGrade() >= 6;
        }

        // 格式化展示时间
        public string GetTimeFormat(int leftTime){
            string timeFormat = "";
            // The integer division runs before Mathf.Floor, so the floor changes nothing for
            // non-negative input and minutes are dropped. For 93784 seconds, day is 1 and the
            // remainder is 7384, so hour is 2 and the text is "1天2小时". Any value under 3600 gives
            // "0小时".
            int offsetHour = leftTime % 86400;
            int day = (int)Mathf.Floor(leftTime / 86400);
            int hour = (int)Mathf.Floor(offsetHour / 3600);
            if (day > 0){
                timeFormat = string.Format("{0}天{1}小时", day, hour);
            }else{
                timeFormat = string.Format("{0}小时", hour);
            }
            return timeFormat;
        }
    }
}
