/*
 * Shows one replay round in the anchor's round list and starts its replay when tapped. SetData
 * looks up the room's session by roomId and keeps it with the round. The session's playMode picks
 * the background sprite and is passed to ReplayManager on click. The first tap on an unwatched
 * round marks it watched, raises the anchor's watched count N1 and reports the play.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GameRecordItem : MonoBehaviour
    {
        Button btnTable;
        Image playmodebg;
        Text playmode;          // 玩法名
        Text room;           // 场名
        Text time;           // 本局时间
        GameObject lose;      // 负标识
        GameObject win;       // 胜标识
        Text losenum;        // 负金币数
        Text winnum;         // 胜金币数
        GameObject watched;    // 已观看标识

        AnchorReplayRoundInfo anchorRound;
        Sessions session;

        void Awake()
        {
            btnTable = transform.Find("tableBg").GetComponent<Button>();
            btnTable.onClick.AddListener(OnbtnTableClicked);
            playmodebg = transform.Find("playmodebg").GetComponent<Image>();
            playmode = transform.Find("playmodebg/playmode").GetComponent<Text>();
            room = transform.Find("room").GetComponent<Text>();
            time = transform.Find("time").GetComponent<Text>();
            lose = transform.Find("result/lose").gameObject;
            win = transform.Find("result/win").gameObject;
            losenum = transform.Find("coin/losenum").GetComponent<Text>();
            winnum = transform.Find("coin/winnum").GetComponent<Text>();
            watched = transform.Find("watched").gameObject;
        }

        public void SetData(AnchorReplayRoundInfo info)
        {
            anchorRound = info;
            // A session must exist for info.roomId, since its playMode is read here and again in
            // OnbtnTableClicked.
            session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(info.roomId);

            SetPlaymodeBg(session.playMode);
            playmode.text = info.playModeName;
            room.text = info.roomLevelName;
            time.text = TickToTime(info.createTime);
            // Only negative winChips count as a loss; zero and above show the win marker, with a +
            // before the formatted amount.
            if (info.winChips < 0)
            {
                lose.SetActive(true);
                win.SetActive(false);
                losenum.gameObject.SetActive(true);
                winnum.gameObject.SetActive(false);
                losenum.text = GameCommon.ConvertLongNum2DisplayStrStore(info.winChips);
            }
            else
            {
                lose.SetActive(false);
                win.SetActive(true);
                losenum.gameObject.SetActive(false);
                winnum.gameObject.SetActive(true);
                winnum.text = "+" + GameCommon.ConvertLongNum2DisplayStrStore(info.winChips);
            }
            this.watched.gameObject.SetActive(info.hasWatched);
        }

        /// <summary>
        /// Maps a play mode to a background sprite path and loads it asynchronously; the
        /// xueliubabao variants and any unlisted mode share one image. The sprite is assigned in
        /// the load callback, so it can appear after SetData returns.
        /// </summary>
        void SetPlaymodeBg(string playmode)
        {
            string path;
            switch(playmode)
            {
                case "xueliubabao":
                case "xueliubabao_duobao":
                case "xueliubabao_mirror":
                case "xueliubabao_baihua":
                case "xueliubabao_zhulu":
                    path = "UI/Atlas/anchorGameRecord/personal_result_qixingpai.png";
                    break;
                case "gandengyan":
                case "zhahongyan":
                    path = "UI/Atlas/anchorGameRecord/personal_result_zhadengyan.png";
                    break;
                case "qiwangwuersan":
                    path = "UI/Atlas/anchorGameRecord/personal_result_7w.png";
                    break;
                default:
                    path = "UI/Atlas/anchorGameRecord/personal_result_qixingpai.png";
                    break;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
            (UnityEngine.Object go) =>
            {
                playmodebg.sprite = go as Sprite;
            }, true, false);
        }

        void OnbtnTableClicked()
        {
            // Both list scroll positions are saved before the replay starts, so the lists can
            // reopen where the user left them.
            AnchorGameRecordMgr.Instance.SaveAnchorReplayListScrollPos();
            AnchorGameRecordMgr.Instance.SaveAnchorReplayRoundListScrollPos();
            // hasWatched guards the N1 increment and the play report, so each round is counted
            // once.
            if(!anchorRound.hasWatched)
            {
                anchorRound.hasWatched = true;
                AnchorGameRecordMgr.Instance.currAnchor.N1++;
                AnchorGameRecordMgr.Instance.SendAnchorReplayPlayVo(AnchorGameRecordMgr.Instance.currAnchor.anchorUid, anchorRound.createTime);
            }
            AnchorGameRecordMgr.Instance.currRound = anchorRound;
            // currRound is set first, then the replay starts with the session's playMode, the
            // anchor's uid and the round's url.
            MonoSingleton<ReplayManager>.Instance.ReplayTable(session.playMode, AnchorGameRecordMgr.Instance.currAnchor.anchorUid, anchorRound.url);
            string[] obj = { "card1", "playback", "card2",
                UserData.Instance.userName, "card3", AnchorGameRecordMgr.Instance.currAnchor.nickname,"card5", anchorRound.roomId.ToString() };
            MonoSingleton<ReplayManager>.Instance.Track(obj);
        }

        /// <summary>
        /// tick is read as seconds since the Unix epoch in UTC. Elapsed minutes are rounded up, so
        /// 90 seconds shows as 2 and 59 minutes 30 seconds becomes 60, which switches to the date
        /// form. InvariantCulture with M/d H:mm gives month and day without leading zeros and a
        /// 24-hour time.
        /// </summary>
        string TickToTime(long tick)
        {
            DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime now = DateTime.UtcNow;
            DateTime dt = start.AddSeconds(tick);
            TimeSpan timeSpan = now - dt;
            double minute = Math.Ceiling(timeSpan.TotalMinutes);
            if (minute < 60)
            {
                return $"{minute:F0}分钟前";
            }
            // Older rounds show the local month/day and time.
            return dt.ToLocalTime().ToString("M/d H:mm", CultureInfo.InvariantCulture);
        }
    }

}
