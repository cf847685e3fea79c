/*
 * Singleton that holds live-stream state and talks to the server over the "dizhu" message channel.
 * Init registers ParseMsgInfo for that channel, and the Send methods build packages for
 * getLiveInfo, startLive and changeLiveStatus. A getLiveInfo reply stores its result and either
 * opens the live-streaming window or, if that window is already open, raises a refresh event.
 * Scroller cells read the two lists, and the cards set webviewUrl and streamer_id before the web
 * window opens.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class LiveStreamingMgr : MonoSingleton<LiveStreamingMgr>
    {
        public string webviewUrl { get; set; }
        public long streamer_id { get; set; }
        public List<LiveInfoData> liveInfoDatas = new List<LiveInfoData>();
        /// <summary>
        /// Each inner list is one scroller row of anchors, and the outer count is the number of
        /// rows.
        /// </summary>
        public List<List<LiveInfoData>> liveAnchor_ShowInfo = new List<List<LiveInfoData>>();
        public LiveInfoResult liveInfoResult;

        protected override void Init()
        {
            base.Init();
            RegisterMsgHandler();
        }
        
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgInfo);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ParseMsgInfo);
        }

        #region LiveInfo
        /// <summary>
        /// 查询直播信息
        /// </summary>
        public void SendMsgLiveInfo()
        {
            BaseNetSendPackage package =QMessageTools.GetBaseSendPackage("dizhu", "getLiveInfo");
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// 开启直播
        /// </summary>
        public void SendMsgStartLiveo()
        {
            BaseNetSendPackage package =QMessageTools.GetBaseSendPackage("dizhu", "startLive");
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// Reports a new live state. The package is created with a StartLiveVo params object, which
        /// is filled in place before sending.
        /// </summary>
        public void SendMsgStartLiveo(int state,bool isQuickStart = false)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<StartLiveVo>("dizhu", "changeLiveStatus");
            var param = package.@params as StartLiveVo;
            param.state = state;
            param.isQuickStart = isQuickStart;
            QMsgService.Instance.SendMsg(package);
        }
        #endregion
        
        #region 消息解析
        /// <summary>
        /// 解析直播消息的数据
        /// </summary>
        /// <param name="netpackage">Netpackage.</param>
        private void ParseMsgInfo(TMsgBody netpackage)
        {
            // Only getLiveInfo is handled; any other action on this channel is ignored.
            switch (netpackage.ActionName)
            {
                case "getLiveInfo":
                    var data = netpackage.registerObj as liveInfoPackage;
                    liveInfoResult = data.result;
                    // A null result leaves the UI untouched, although liveInfoResult has already
                    // been overwritten with null.
                    if (liveInfoResult != null)
                    {
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILiveStreaming>())
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILiveStreaming>();
                        else
                            EventCenter.Instance.SendEvent(UIEventType.UI_LIVESTREAMING_REFRESH);
                    }
                    break;
            }
        }
        #endregion
    }
}
