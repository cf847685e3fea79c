
/*
 * A singleton that asks the HALL service for an anchor video, either for the lobby or for the
 * game-win screen. One handler stores each reply, raises the matching event and sets status to 1
 * for lobby or 2 for game-win. Init registers the handler and Destroy removes it.
 */
namespace DDZ
{
    public class VideoMgr : Singleton<VideoMgr>
    {
        public VideoLobbyData videoLobbyInfo;
        public VideoGameWinData videoGameWinInfo;

        public int gameWinTimeout = 0;
        
        //0 表示无。1表示大厅和分享，2表示对局结算
        public int status = 0;
        public bool lobbyVideoHasExist;

        protected override void Init()
        {
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }

        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg(MsgKeyWord.HALL, this.HallInfoMsgRspHandler);
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg(MsgKeyWord.HALL, this.HallInfoMsgRspHandler);
        }

        /// <summary>
        /// Unlisted HALL actions are ignored.
        /// </summary>
        private void HallInfoMsgRspHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "anchor_videos_hall":
                    videoLobbyInfo = (netpackage.registerObj as VideoLobbyPlayInfoPackage).result;
                    EventCenter.Instance.SendEvent(EventKeyWord.VIDEO_LOBBY_INFO);
                    // status records which kind of reply arrived last and is set after the event
                    // is sent.
                    status = 1;    
                    break;
                case "anchor_videos_game_win":
                    videoGameWinInfo = (netpackage.registerObj as VideoGameWinPlayInfoPackage).result;
                    EventCenter.Instance.SendEvent(EventKeyWord.VIDEO_GAMEWIN_INFO);
                    status = 2;    
                    break;
            }
        }

        public void SendReqLobbyVideo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(MsgKeyWord.HALL, "anchor_videos_hall");
            QMsgService.Instance.SendMsg(package);
        }
        /// <summary>
        /// The generic overload creates a GameWinVideoVo as the parameters, which is filled in
        /// before sending.
        /// </summary>
        public void SendReqGameWinVideo(int roomId,string mixId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GameWinVideoVo>(MsgKeyWord.HALL, "anchor_videos_game_win");
            GameWinVideoVo param = package.@params as GameWinVideoVo;
            param.roomId = roomId;
            param.mixId = mixId;
            QMsgService.Instance.SendMsg(package);
        } 
    }
}
