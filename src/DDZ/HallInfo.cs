/*
 * Holds lobby-side state in a lazily created singleton: the remembered quick-start play mode, the
 * notice flag, session data keyed by string, room counts for each game mode and two int-keyed
 * lookup tables filled through setter methods. RoomList nests a FakeTableInfo describing a
 * selected room. QuickStart keeps the play mode that TableMsgSender reads back when asking for
 * another round. The remaining classes are plain field holders with no behaviour.
 */
using System.Collections.Generic;
using QFramework;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 大厅数据
    /// </summary>
    public class HallInfo
    {
        private static HallInfo _instance;
        /// <summary>
        /// Created on the first read of Instance and reused after that; nothing in this class
        /// resets it, so stored values persist for as long as the process runs.
        /// </summary>
        public static HallInfo Instance { get { return _instance ?? (_instance = new HallInfo()); } }

        //本地保存的快开玩法
        public QuickStart quickStart = new QuickStart();
        //是否显示协议提示
        public bool isPlayNotice = true;
        //本地保存的玩法和房间类型
        public Dictionary<string, Sessions> sessionsDictionary = new Dictionary<string, Sessions>();
        /// <summary>
        /// Allocated in its declaration, so roomList and its nested fakeTableInfo are non-null from
        /// the start; every count field inside begins at zero.
        /// </summary>
        public RoomList roomList = new RoomList();
        public bool isPokerUnionAnchor = false;

        // 洗牌开局场次
        public Dictionary<int, string> romeToPlayModeDictionary = new Dictionary<int, string>();
        public Dictionary<int, int> rommToTableTypeDictionary = new Dictionary<int, int>();
        public int popwndSeconds = 0;
        /// <summary>
        /// Writes through the indexer, so a repeated key replaces the stored play mode instead of
        /// throwing as Dictionary.Add would.
        /// </summary>
        public void AddKeyAndValueToRomeToPlayModeDictionary(int key, string value)
        {
            romeToPlayModeDictionary[key] = value;
        }

        /// <summary>
        /// Same overwrite-on-duplicate behaviour as the method above, applied to the int table type
        /// values.
        /// </summary>
        public void AddKeyAndValueToRommToTableTypeDictionary(int key, int value)
        {
            rommToTableTypeDictionary[key] = value;
        }
    }

    /// <summary>
    /// 房间列表
    /// </summary>
    public class RoomList
    {
        public int jingDianRoomNum;
        public int LaiZiRoomNum;
        public int HuanLeRoomNum;
        public int BuXiPaiRoomNum;
        public int ShuangDiZhuNum;

        public int PDKRoomNum;
        public int ERDOURoomNum;
        public int BaBaoRoomNum;
        public int BigBangRoomNum;
        public int GoGoGoRoomNum;
        public int GanDengYanRoomNum;
        public int GanDengYan_XLRoomNum;

        public int CanJuMatchRoomNum;

        public int GoGoGoRoomLaiziNum;
        public int WuWangZhaNum;
        public int GuanEggRoomNum;
        public int SuperGuanEggRoomNum;
        public int QiwangwuersanRoomNum;
        public int HundredFlowerRoomNum;
        public int ZhuLuRoomNum;
        public int GoFastRoomNum;
        public int GoFastChipRoomNum;
        public int DarkCardRoomNum;

        public FakeTableInfo fakeTableInfo = new FakeTableInfo();
        public int selectModeInit { get; set; }
    }

    /// <summary>
    /// 快开的玩法--用于跳转到游戏后也保存当前在显示的玩法，方便从游戏内回到大厅时能提示用户上次玩过的其它的快开
    /// </summary>
    public class QuickStart
    {
        //快开的玩法
        public string secondHallPlayMode;
    }

    public class FakeTableInfo
    {
        public string roomName;
        public long roomFee;
        public long bigWinFee;
        public string roomMode;
        public long winCoinLimit;
        public int selectedRoomId;
        public string selectedRoomMixId;
        public int selectedRoomIndex;
        public long selectedRoomScore;
        /// <summary>
        /// Left null until assigned, unlike fakeTableInfo in RoomList, which is created in its
        /// declaration; check it before iterating.
        /// </summary>
        public List<fakeTableProduct> productList;
    }

    /// <summary>
    /// Plain holder for an item reward: a long count plus the item's id string and display name.
    /// </summary>
    public class Rewards
    {
        public long count;
        public string itemId;
        public string name;
    }
}
