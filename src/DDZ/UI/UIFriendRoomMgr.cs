/*
 * Holds the friend-room settings, which are kept in PlayerPrefs as choice indices. Init first
 * seeds random defaults while the firstshow_FriendRoom key reads 0. It then maps each stored index
 * to the value kept in matchcount, goodcard, jiaozhuang and pokermode.
 */
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class UIFriendRoomMgr : Singleton<UIFriendRoomMgr>
    {
        public const string count_for_friendgame = "count_for_friendgame";
        public const string goodcard_state = "goodcard_state";
        public const string jiaozhuangfangshi = "jiaozhuangfangshi";
        public const string pokermode_state = "pokermode_state";   //记录当前处于 一副牌还是两副牌 模式
        public const string firstshow_FriendRoom = "firstshow_FriendRoom";   //第一次创建好友房随机配置默认配置
        public int matchcount;
        public int goodcard;
        public int jiaozhuang;
        public int pokermode;   //记录当前处于 一副牌还是两副牌 模式
        public bool info;
        public int ListIndex;
        /// <summary>
        /// Starts with nine empty inner lists, so indices 0 to 8 can be used without adding lists
        /// first.
        /// </summary>
        public List<List<FtNewRecord>> itemlist = new List<List<FtNewRecord>>(9)
        {
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
            new List<FtNewRecord>(),
        };

        //好友局历史处理
        public int achieveredpointnum;  //最佳成绩

        /// <summary>
        /// Both counters start at -1 until they are set.
        /// </summary>
        public int jpq_matchCount = -1;
        public int jpq_dayCount = -1;
        protected override void Init()
        {
            CreateSelected();
            createroomnum();
        }
        void CreateSelected()
        {

            if (PlayerPrefs.GetInt(firstshow_FriendRoom) == 0)
            {
                // Random.Range with int arguments leaves out the upper bound, so each stored
                // choice is 0, 1 or 2. pokermode_state is always seeded as 0.
                PlayerPrefs.SetInt(count_for_friendgame, Mathf.FloorToInt(Random.Range(0, 3)));
                PlayerPrefs.SetInt(goodcard_state, Mathf.FloorToInt(Random.Range(0, 3)));
                PlayerPrefs.SetInt(jiaozhuangfangshi, Mathf.FloorToInt(Random.Range(0, 3)));
                PlayerPrefs.SetInt(pokermode_state, Mathf.FloorToInt(0));
            }
        }

        /// <summary>
        /// Maps a choice index to a round count: 0 gives 3, 1 gives 9, 2 gives 18, and any other
        /// value falls back to 3.
        /// </summary>
        public int GetMatchcount(int itemid)
        {
            switch (itemid)
            {
                case 0: return 3;
                case 1: return 9;
                case 2: return 18;
                default: return 3;
            }
        }
        void createroomnum()
        {
            matchcount = GetMatchcount(PlayerPrefs.GetInt(count_for_friendgame));

            // Index 2 maps to 4, not 2. Any other stored value leaves goodcard unchanged.
            switch (PlayerPrefs.GetInt(goodcard_state))
            {
                case 0: goodcard = 0; break;
                case 1: goodcard = 1; break;
                case 2: goodcard = 4; break;
            }
            // Only 0 and 1 are matched. A stored 2, which the seeding can produce, leaves
            // jiaozhuang at its previous value, 0 on first use.
            switch (PlayerPrefs.GetInt(jiaozhuangfangshi))
            {
                case 0: jiaozhuang = 0; break;
                case 1: jiaozhuang = 1; break;
            }
            switch (PlayerPrefs.GetInt(pokermode_state))
            {
                case 0: pokermode = 0; break;
                case 1: pokermode = 1; break;
            }
        }
    }
}
