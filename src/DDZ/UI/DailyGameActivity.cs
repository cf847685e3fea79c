/*
 * Defines response shapes for a daily game activity. The info envelope's result carries a banner,
 * a start and end time, game count progress, a room and mix id, and reward nodes. A reward-receive
 * envelope returns a reward list, and a star-coin envelope holds one picture string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class ActivityDailyGameResp
    {
        public string action { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public DailyGameResp result { get; set; }
    }
    public class DailyGameResp
    {
        public int code { get; set; }
        public string info { get; set; }
        public string banner { get; set; }
        public string start_time { get; set; }
        public string end_time { get; set; }
        /// <summary>
        /// game_count and max_game_count are plain ints; nothing here keeps one within the other.
        /// </summary>
        public int game_count { get; set; }
        public int max_game_count { get; set; }
        public string act_word { get; set; }
        public string tab_label { get; set; }
        public int room_id { get; set; }
        public string mix_id { get; set; }
        public List<int> node { get; set; }
        public List<int> node_can_reward { get; set; }
        /// <summary>
        /// node_reward nests one list of rewards inside another, so each entry groups several
        /// Reward items.
        /// </summary>
        public List<List<Reward>> node_reward { get; set; }
    }

    /// <summary>
    /// The field order differs from the other envelopes, but the members are the same.
    /// </summary>
    public class ActDailyGameRewardReceiveResp
    {
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public string action { get; set; }
        public DailyGameRewards result { get; set; }

    }

    public class DailyGameRewards
    {
        public int code { get; set; }
        public string info { get; set; }
        public List<Reward> reward { get; set; }
    }


    public class ActivityDailyStarCoinGameResp
    {
        public string action { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public DailyGameStarCoinResp result { get; set; }
    }

    public class DailyGameStarCoinResp
    {
        public string pic { get; set; }
    }
}
