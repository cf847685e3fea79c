/*
 * A singleton that holds the secondary hall's room layout. Init registers a handler for "dizhu"
 * messages and OnDestroy removes it. SendSecondHallInfo asks for the layout using the current play
 * mode and the source room or mix. The "get_room_layout" reply is stored in RoomLayoutResult and
 * announced with UI_ROOMLAYOUT_REFRESH. GetRoomLayoutRoomInfo searches the stored layout, and the
 * class also builds atlas picture paths and opens the hall view.
 */
using QFramework;
using UnityEngine;


namespace DDZ.UI
{
    public class SecondaryHallMgr : MonoSingleton<SecondaryHallMgr>
    {
        public string CurrentPlayMode { get; set; }
        public string JumpPlayMode { get; set; }
        public RoomLayoutResult RoomLayoutResult;

        public int fromRoomId;
        public string fromMixId;
        public bool refreshTop;
        public bool refreshLeft;
        private readonly string _picRootPath = "UI/Atlas/UISecondaryHall/";
        protected override void Init()
        {
            base.Init();
            RegisterMsgHandler();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgInfo);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ParseMsgInfo);
        }

        public void SendSecondHallInfo()
        {
            var pSendPackage = QMessageTools.GetBaseSendPackage<RoomLayoutVo>("dizhu", "get_room_layout");
            var tmpVo = pSendPackage.@params as RoomLayoutVo;
            if (tmpVo != null)
            {
                // "123" is set as the play mode only when no source room, source mix or play mode
                // is present.
                if (fromRoomId == 0 && string.IsNullOrEmpty(fromMixId) &&
                    string.IsNullOrEmpty(CurrentPlayMode))
                { 
                    CurrentPlayMode = "123";
                }

               
                tmpVo.playMode = CurrentPlayMode;
                tmpVo.fromRoomId = fromRoomId  ;
                tmpVo.fromMixId = fromMixId;
                QMsgService.Instance.SendMsg(pSendPackage);
                // fromRoomId is cleared once sent, so later requests are not tied to it, while
                // fromMixId is kept.
                fromRoomId = 0;
            }
        }

        /// <summary>
        /// Asks the lobby for hall info only when it has none cached yet.
        /// </summary>
        public void SendReqHallInfo()
        {
            if (LobbyMgr.Instance._hallInfo == null)
            {
                LobbyMgr.Instance.SendReqHallInfo(0);
            }
        }

        public void SendRuleStateMsg(int modeID = 0)
        {
            // The first call only sets isPlayNotice and sends nothing; every later call sends
            // "game_rule_update" with the mode id.
            if (!HallInfo.Instance.isPlayNotice)
            {
                HallInfo.Instance.isPlayNotice = true;
                return;
            }

            var pSendPackage = QMessageTools.GetBaseSendPackage<GameRuleUpDateVo>("dizhu", "game_rule_update");
            var tmpVo = pSendPackage.@params as GameRuleUpDateVo;
            tmpVo.modeId = modeID;
            QMsgService.Instance.SendMsg(pSendPackage);
        }

        private void ParseMsgInfo(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "get_room_layout":
                    {
                        var pak = netpackage.registerObj as RoomNewPackage;
                        // If registerObj is not a RoomNewPackage, the stored result becomes null
                        // and the refresh event still fires.
                        RoomLayoutResult = pak?.result;
                        EventCenter.Instance.SendEvent(UIEventType.UI_ROOMLAYOUT_REFRESH);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the first room with a matching id, searching tab by tab. Tabs with a null
        /// roomList are skipped, and null is returned when no layout is stored or no room matches.
        /// </summary>
        public RoomLayoutRoomInfo GetRoomLayoutRoomInfo(int roomId)
        {
            if (RoomLayoutResult == null)
            {
                return null;
            }

            var count = RoomLayoutResult.tabInfo.Count;

            for (int j = 0; j < count; j++)
            {
                var roomList = RoomLayoutResult.tabInfo[j].roomList;
                if (roomList != null)
                {
                    int t = roomList.Count;
                    for (int i = 0; i < t; i++)
                    {
                        if (roomId == roomList[i].roomId)
                        {
                            return roomList[i];
                        }
                    }
                }
               
            }

            return null;
        }

        public void ClearData()
        {
            RoomLayoutResult = null;
        }

        /// <summary>
        /// Builds a path from "type:name", so "bg:hall" gives
        /// "UI/Atlas/UISecondaryHall/bg/hall.png". Segments after the second are ignored, and no
        /// colon or an empty part returns "".
        /// </summary>
        public string GetPicPath(string theme)
        {
            if (!string.IsNullOrEmpty(theme))
            {
                string[] temp = theme.Split(':');
                if (temp.Length > 1)
                {
                    string bgType = temp[0];
                    string bgName = temp[1];
                    if (!string.IsNullOrEmpty(bgName) && !string.IsNullOrEmpty(bgType))
                    {
                        string picPath = $"{_picRootPath}{bgType}/{bgName}.png";
                        if (!string.IsNullOrEmpty(picPath))
                        {
                            return picPath;
                        }
                    }
                }
            }

            return "";
        }

        /// <summary>
        /// An empty playMode keeps the current mode. When the lobby window is active it is told by
        /// event to switch to the sub hall; otherwise the hall window opens.
        /// </summary>
        public void OpenSecondaryHall(string playMode = "")
        {
            if (!string.IsNullOrEmpty(playMode))
            {
                CurrentPlayMode = playMode;
            }
            DDZ3DMgr.Instance.EnterSecondaryHall();
            if (DDZUIMgr.Instance.GetWindowActive<UILobbyView>())
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_LOBBY_ENTER_SUBHALL);
            }
            else
            {
                DDZUIMgr.Instance.OpenWindow<UISecondaryHallView>();
            }
        }
    }
}
