/*
 * Plain property bags for anchor video payloads: lists of grouped videos, single videos for the
 * lobby and game-win screens, and per-seat ranks for a match.
 */
using DDZ;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// A user's video list reply, holding titled groups of videos.
    /// </summary>
    public class VideoData
    {
        public string action { get; set; }
        public int userId { get; set; }
        public List<VideoDataList> videos { get; set; }
    }

    /// <summary>
    /// One titled group of videos.
    /// </summary>
    public class VideoDataList {
        public string title { get; set; }
        public List<VideoInfo> videosInfo { get; set; }
    }

    /// <summary>
    /// Display and playback fields for one video. playTimes is kept as text, while hotNumber and
    /// roomId are integers.
    /// </summary>
    public class VideoInfo
    {
        public string name { get; set; }
        public string channelIcon { get; set; }
        public string videoPic { get; set; }
        public string videoUrl { get; set; }
        public string videoSource { get; set; }
        public string anchorName { get; set; }
        public string playTimes { get; set; }
        public int hotNumber { get; set; }
        public int roomId { get; set; }
        public string playName { get; set; }
        public string flag { get; set; }
    }

    /// <summary>
    /// Reply shape stored by VideoMgr for the lobby video request.
    /// </summary>
    public class VideoLobbyData
    {
        public string action { get; set; }
        public int userId { get; set; }
        public VideoInfo video { get; set; }
    }
	  /// <summary>
	  /// Reply shape stored by VideoMgr for the game-win video request.
	  /// </summary>
	  public class VideoGameWinData
    {
        public string action { get; set; }
        public int userId { get; set; }
        public VideoInfo video { get; set; }
    }
    /// <summary>
    /// Ranks of the seats at a table, identified by matchId.
    /// </summary>
    public class VideoRankData
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string matchId { get; set; }
        public List<VideoRank> tableRanks { get; set; }
    }

    public class VideoRank {
        public int seatId { get; set; }
        public int userId { get; set; }
        public int ranks { get; set; }
    }
}
