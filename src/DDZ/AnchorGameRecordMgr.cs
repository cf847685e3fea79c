/*
 * Keeps the anchor replay list and one anchor's round list as the server sends them, and opens or
 * refreshes the matching view when each arrives. OnReceiveMsg, which Init subscribes to the
 * "dizhu" channel, handles the replies to the four requests the Send methods build.
 * FilterAnchorRoundByPlaymode derives the filtered round list from the stored one. It uses a play
 * mode index shared by the two filter arrays, where 0 means no filtering.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class AnchorGameRecordMgr : Singleton<AnchorGameRecordMgr>
    {
        /// <summary>
        /// Refilled in place on each main list reply, so a reference taken from AnchorReplayList
        /// sees the new contents.
        /// </summary>
        private List<AnchorReplayInfo> anchorReplayList = new List<AnchorReplayInfo>();
        public float anchorReplayListScrollPos;
        public AnchorReplayInfo currAnchor;

        private List<AnchorReplayRoundInfo> anchorReplayRoundList = new List<AnchorReplayRoundInfo>();
        /// <summary>
        /// Null until FilterAnchorRoundByPlaymode runs. After a call with index 0 it is the same
        /// list object as anchorReplayRoundList.
        /// </summary>
        private List<AnchorReplayRoundInfo> filteredAnchorReplayRoundList;
        public float anchorReplayRoundListScrollPos;
        public AnchorReplayRoundInfo currRound;

        /// <summary>
        /// Labels for the filter. Entry i pairs with filterTablePlaymodes[i], so both arrays must
        /// keep the same order and length.
        /// </summary>
        public string[] filterPlaymodes = new string[]
        {
            "全部",
            "逐鹿七星",
            "百花七星",
            "镜像七星",
            "多宝灵击",
            "经典七星",
            "炸瞪眼",
            "炸红眼",
            "七王贴贴贴",
            "飙得快",
        };
        
        /// <summary>
        /// Values compared with a session's playMode. Entry 0 is never compared, because index 0
        /// skips filtering.
        /// </summary>
        public string[] filterTablePlaymodes =
        {
            "all",
            "xueliubabao_zhulu",
            "xueliubabao_baihua",
            "xueliubabao_mirror",
            "xueliubabao_duobao",
            "xueliubabao",
            "gandengyan",
            "zhahongyan",
            "qiwangwuersan",
            "bdk",
        };
        
        /// <summary>
        /// Starts at -1, outside the index range of both filter arrays.
        /// </summary>
        public int selectPlaymode = -1;
        
        public List<AnchorReplayInfo> AnchorReplayList
        {
            get { return anchorReplayList; }
        }

        public List<AnchorReplayRoundInfo> AnchorReplayRoundlist
        {
            get { return anchorReplayRoundList; }
        }

        public List<AnchorReplayRoundInfo> FilteredAnchorReplayRoundList
        {
            get { return filteredAnchorReplayRoundList; }
        }

        protected override void Init()
        {
            base.Init();
            RegisterMsg();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            // Actions this class does not list fall through, as other managers share the channel.
            switch (netpackage.ActionName)
            {
                case "anchor_replay_main_list":
                    AnchorReplayMainList anchorList = (netpackage.registerObj as AnchorReplayMainListPackage).result;
                    // Clear followed by AddRange keeps the same list object rather than replacing
                    // it.
                    anchorReplayList.Clear();
                    anchorReplayList.AddRange(anchorList.anchorList);
                    // If the record view is not open it is opened; otherwise it redraws from the
                    // new list through SetView.
                    AnchorGameRecord view = DDZUIMgr.Instance.GetWindowView<AnchorGameRecord>();
                    if (view == null)
                    {
                        DDZUIMgr.Instance.OpenWindow<AnchorGameRecord>();
                    }
                    else
                    {
                        view.SetView();
                    }

                    break;
                case "anchor_replay_follow":
                    AnchorReplayFollow follow = (netpackage.registerObj as AnchorReplayFollowPackage).result;
                    break;
                case "anchor_replay_round_list":
                    AnchorReplayRoundList roundList = (netpackage.registerObj as AnchorReplayRoundListPackage).result;
                    // The filtered list follows this change only when it shares this list, after
                    // index 0. Otherwise it changes only when FilterAnchorRoundByPlaymode is
                    // called again.
                    anchorReplayRoundList.Clear();
                    anchorReplayRoundList.AddRange(roundList.roundList);
                    AnchorHomepage anchorHomepage = DDZUIMgr.Instance.GetWindowView<AnchorHomepage>();
                    if (anchorHomepage == null)
                    {
                        DDZUIMgr.Instance.OpenWindow<AnchorHomepage>();
                    }
                    else
                    {
                        anchorHomepage.SetView();
                    }

                    break;
                case "anchor_replay_play":
                    AnchorReplayPlay play = (netpackage.registerObj as AnchorReplayPlayPackage).result;
                    break;
            }
        }

        public void SendAnchorReplayMainListVo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AnchorReplayMainListSendVo>("dizhu", "anchor_replay_main_list");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendAnchorReplayFollowVo(int anchorUid, bool follow)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AnchorReplayFollowSendVo>("dizhu", "anchor_replay_follow");
            AnchorReplayFollowSendVo realParams = package.@params as AnchorReplayFollowSendVo;
            realParams.anchorUid = anchorUid;
            realParams.follow = follow;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendAnchorReplayRoundListVo(int anchorUid)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AnchorReplayRoundListSendVo>("dizhu", "anchor_replay_round_list");
            AnchorReplayRoundListSendVo realParams = package.@params as AnchorReplayRoundListSendVo;
            realParams.anchorUid = anchorUid;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendAnchorReplayPlayVo(int anchorUid, long createTime)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<AnchorReplayPlaySendVo>("dizhu", "anchor_replay_play");
            AnchorReplayPlaySendVo realParams = package.@params as AnchorReplayPlaySendVo;
            realParams.anchorUid = anchorUid;
            realParams.createTime = createTime;
            QMsgService.Instance.SendMsg(package);
        }

        public void SaveAnchorReplayListScrollPos()
        {
            // Only raises the event; the scroll position fields are not written here.
            EventCenter.Instance.SendEvent(UIEventType.UI_ANCHORGAMERECORD_SAVESCROLLPOS);
        }


        public void SaveAnchorReplayRoundListScrollPos()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_ANCHORHOMEPAGE_SAVESCROLLPOS);
        }

        /// <summary>
        /// playmode indexes filterTablePlaymodes. A round is kept only when its roomId maps to a
        /// session whose playMode equals that entry, so rounds whose room has no session are
        /// dropped. With playmode 2, only rounds in "xueliubabao_baihua" sessions remain.
        /// </summary>
        public void FilterAnchorRoundByPlaymode(int playmode)
        {
            if (playmode == 0)
            {
                // Assigns the list itself rather than a copy.
                filteredAnchorReplayRoundList = anchorReplayRoundList;
            }
            else
            {
                filteredAnchorReplayRoundList = anchorReplayRoundList.FindAll(info =>
                {
                    Sessions session = RoomMgr.Instance.GetSessionsFromRoomId(info.roomId);
                    if (session != null)
                    {
                        return session.playMode.Equals(filterTablePlaymodes[playmode]);
                    }

                    return false;
                });
            }
        }
    }
}
