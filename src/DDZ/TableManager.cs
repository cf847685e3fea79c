/*
 * Acts as the shared table-level service for the card games: it holds the server's card-type and
 * bomb-type numbering, per-seat profile data, and helpers that the table windows and managers
 * query. Init subscribes MsgHandler to the "dizhu" channel; that handler stores the atmosphere
 * config sent back for SendReqAtmosphereConfig and opens the puzzle reward window. Most decoration
 * lookups then follow one chain: a levelMap key built from the room id's first four digits plus
 * the mix id gives a level, the level picks a roomModel row, and that row or an item:{id} key
 * picks a roomModelRes row whose field supplies a directory or value. Until the config reply has
 * arrived, every such lookup returns an empty string. Once-per-day prompts are throttled with Unix
 * timestamps kept in PlayerPrefs under keys built from the user and room.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using DDZ;
using UnityEngine;
using DDZ.Table;
using DDZ.UI;
using DDZ.PersonalInfo;
using UnityEngine.UI;
using FMODUnity;
using Newtonsoft.Json.Linq;
using System;
using Cinemachine;
using System.Linq;

namespace DDZ
{
    /// <summary>
    /// Derives from MonoSingleton and overrides its Init hook to subscribe to network messages; the
    /// public Destroy method is not a Unity message, so the unsubscribe in it only happens when
    /// some caller invokes it explicitly.
    /// </summary>
    public class TableManager : MonoSingleton<TableManager>
    {
        public const int CARDS_DD_COUNT = 20; // a double landlord's hand: 17 cards and the 3 base cards
        #region 牌的类型
        /// <summary>
        /// Server-side card type codes: they are the ints the two GetServerTypeFromCardGroupType
        /// overloads return and the int GetCardGroupTypeFromServerType accepts, and their values
        /// match the poker_type enum one for one. CARD_TYPE_NULL is never produced by those
        /// mappings; an unknown client type comes back as -1 instead.
        /// </summary>
        public const int CARD_TYPE_NULL = 0;
        public const int CARD_TYPE_DANPAI = 1;//单牌
        public const int CARD_TYPE_DUIZI = 2;//对牌
        public const int CARD_TYPE_SANZHANG = 3;//三张
        public const int CARD_TYPE_SANDAI1 = 4;//三张带1张 也就是三带一
        public const int CARD_TYPE_SANDAI2 = 5;//三张带1对 也就是三代二

        public const int CARD_TYPE_DANSHUN = 6;//单顺5张以上
        public const int CARD_TYPE_SHUANGSHUN = 7;//双顺连对
        /// <summary>
        /// AIRCRAFT_CARD (a plane with no attached cards) is sent to the server as this code, 8,
        /// not as either of the FEIJIDAI codes.
        /// </summary>
        public const int CARD_TYPE_SANSHUN = 8;//三顺连对

        /// <summary>
        /// FEIJIDAI1 pairs with AIRCRAFT_SINGLE_CARD and FEIJIDAI2 with AIRCRAFT_DOUBLE_CARD in
        /// both directions of the mapping.
        /// </summary>
        public const int CARD_TYPE_FEIJIDAI1 = 9;//飞机带1
        public const int CARD_TYPE_FEIJIDAI2 = 10;//飞机带2

        public const int CARD_TYPE_SIDAI2DAN = 11;//四带 2张单
        public const int CARD_TYPE_SIDAI2DUI = 12;//四带2对 也就是2张对

        /// <summary>
        /// Every client bomb variant collapses to this single code when sent to the server, so the
        /// server side sees no difference between them.
        /// </summary>
        public const int CARD_TYPE_ZHADAN = 13; //炸弹
        public const int CARD_TYPE_HUOJIAN = 14; //王炸

        #endregion
        /// <summary>
        /// 炸弹类型
        /// </summary>
        public const int BOMB_TYPE_NULL = 0;
        /// <summary>
        /// These bomb codes double as indices into BIGBANG_BOMB_NAME_LIST, whose slot 0 is the
        /// empty string and slots 1 to 24 follow this same order; for example
        /// BIGBANG_BOMB_NAME_LIST[BOMB_TYPE_SANLIANZHA] reads slot 9, "三连炸". Adding or renumbering
        /// a code requires the list to be changed at the same position.
        /// </summary>
        public const int BOMB_TYPE_NORMAL = 1;      //常规炸弹
        public const int BOMB_TYPE_SHUANGWANG = 2;      //王炸
        public const int BOMB_TYPE_WUXINGZHA = 3;       //五星炸
        public const int BOMB_TYPE_ERLIANZHA = 4;       //二连炸
        public const int BOMB_TYPE_LIUXINGZHA = 5;      //六星炸
        public const int BOMB_TYPE_QIXINGZHA = 6;       //七星炸
        public const int BOMB_TYPE_SANWANGZHA = 7;      //三王炸
        public const int BOMB_TYPE_WUXINGERLIANZHA = 8; //五星二连炸
        public const int BOMB_TYPE_SANLIANZHA = 9;      //三连炸
        public const int BOMB_TYPE_BAXINGZHA = 10;      //八星炸
        public const int BOMB_TYPE_SIWANGZHA = 11;      //四王炸
        public const int BOMB_TYPE_LIUXINGERLIANZHA = 12;//六星二连炸
        public const int BOMB_TYPE_QIXINGERLIANZHA = 13;//七星二连炸
        public const int BOMB_TYPE_WUXINGSANLIANZHA = 14; //五星三连炸
        public const int BOMB_TYPE_SILIANZHA = 15;      //四连炸
        public const int BOMB_TYPE_BAXINGERLIANZHA = 16; //八星二连炸
        public const int BOMB_TYPE_LIUXINGSANLIANZHA = 17; //六星三连炸
        public const int BOMB_TYPE_WULIANZHA = 18;      //五连炸
        public const int BOMB_TYPE_WUXINGSILIANZHA = 19; //五星四连炸
        public const int BOMB_TYPE_QIXINGSANLIANZHA = 20; //七星三连炸
        public const int BOMB_TYPE_LIULIANZHA = 21;      //六连炸
        public const int BOMB_TYPE_LIUXINGSILIANZHA = 22; //六星四连炸
        public const int BOMB_TYPE_BAXINGSANLIANZHA = 23; //八星三连炸
        public const int BOMB_TYPE_WUXINGWULIANZHA = 24; //五星五连炸

        #region 抢伍王炸的牌型
        /// <summary>
        /// A separate numbering used for that mode only: the same int means different bombs here
        /// and in the BOMB_TYPE set (3 is a two-chain bomb here but the five-star bomb there), so
        /// values from the two sets must never be compared or stored interchangeably.
        /// </summary>
        public const int BOMB_WUWANG_NULL = 0;
        public const int BOMB_WUWANG_NORMAL = 1;
        public const int BOMB_WUWANG_SHUANGWANG = 2;
        public const int BOMB_WUWANG_ERLIANZHA = 3;      //2连炸
        public const int BOMB_WUWANG_SANWANGZHA = 4;     //3王炸
        public const int BOMB_WUWANG_SANLIANZHA = 5;     //3连炸
        public const int BOMB_WUWANG_SIWANGZHA = 6;       //4王炸
        public const int BOMB_WUWANG_SILIANZHA = 7;       //4连炸
        public const int BOMB_WUWANG_WUWANGZHA = 8;       //5王炸
        public const int BOMB_WUWANG_WULIANZHA = 9;       //5连炸
        #endregion

        #region 抢伍王炸的炸弹轮数
        /// <summary>
        /// Each round constant equals its own suffix, from 1 up to 10, so a round count can be
        /// compared directly against these values.
        /// </summary>
        public const int BOMB_LUN_1 = 1;
        public const int BOMB_LUN_2 = 2;
        public const int BOMB_LUN_3 = 3;
        public const int BOMB_LUN_4 = 4;
        public const int BOMB_LUN_5 = 5;
        public const int BOMB_LUN_6 = 6;
        public const int BOMB_LUN_7 = 7;
        public const int BOMB_LUN_8 = 8;
        public const int BOMB_LUN_9 = 9;
        public const int BOMB_LUN_10 = 10;
        #endregion
        /// <summary>
        /// GDY炸弹类型
        /// </summary>
        public const int GDY_BOMB_SHUANGWANG = 2;
        /// <summary>
        /// From SANXING onward each constant is one higher than the previous, running from 3 up to
        /// 10 in declaration order, while the value 2 is taken by GDY_BOMB_SHUANGWANG; the numbers
        /// rise in the same order as the names.
        /// </summary>
        public const int GDY_BOMB_SANXING = 3;
        public const int GDY_BOMB_SIXING = 4;
        public const int GDY_BOMB_WUXING = 5;
        public const int GDY_BOMB_LIUXING = 6;
        public const int GDY_BOMB_QIXING = 7;
        public const int GDY_BOMB_BAXING = 8;
        public const int GDY_BOMB_JIUXING = 9;
        public const int GDY_BOMB_SHIXING = 10;

        //大爆炸的名称玩法（按星数而非张数命名）
        public List<string> BIGBANG_BOMB_NAME_LIST = new List<string> { "", "炸弹", "双王炸", "五星炸", "二连炸", "六星炸", "七星炸", "三王炸", "五星二连炸", "三连炸", "八星炸", "四王炸", "六星二连炸", "七星二连炸", "五星三连炸", "四连炸", "八星二连炸", "六星三连炸", "五连炸", "五星四连炸", "七星三连炸", "六连炸", "六星四连炸", "八星三连炸", "五星五连炸" };

        //三个为一轮比较炸弹
        public static List<int> BOMB_NORMAL = new List<int> { 1, 1, 3 };//炸弹 王炸 五星炸
        /// <summary>
        /// Each BOMB_SPECIAL list groups BOMB_TYPE codes into one tier; together the five lists
        /// hold every code from 4 to 24 exactly once, and BOMB_NORMAL holds the low codes. The
        /// order inside a list is not numeric order.
        /// </summary>
        public static List<int> BOMB_SPECIAL_1 = new List<int> { 4, 5, 6, 7 };//二连炸 六星炸 七星炸 三王炸
        /// <summary>
        /// Listed as 8, 10, 9, 11, 12, so the eight-star bomb (10) sits before the three-chain bomb
        /// (9); code that reads position in this list gets that order rather than ascending codes.
        /// </summary>
        public static List<int> BOMB_SPECIAL_2 = new List<int> { 8, 10, 9, 11, 12 };//五星二连炸 八星炸 三连炸 四王炸 六星二连炸
        /// <summary>
        /// Mixes the literals 13 and 14 with the named constant for 15; all three are BOMB_TYPE
        /// codes, so renumbering BOMB_TYPE_QIXINGERLIANZHA or BOMB_TYPE_WUXINGSANLIANZHA would not
        /// update this list.
        /// </summary>
        public static List<int> BOMB_SPECIAL_3 = new List<int> { 13, 14, BOMB_TYPE_SILIANZHA };//七星二连炸 五星三连炸 四连炸
        /// <summary>
        /// Holds codes 16, 17 and 18 through their named constants, so this tier follows any
        /// renumbering of those three.
        /// </summary>
        public static List<int> BOMB_SPECIAL_4 = new List<int> { BOMB_TYPE_BAXINGERLIANZHA, BOMB_TYPE_LIUXINGSANLIANZHA, BOMB_TYPE_WULIANZHA };//八星二连炸 六星三连炸 5连炸
        /// <summary>
        /// The last tier, holding codes 19 to 24 in the order written rather than ascending; 21
        /// appears fourth.
        /// </summary>
        public static List<int> BOMB_SPECIAL_5 = new List<int> { BOMB_TYPE_QIXINGSANLIANZHA, BOMB_TYPE_LIUXINGSILIANZHA, BOMB_TYPE_WUXINGSILIANZHA, BOMB_TYPE_LIULIANZHA, BOMB_TYPE_BAXINGSANLIANZHA, BOMB_TYPE_WUXINGWULIANZHA };//七星三连炸 六星四连炸 五星四连炸 六连炸 八星三连炸 五星五连炸

        /// <summary>
        /// 个人信息
        /// </summary>
        public Dictionary<int, UserProfileUserInfo> DicProfileUserInfoUser = new Dictionary<int, UserProfileUserInfo>();
        /// <summary>
        /// Keyed by seat position like DicProfileUserInfoUser and filled together with it in
        /// SetPlayerTableSeatData, so both hold entries for the same seats.
        /// </summary>
        public Dictionary<int, UserProfileGloryInfo> DicProfileGloryInfo = new Dictionary<int, UserProfileGloryInfo>();
        public Dictionary<int, int> DicOtherPlayerStarCurr = new Dictionary<int, int>(); //座位 本赛季星星数
        public Dictionary<int, int> DicOtherPlayerStarHigh = new Dictionary<int, int>(); //座位 本赛季最高星星数
        public Queue<TableGetAchieveTask> achievementReward = new Queue<TableGetAchieveTask>();

        //出牌缩小比例
        public readonly Vector3 OutCardNarrowScale = new Vector3(0.85f, 0.85f, 0.85f);

        public bool ReconnectFlagByLoc_inTable;

        /// <summary>
        /// Mirrors Init: removes the same MsgHandler delegate from the "dizhu" channel so this
        /// instance stops receiving atmosphere and puzzle replies.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsgHandler();
        }

        public string CurPlayMode { get; set; }
        /// <summary>
        /// Subscribes to the "dizhu" channel so that the replies handled in MsgHandler can reach
        /// this singleton; without it atomosphereConfig would stay null and every decoration path
        /// lookup would return an empty string.
        /// </summary>
        protected override void Init()
        {
            RegisterMsgHandler();
        }

        /// <summary>
        /// Registers by method group, and UnRegisterMsgHandler passes the same method group, so
        /// both name the same handler on this instance.
        /// </summary>
        public void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgHandler);
        }

        public void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgHandler);
        }

        /// <summary>
        /// Routes "dizhu" replies by ActionName; only the two action names below are handled and
        /// any other is ignored. Each branch casts registerObj with "as" to the package type
        /// matching its action and then reads .result, so it relies on the message service pairing
        /// each action with that package type.
        /// </summary>
        private void MsgHandler(TMsgBody netpackage)
        {
            if (string.Equals("atmosphere_config", netpackage.ActionName))
            {
                TableAtmosphereConfigResult tableAtmosphereConfigResult = (netpackage.registerObj as TableAtmosphereConfigPackage).result;
                // A reply without config leaves the previous atomosphereConfig in place, so
                // lookups keep using the earlier config, or keep returning empty strings if none
                // has arrived yet.
                if (tableAtmosphereConfigResult.config != null)
                {
                    atomosphereConfig = tableAtmosphereConfigResult.config;
                }
            }
            else if (string.Equals("yearCollectObtain", netpackage.ActionName))
            {
                PuzzleJiesuanInfoResult PresentGiftResult = (netpackage.registerObj as PuzzleJiesuanInfoPackage).result;
                // The reward window opens only when a result is present and has at least one id;
                // an empty id list opens nothing.
                if (PresentGiftResult != null && PresentGiftResult.ids.Count > 0)
                {
                    // The data is pushed in the open callback, after the window exists, using the
                    // result captured from this message.
                    DDZUIMgr.Instance.OpenWindow<UIGetPuzzleView>(v =>
                    {
                        (v as UIGetPuzzleView).SetData(PresentGiftResult);
                    });
                }
            }
        }

        /// <summary>
        /// 存储玩家头像、称号等信息
        /// </summary>
        /// <param name="seatPosition"></param>
        /// <param name="tableSeat"></param>
        public void SetPlayerTableSeatData(int seatPosition, TableSeat tableSeat)
        {
            // A null seat is ignored outright, while a seat with uid 0 or below is treated as
            // empty: event 2012 is raised with the seat position and nothing is written, so
            // entries stored earlier for that seat remain in the dictionaries.
            if (tableSeat == null) return;

            if (tableSeat.uid <= 0)
            {
                EventCenter.Instance.SendEvent(2012, seatPosition);
                return;
            }

            //玩家个人信息 通用方式
            DicProfileUserInfoUser[seatPosition] = new UserProfileUserInfo();
            // Assigning through the indexer replaces any entry for this seat instead of throwing
            // as Add would, so a new player in the same seat overwrites the old profile; only
            // user_info is copied into the fresh wrapper.
            DicProfileUserInfoUser[seatPosition].user_info = tableSeat.user_info;

            // Same overwrite rule for glory data: a fresh wrapper per call, carrying only
            // glory_info from the seat.
            DicProfileGloryInfo[seatPosition] = new UserProfileGloryInfo();
            DicProfileGloryInfo[seatPosition].glory_info = tableSeat.glory_info;

            //新装扮
            Singleton<DecorationMgr>.Instance.SetDecorationDic(seatPosition, tableSeat.decoration);
        }

        /// <summary>
        /// 是否在斗地主牌桌中
        /// </summary>
        /// <returns></returns>
        public bool IsInTableGame()
        {
            // True as soon as any one of the listed table windows is active; the || chain stops at
            // the first active window, so later window checks are skipped. A new table window has
            // to be added here, and to IsIn2DTableGame, to count as being at a table.
            return DDZUIMgr.Instance.GetWindowActive<UITableRun>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>()
                || DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>()
                || DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableErdou>()//二斗地主
                || DDZUIMgr.Instance.GetWindowActive<UITableNormal4>()//单顺炸弹多抓
                 || DDZUIMgr.Instance.GetWindowActive<UITableCanju>()//斗地主残局
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuTable>()//大斗地主残局
                || DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableXL>()
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchTableOB>() //练习赛OB
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchTable>() //练习赛
                || DDZUIMgr.Instance.GetWindowActive<UITableBigBang>() //大爆炸
                || DDZUIMgr.Instance.GetWindowActive<UITableGDY>() //广斗由
                || DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() //广东由
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchReady4>() //道聚城4人赛准备
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchTable>() //道聚城4人赛
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchFinishOrder>() //道聚城4人赛排名公布
                || DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>() || DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>()//关蛋
                || DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>() //上饶
                || DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>() //粉丝赛
                || DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>() //粉丝赛310
                || DDZUIMgr.Instance.GetWindowActive<UITableGoFast>()  || DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>() //Gofast65加倍和53都加倍
                || DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>() //5龙王
                 || DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>(); //旺豆明牌 
        }

        //是否在2D牌局中
        public bool IsIn2DTableGame()
        {
            // Checks the same set of windows as IsInTableGame (only GoFast and GoFastChip are
            // written in the other order), so the two currently always agree; adding a window to
            // one list and not the other makes them diverge.
            return DDZUIMgr.Instance.GetWindowActive<UITableRun>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>()
                || DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>()
                || DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableErdou>()//二斗地主
                || DDZUIMgr.Instance.GetWindowActive<UITableNormal4>()
                || DDZUIMgr.Instance.GetWindowActive<UITableCanju>()
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuTable>()
                || DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableXL>()
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchTableOB>()
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchTable>()
                || DDZUIMgr.Instance.GetWindowActive<UITableBigBang>()
                || DDZUIMgr.Instance.GetWindowActive<UITableGDY>()
                || DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>()
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchReady4>()
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchTable>()
                || DDZUIMgr.Instance.GetWindowActive<DDZCanjuMatchFinishOrder>()
                || DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>() || DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>()
                || DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>()
                || DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>() || DDZUIMgr.Instance.GetWindowActive<UITableGoFast>()
                || DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>()
                || DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>();
        }

        /// <summary>
        /// 是否有金币的牌局里
        /// </summary>
        /// <returns></returns>
        public bool IsInCoinTabel()
        {
            // A subset of the IsInTableGame windows: the friend table, the endgame-puzzle windows,
            // the DDZCanjuMatch windows and UITableJD_FansMatch310 are absent, so while one of
            // those is the active table this returns false.
            return DDZUIMgr.Instance.GetWindowActive<UITableRun>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>()
                || DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>()
                || DDZUIMgr.Instance.GetWindowActive<UITableErdou>()//二斗地主
                || DDZUIMgr.Instance.GetWindowActive<UITableNormal4>()
                || DDZUIMgr.Instance.GetWindowActive<UITableXL>()
                || DDZUIMgr.Instance.GetWindowActive<UITableGDY>()
                || DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>()
                || DDZUIMgr.Instance.GetWindowActive<UITableBigBang>()
                || DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>() || DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>()
                 || DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>()
                  || DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>()
                  || DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>() || DDZUIMgr.Instance.GetWindowActive<UITableGoFast>()
                || DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>()
                || DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>();
        }

        /// <summary>
        /// 是否在斗地主牌桌中，且游戏正在进行中
        /// </summary>
        /// <returns></returns>
        public bool IsInTablePlaying()
        {
            // Each active window is paired with its own manager's inGame flag, and the first pair
            // where both hold returns true. Because && short-circuits, a manager's Instance is
            // only touched when its window is active. Windows with no pair here, such as the
            // endgame-puzzle and DDZCanjuMatch windows, never count as playing even when open.
            if(DDZUIMgr.Instance.GetWindowActive<UITableRun>() && PaodekuaiManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD>() && JingdianManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() && WuWangZhaManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>() && JingdianManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>() && TiandilaiziManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>() && FriendJingdianManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>() && ErDouManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>() && Normal4Manager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>() && DDZBigBangManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>() && GDYManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() && GDYManager_XL.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>() && MatchTableManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableXL>() && XLManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>() && DDZGuanEggManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>() && DDZSuperGuanEggManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>() && TALVARIOManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>() && FansMatchJDManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>() && FansMatchJDManager310.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>() && GoFastChipManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>() && GoFastManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>() && LWDManager.Instance.inGame)
            {
                return true;
            }
            if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() && DarkCardManager.Instance.inGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the window-based checks, this reads the inTable flags of seven managers only; a
        /// table run by any other manager is not seen here. The || chain stops at the first manager
        /// that reports inTable.
        /// </summary>
        public bool IsInGameTable()
        {
            return (PaodekuaiManager.Instance.inTable
                 || JingdianManager.Instance.inTable
                 || FriendJingdianManager.Instance.inTable
                 || DDZBigBangManager.Instance.inTable
                 || XLManager.Instance.inTable
                 || DLJingdianManager.Instance.inTable
                 || WuWangZhaManager.Instance.inTable);
        }

        /// <summary>
        /// Requires inTable and inGame on the same manager, so one manager being at a table while
        /// another is flagged in game does not count. It covers the same seven managers as
        /// IsInGameTable.
        /// </summary>
        public bool IsInGameTablePlaying()
        {
            if (PaodekuaiManager.Instance.inTable && PaodekuaiManager.Instance.inGame)
            {
                return true;
            }
            if (JingdianManager.Instance.inTable && JingdianManager.Instance.inGame)
            {
                return true;
            }
            if (FriendJingdianManager.Instance.inTable && FriendJingdianManager.Instance.inGame)
            {
                return true;
            }
            if (DDZBigBangManager.Instance.inTable && DDZBigBangManager.Instance.inGame)
            {
                return true;
            }
            if (XLManager.Instance.inTable && XLManager.Instance.inGame)
            {
                return true;
            }
            if (DLJingdianManager.Instance.inTable && DLJingdianManager.Instance.inGame)
            {
                return true;
            }
            if (WuWangZhaManager.Instance.inTable && WuWangZhaManager.Instance.inGame)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 是否在风火对战的牌桌中
        /// </summary>
        /// <returns></returns>
        public bool FHDBisInTable()
        {
            // Covers only four windows, far fewer than IsInTableGame, so most other table windows
            // make this return false.
            return DDZUIMgr.Instance.GetWindowActive<UITableRun>()
                || DDZUIMgr.Instance.GetWindowActive<UITableJD>()
                || DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>()
                || DDZUIMgr.Instance.GetWindowActive<UITableErdou>();
        }

        /// <summary>
        /// 物品飞行
        /// </summary>
        /// <param name="_fxFlyPrefab"></param>
        /// <param name="fromPanel"></param>
        /// <param name="toPanel"></param>
        /// <param name="flyGoldCount"></param>
        /// <param name="tableGoldLimit"></param>
        public void TableGoldFly(Transform _fxFlyPrefab,
            Transform fromPanel, Transform toPanel, long flyGoldCount = 0, long tableGoldLimit = 0)
        {
            // The effect is instantiated as a child of the source panel and handed both panels
            // plus the counts, which default to 0 when not given; the prefab must carry a
            // TableGoldFly component, since GetComponent returns null without one and the next
            // call would then fail.
            GameObject flyGold = Instantiate(_fxFlyPrefab, fromPanel).gameObject;
            var GoldFly = flyGold.GetComponent<TableGoldFly>();

            GoldFly.StartGoldFly(fromPanel, toPanel, flyGoldCount, tableGoldLimit);
        }

        /// <summary>
        /// 获取服务器CardGroupType
        /// </summary>
        /// <param name="groupType"></param>
        /// <returns></returns>
        public int GetServerTypeFromCardGroupType(CardGroupType groupType)
        {
            // Maps the client card-group enum to server codes. For the fourteen basic types the
            // enum value already equals the server code (SHUNZI_CARD is 6 and maps to
            // CARD_TYPE_DANSHUN, 6), but the soft, hard, wildcard and two-to-five-card bomb
            // members (15 to 18 and 25 to 28) all collapse to 13. NULL and any value not listed
            // fall to default and give -1.
            int serverType = -1;
            switch (groupType)
            {
                case CardGroupType.SINGLE_CARD:
                    serverType = CARD_TYPE_DANPAI;
                    break;
                case CardGroupType.DOUBLE_CARD:
                    serverType = CARD_TYPE_DUIZI;
                    break;
                case CardGroupType.THREE_CARD:
                    serverType = CARD_TYPE_SANZHANG;
                    break;
                case CardGroupType.THREE_WITH_ONE_SINGLE:
                    serverType = CARD_TYPE_SANDAI1;
                    break;
                case CardGroupType.THREE_WITH_ONE_PAIR:
                    serverType = CARD_TYPE_SANDAI2;
                    break;
                case CardGroupType.FOUR_WITH_TWO_SINGLE:
                    serverType = CARD_TYPE_SIDAI2DAN;
                    break;
                case CardGroupType.FOUR_WITH_TWO_PAIR:
                    serverType = CARD_TYPE_SIDAI2DUI;
                    break;
                case CardGroupType.AIRCRAFT_CARD:
                    serverType = CARD_TYPE_SANSHUN;
                    break;
                case CardGroupType.AIRCRAFT_SINGLE_CARD:
                    serverType = CARD_TYPE_FEIJIDAI1;
                    break;
                case CardGroupType.AIRCRAFT_DOUBLE_CARD:
                    serverType = CARD_TYPE_FEIJIDAI2;
                    break;
                case CardGroupType.LIANDUI_CARD:
                    serverType = CARD_TYPE_SHUANGSHUN;
                    break;
                case CardGroupType.SHUNZI_CARD:
                    serverType = CARD_TYPE_DANSHUN;
                    break;
                // All nine bomb members land on CARD_TYPE_ZHADAN; e.g. BOMB_FIVE_CARD, value 28,
                // is sent as 13.
                case CardGroupType.BOMB_CARD:
                case CardGroupType.SOFT_BOMB:
                case CardGroupType.HARD_BOMB:
                case CardGroupType.WILDCARD_BOMB:
                case CardGroupType.PURE_WILDCARD_BOMB:
                case CardGroupType.BOMB_TWO_CARD:
                case CardGroupType.BOMB_THREE_CARD:
                case CardGroupType.BOMB_FOUR_CARD:
                case CardGroupType.BOMB_FIVE_CARD:
                    serverType = CARD_TYPE_ZHADAN;
                    break;
                case CardGroupType.ROCKET:
                    serverType = CARD_TYPE_HUOJIAN;
                    break;
                default:
                    serverType = -1;
                    break;
            }
            return serverType;
        }

        /// <summary>
        /// 获取服务器CardGroupType
        /// </summary>
        /// <param name="groupType"></param>
        /// <returns></returns>
        public int GetServerTypeFromCardGroupType(CardGroupTypeGo groupType)
        {
            // Same mapping for CardGroupTypeGo. Its two-to-five-card bombs (25 to 28) collapse to
            // 13, while its chained-bomb members, values 15 to 24, have no case and fall to
            // default, so they give -1, as NULL does.
            int serverType = -1;
            switch (groupType)
            {
                case CardGroupTypeGo.SINGLE_CARD:
                    serverType = CARD_TYPE_DANPAI;
                    break;
                case CardGroupTypeGo.DOUBLE_CARD:
                    serverType = CARD_TYPE_DUIZI;
                    break;
                case CardGroupTypeGo.THREE_CARD:
                    serverType = CARD_TYPE_SANZHANG;
                    break;
                case CardGroupTypeGo.THREE_WITH_ONE_SINGLE:
                    serverType = CARD_TYPE_SANDAI1;
                    break;
                case CardGroupTypeGo.THREE_WITH_ONE_PAIR:
                    serverType = CARD_TYPE_SANDAI2;
                    break;
                case CardGroupTypeGo.FOUR_WITH_TWO_SINGLE:
                    serverType = CARD_TYPE_SIDAI2DAN;
                    break;
                case CardGroupTypeGo.FOUR_WITH_TWO_PAIR:
                    serverType = CARD_TYPE_SIDAI2DUI;
                    break;
                case CardGroupTypeGo.AIRCRAFT_CARD:
                    serverType = CARD_TYPE_SANSHUN;
                    break;
                case CardGroupTypeGo.AIRCRAFT_SINGLE_CARD:
                    serverType = CARD_TYPE_FEIJIDAI1;
                    break;
                case CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD:
                    serverType = CARD_TYPE_FEIJIDAI2;
                    break;
                case CardGroupTypeGo.LIANDUI_CARD:
                    serverType = CARD_TYPE_SHUANGSHUN;
                    break;
                case CardGroupTypeGo.SHUNZI_CARD:
                    serverType = CARD_TYPE_DANSHUN;
                    break;
                case CardGroupTypeGo.BOMB_CARD:
                case CardGroupTypeGo.BOMB_TWO_CARD:
                case CardGroupTypeGo.BOMB_THREE_CARD:
                case CardGroupTypeGo.BOMB_FOUR_CARD:
                case CardGroupTypeGo.BOMB_FIVE_CARD:

                    serverType = CARD_TYPE_ZHADAN;
                    break;
                case CardGroupTypeGo.ROCKET:
                    serverType = CARD_TYPE_HUOJIAN;
                    break;
                default:
                    serverType = -1;
                    break;
            }

            return serverType;
        }

        /// <summary>
        /// 获取客户端CardGroupType
        /// </summary>
        /// <param name="serverType"></param>
        /// <returns></returns>
        public CardGroupType GetCardGroupTypeFromServerType(int serverType)
        {
            // Inverse of the mapping above for the fourteen server codes; any other int, including
            // 0 and the -1 the forward mapping returns, yields NULL. The round trip loses bomb
            // variants: SOFT_BOMB goes out as 13 and comes back as BOMB_CARD.
            CardGroupType groupType = CardGroupType.NULL;
            switch (serverType)
            {
                case CARD_TYPE_DANPAI:
                    groupType = CardGroupType.SINGLE_CARD;
                    break;
                case CARD_TYPE_DUIZI:
                    groupType = CardGroupType.DOUBLE_CARD;
                    break;
                case CARD_TYPE_SANZHANG:
                    groupType = CardGroupType.THREE_CARD;
                    break;
                case CARD_TYPE_SANDAI1:
                    groupType = CardGroupType.THREE_WITH_ONE_SINGLE;
                    break;
                case CARD_TYPE_SANDAI2:
                    groupType = CardGroupType.THREE_WITH_ONE_PAIR;
                    break;
                case CARD_TYPE_SIDAI2DAN:
                    groupType = CardGroupType.FOUR_WITH_TWO_SINGLE;
                    break;
                case CARD_TYPE_SIDAI2DUI:
                    groupType = CardGroupType.FOUR_WITH_TWO_PAIR;
                    break;
                case CARD_TYPE_SANSHUN:
                    groupType = CardGroupType.AIRCRAFT_CARD;
                    break;
                case CARD_TYPE_FEIJIDAI1:
                    groupType = CardGroupType.AIRCRAFT_SINGLE_CARD;
                    break;
                case CARD_TYPE_FEIJIDAI2:
                    groupType = CardGroupType.AIRCRAFT_DOUBLE_CARD;
                    break;
                case CARD_TYPE_SHUANGSHUN:
                    groupType = CardGroupType.LIANDUI_CARD;
                    break;
                case CARD_TYPE_DANSHUN:
                    groupType = CardGroupType.SHUNZI_CARD;
                    break;
                case CARD_TYPE_ZHADAN:
                    groupType = CardGroupType.BOMB_CARD;
                    break;
                case CARD_TYPE_HUOJIAN:
                    groupType = CardGroupType.ROCKET;
                    break;
            }
            return groupType;
        }

        /// <summary>
        /// 是不是斗地主的牌局
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool IsTypeOfDizhuTable(Type type)
        {
            // Compares Type objects with ==, so only these nine exact window types match; a
            // subclass of one of them returns false.
            return type == typeof(UITableJD) || type == typeof(UITableRun) || type == typeof(UITableTDLZ) || type == typeof(UITableErdou) || type == typeof(UITableNormal4) || type == typeof(UIFriendTableJD) || type == typeof(UITableCanju) || type == typeof(UITableMatchJD) || type == typeof(UITableBigBang);
        }
        #region 大厅斗地主场景
        /// <summary>
        /// 发送请求获取氛围配置
        /// </summary>
        public void SendReqAtmosphereConfig()
        {
            // Sends a request with no parameters; the reply arrives as the "atmosphere_config"
            // action in MsgHandler, which stores it in atomosphereConfig for every lookup below.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "atmosphere_config");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }
        /// <summary>
        /// 服务器返回的氛围配置
        /// </summary>
        public AtomosphereConfig atomosphereConfig;

        /// <summary>
        /// 是否是默认牌桌默认装扮
        /// </summary>
        /// <param name="decorationKindId"></param>
        /// <returns></returns>
        public bool IsDefaultTableDecoration(int decorationKindId)
        {
            // Returns false for an id of 0 or less, or before the config reply arrives, and
            // otherwise tests membership in abstractDecorations. The path lookups use this answer
            // to choose between the room's roomModel row and an "item:{id}" key into roomModelRes,
            // so a false answer from a missing config sends them down the item branch only after
            // their own null-config check has already returned.
            if (decorationKindId <= 0 || atomosphereConfig == null)
            {
                return false;
            }
            int indexfind = atomosphereConfig.abstractDecorations.IndexOf(decorationKindId);
            if (indexfind == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing while the guide is active, so buttons keep their default look during the
        /// guide.
        /// </summary>
        public void ChangeOperateBtn(Image img, string btnType, string btnNameType = "")
        {
            if (!GuideManager.Instance.isGuide)
            {
                ChangeOperateBtnBg(img, btnType);
                ChangeOperateBtnName(img, btnNameType);
            }
        }

        /// <summary>
        /// 设置按钮背景图
        /// </summary>
        /// <param name="img"></param>
        /// <param name="btnType"></param>
        public void ChangeOperateBtnBg(Image img, string btnType)
        {
            // Fetches the worn table-button decoration before checking the arguments; the call
            // returns quietly when the image is null, the button type is empty or nothing is worn.
            var btnDecorationData = Singleton<DecorationMgr>.Instance.GetWoreItemData(1001, DecorationType.TableButton);
            if (img == null || string.IsNullOrEmpty(btnType) || btnDecorationData == null)
            {
                return;
            }

            string bgPath = GetOperateBtnBgPath(btnDecorationData.kindId, btnType);
            Debug.Log("xxx path = " + bgPath);
            GameCommon.LoadImage(img, bgPath, ImageSizeType.NativeSize);
        }

        public void ChangeOperateBtnName(Image img, string btnNameType)
        {
        }

        /// <summary>
        /// Returns the full background file path for one button type, or "" at any failed step: no
        /// config, room id 0 or below, no level for the room, no resource directory, or an
        /// unrecognised button type.
        /// </summary>
        public string GetOperateBtnBgPath(int itemId, string btnType)
        {
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            // The levelMap key is the first four digits of the room id followed by the mix id; for
            // room id 10230001 and a mix id that prints as 2, the key is "10232". Substring(0, 4)
            // requires the room id to have at least four digits, otherwise it throws
            // ArgumentOutOfRangeException.
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取按钮路径模版失败");
                return "";
            }

            string strRootDir = "";
            // The default decoration takes its directory indirectly, through the level's roomModel
            // row and its buttonItemId, while any other item reads its roomModelRes row directly
            // under "item:{id}".
            if (IsDefaultTableDecoration(itemId))
            {
                BaseConfigItem roomModelConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
                {
                    string buttonItemId;
                    roomModelConfigItem.TryGetString(out buttonItemId, "buttonItemId");
                    BaseConfigItem roomModelResConfigItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, buttonItemId))
                    {
                        roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                    }
                }
            }
            else
            {
                string strTemp = string.Format("item:{0}", itemId);
                BaseConfigItem roomModelResConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, strTemp))
                {
                    roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                }
            }

            // Each button type maps to one file in the resolved directory; the "Big" variants use
            // the _b file except grayBig, which shares bg_gray.png with gray, and "lingji" sets no
            // file so it returns "".
            if (!string.IsNullOrEmpty(strRootDir))
            {
                string filePath = "";
                if (btnType == "yellow")
                {
                    filePath = strRootDir + "/bg_yellow.png";
                }
                else if (btnType == "yellowBig")
                {
                    filePath = strRootDir + "/bg_yellow_b.png";
                }
                else if (btnType == "blue")
                {
                    filePath = strRootDir + "/bg_blue.png";
                }
                else if (btnType == "blueBig")
                {
                    filePath = strRootDir + "/bg_blue_b.png";
                }
                else if (btnType == "gray")
                {
                    filePath = strRootDir + "/bg_gray.png";
                }
                else if (btnType == "grayBig")
                {
                    filePath = strRootDir + "/bg_gray.png";
                }
                else if (btnType == "zha")
                {
                    filePath = strRootDir + "/xl_bg_red.png";
                }
                else if (btnType == "hu")
                {
                    filePath = strRootDir + "/xl_bg_yellow.png";
                }
                else if (btnType == "guo")
                {
                    filePath = strRootDir + "/xl_bg_blue.png";
                }
                else if (btnType == "zimo")
                {
                    filePath = strRootDir + "/xl_bg_zimo.png";
                }
                else if (btnType == "lingji")
                {
                }
                else if (btnType == "bao")
                {
                    filePath = strRootDir + "/xl_bg_bao.png";
                }

                if (!string.IsNullOrEmpty(filePath))
                {
                    return filePath;
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the name type unchanged; no config lookup is made.
        /// </summary>
        public string GetOperateBtnNamePath(string btnNameType)
        {
            return btnNameType;
        }

        /// <summary>
        /// 设置牌背景图
        /// </summary>
        /// <param name="img"></param>
        public void ChangeCardBg(Image img, bool isBig = true)
        {
            // Skipped during the guide; otherwise the worn card back chooses the file, and isBig
            // picks back.png over back_s.png. The image keeps its current size
            // (ImageSizeType.None), unlike button backgrounds, which are loaded at native size.
            if (GuideManager.Instance.isGuide)
            {
                return;
            }

            var cardBackDecorationData = Singleton<DecorationMgr>.Instance.GetWoreItemData(1001, DecorationType.CardBack);
            if (img == null || cardBackDecorationData == null)
            {
                return;
            }

            string bgPath = GetCardBgPath(cardBackDecorationData.kindId, isBig);
            GameCommon.LoadImage(img, bgPath, ImageSizeType.None);
        }

        /// <summary>
        /// Looks up the worn card back by itself, unlike GetCardBgPath, which takes an id, and
        /// returns only the resource directory without a file name, or "" at any failed step of the
        /// lookup chain.
        /// </summary>
        public string GetCardBgDir()
        {
            var cardBackDecorationData = Singleton<DecorationMgr>.Instance.GetWoreItemData(1001, DecorationType.CardBack);
            if (cardBackDecorationData == null)
            {
                return "";
            }

            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取牌背模版失败");
                return "";
            }

            string strRootDir = "";
            // The default card back goes through the level's roomModel row and its cardItemId; any
            // other card back is looked up directly as "item:{kindId}" in roomModelRes.
            if (IsDefaultTableDecoration(cardBackDecorationData.kindId))
            {
                BaseConfigItem roomModelConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
                {
                    string cardItemId;
                    roomModelConfigItem.TryGetString(out cardItemId, "cardItemId");
                    BaseConfigItem roomModelResConfigItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, cardItemId))
                    {
                        roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                    }
                }
            }
            else
            {
                string strTemp = string.Format("item:{0}", cardBackDecorationData.kindId);
                BaseConfigItem roomModelResConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, strTemp))
                {
                    roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                }
            }

            return strRootDir;
        }

        /// <summary>
        /// Resolves the card back file for the given item, with the same early exits as the other
        /// lookups: no config, a room id of 0 or below, or no level mapped for the room each give
        /// "".
        /// </summary>
        public string GetCardBgPath(int itemId, bool isBig = true)
        {
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取牌背模版失败");
                return "";
            }

            // Both branches build the same file names from the resolved directory, back.png for
            // large cards and back_s.png for small ones; only the way the roomModelRes row is
            // found differs.
            if (IsDefaultTableDecoration(itemId))
            {
                BaseConfigItem roomModelConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
                {
                    string cardItemId;
                    roomModelConfigItem.TryGetString(out cardItemId, "cardItemId");
                    BaseConfigItem roomModelResConfigItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, cardItemId))
                    {
                        string strRootDir;
                        roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                        string filePath = "";
                        if (isBig)
                        {
                            filePath = strRootDir + "/back.png";
                        }
                        else
                        {
                            filePath = strRootDir + "/back_s.png";
                        }
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            return filePath;
                        }
                    }
                }
            }
            else
            {
                string strTemp = string.Format("item:{0}", itemId);
                BaseConfigItem roomModelResConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, strTemp))
                {
                    string strRootDir;
                    roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                    string filePath = "";
                    if (isBig)
                    {
                        filePath = strRootDir + "/back.png";
                    }
                    else
                    {
                        filePath = strRootDir + "/back_s.png";
                    }
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        return filePath;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Walks the same card-back chain as GetCardBgPath but reads the row's "coor" field and
        /// returns that string unparsed, or "" when the field is empty or any step fails.
        /// </summary>
        public string Get3dCardCoor(int itemId)
        {
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取牌背模版失败");
                return "";
            }

            if (IsDefaultTableDecoration(itemId))
            {
                BaseConfigItem roomModelConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
                {
                    string cardItemId;
                    roomModelConfigItem.TryGetString(out cardItemId, "cardItemId");
                    BaseConfigItem roomModelResConfigItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, cardItemId))
                    {
                        string cardCoor;
                        roomModelResConfigItem.TryGetString(out cardCoor, "coor");

                        if (!string.IsNullOrEmpty(cardCoor))
                        {
                            return cardCoor;
                        }
                    }
                }
            }
            else
            {
                string strTemp = string.Format("item:{0}", itemId);
                BaseConfigItem roomModelResConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, strTemp))
                {
                    string cardCoor;
                    roomModelResConfigItem.TryGetString(out cardCoor, "coor");

                    if (!string.IsNullOrEmpty(cardCoor))
                    {
                        return cardCoor;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 获取默认闹钟背景
        /// </summary>
        /// <returns></returns>
        public string GetDefaultClockBgPath()
        {
            // Does not consult any worn decoration: the level's roomModel row gives clockItemId,
            // and the "item" table's imagePath for that id is returned as is, or "" when missing.
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取闹钟模版失败");
                return "";
            }

            BaseConfigItem roomModelConfigItem;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
            {
                string clockItemId;
                roomModelConfigItem.TryGetString(out clockItemId, "clockItemId");
                string imagePath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, clockItemId, "imagePath") && !string.IsNullOrEmpty(imagePath))
                {
                    return imagePath;
                }
            }
            return "";
        }

        /// <summary>
        /// Stops one step earlier than GetDefaultClockBgPath and returns the clockItemId itself
        /// from the level's roomModel row.
        /// </summary>
        public string GetDefaultClockItemId()
        {
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取闹钟模版失败");
                return "";
            }

            BaseConfigItem roomModelConfigItem;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
            {
                string clockItemId;
                roomModelConfigItem.TryGetString(out clockItemId, "clockItemId");
                if (!string.IsNullOrEmpty(clockItemId))
                {
                    return clockItemId;
                }
            }
            return "";
        }

        /// <summary>
        /// 获取默认牌桌背景
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTableBgPath()
        {
            // Same shape as the default clock lookup, using the roomModel row's tableItemId and
            // returning that item's imagePath, or "" when missing.
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取牌桌背景模版失败");
                return "";
            }

            BaseConfigItem roomModelConfigItem;
            if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
            {
                string tableItemId;
                roomModelConfigItem.TryGetString(out tableItemId, "tableItemId");
                string imagePath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, tableItemId, "imagePath") && !string.IsNullOrEmpty(imagePath))
                {
                    return imagePath;
                }
            }
            return "";
        }

        /// <summary>
        /// 设置匹配界面
        /// </summary>
        public void ChangeMatchView()
        {
            // Skipped during the guide and when no match-scene decoration is worn. A matching role
            // effect wins over the decoration: the role's sceneAct entry must hold exactly two
            // paths, stage then background, or nothing changes. Otherwise a resolved directory
            // sets the match stage, and an empty one falls back to the lobby stage.
            if (GuideManager.Instance.isGuide)
            {
                return;
            }

            var matchDecorationData = Singleton<DecorationMgr>.Instance.GetWoreItemData(1001, DecorationType.MatchScene);
            if (matchDecorationData != null)
            {
                if (UserData.Instance.roleEffects != null && UserData.Instance.roleEffects.Contains(SkillEffectType.effects_matching))
                {
                    string[] pathArr;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetObject("role", out pathArr, UserData.Instance.roleId, "sceneAct"))
                    {
                        if (pathArr.Length == 2)
                        {
                            Singleton<DDZ3DMgr>.Instance.ChangeStage(pathArr[0]);
                            Singleton<DDZ3DMgr>.Instance.ChangeBG(pathArr[1]);
                        }
                    }
                }
                else
                {
                    string strDirPath = GetMatchDirPath(matchDecorationData.kindId);
                    if (string.IsNullOrEmpty(strDirPath))
                    {
                        Singleton<DDZ3DMgr>.Instance.SetLobbyStage();
                    }
                    else
                    {
                        // Both prefabs come from the same directory: with directory D this passes
                        // D + "/BG_pipei.prefab" as the background and D + "/stage_pipei.prefab"
                        // as the stage.
                        Singleton<DDZ3DMgr>.Instance.SetMatchStage(strDirPath + "/BG_pipei.prefab", strDirPath + "/stage_pipei.prefab");
                    }
                }
            }
        }

        /// <summary>
        /// Same two-branch chain as the card back lookup, using matchItemId for the default
        /// decoration, and returns the directory only; "" sends ChangeMatchView to the lobby stage.
        /// </summary>
        public string GetMatchDirPath(int itemId)
        {
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取匹配模版失败");
                return "";
            }

            string strRootDir = "";
            if (IsDefaultTableDecoration(itemId))
            {
                BaseConfigItem roomModelConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
                {
                    string matchItemId;
                    roomModelConfigItem.TryGetString(out matchItemId, "matchItemId");
                    BaseConfigItem roomModelResConfigItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, matchItemId))
                    {
                        roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                    }
                }
            }
            else
            {
                string strTemp = string.Format("item:{0}", itemId);
                BaseConfigItem roomModelResConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, strTemp))
                {
                    roomModelResConfigItem.TryGetString(out strRootDir, "resDir");
                }
            }
            return strRootDir;
        }

        /// <summary>
        /// 10秒特效，每天只播放一次
        /// </summary>
        public void SetStartGameEffectTimestamp()
        {
            // The key is the user id followed by the room id's first four digits, so the record is
            // per user and per room level; for user 5001 in room 10230001 the key is "50011023".
            // The value is the current UTC time in Unix seconds, written as text.
            string roomidLevel = RoomMgr.Instance.curRoomId.ToString().Substring(0, 4);

            //需要看当前记录自己的ID，roomid前4位
            string _key = UserData.Instance.userId.ToString() + roomidLevel;

            long timestamp = ((DateTimeOffset)DateTime.UtcNow).ToUnixTimeSeconds();

            PlayerPrefs.SetString(_key, timestamp.ToString());
        }
        /// <summary>
        /// 在调用之前需要先调用  IsInTable
        /// </summary>
        /// <returns></returns>
        public bool CanShowStartGameEffect()
        {
            // Reads the key written by SetStartGameEffectTimestamp: with no record it returns
            // true, otherwise true only when GameCommon.IsSameDay says the stored time is not
            // today. The stored text must parse as a long, since long.Parse throws otherwise.
            string roomidLevel = RoomMgr.Instance.curRoomId.ToString().Substring(0, 4);

            //需要看当前记录自己的ID，roomid前4位
            string _key = UserData.Instance.userId.ToString() + roomidLevel;

            var data = PlayerPrefs.GetString(_key, "");
            if (string.IsNullOrEmpty(data))
                return true;

            return !GameCommon.IsSameDay(long.Parse(data));
        }


        /// <summary>
        /// 沉浸式装扮 - 获取等级
        /// </summary>
        /// <param name="restype">开局representation  takingRepresentation秒表的representation</param>
        /// <returns></returns>
        public string GetResLevel(int itemId, string restype)
        {
            // Uses the same chain as the other lookups, but restype names which roomModel field
            // holds the roomModelRes key, and the "resLevel" field is read instead of "resDir".
            // For a non-default item restype is not used, since the row is found directly under
            // "item:{id}".
            string strLevel = "";
            if (atomosphereConfig == null)
            {
                return "";
            }
            int roomId = RoomMgr.Instance.curRoomId;
            if (roomId <= 0)
            {
                return "";
            }
            var dicTemp = atomosphereConfig.levelMap;
            string keyTemp = roomId.ToString().Substring(0, 4) + RoomMgr.Instance.curMixId;
            if (dicTemp.ContainsKey(keyTemp))
            {
                strLevel = dicTemp[keyTemp];
            }
            if (string.IsNullOrEmpty(strLevel))
            {
                GameCommon.ColorDebug("kestrel say 获取开局特效模版失败");
                return "";
            }

            string strRootDir = "";
            if (IsDefaultTableDecoration(itemId))
            {
                BaseConfigItem roomModelConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModel", out roomModelConfigItem, strLevel))
                {
                    string resultRep;
                    roomModelConfigItem.TryGetString(out resultRep, restype);
                    BaseConfigItem roomModelResConfigItem;
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, resultRep))
                    {
                        roomModelResConfigItem.TryGetString(out strRootDir, "resLevel");
                    }
                }
            }
            else
            {
                string strTemp = string.Format("item:{0}", itemId);
                BaseConfigItem roomModelResConfigItem;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomModelResConfigItem, strTemp))
                {
                    roomModelResConfigItem.TryGetString(out strRootDir, "resLevel");
                }
            }

            return strRootDir;
        }
        #endregion

        #region 桌面分享
        /// <summary>
        /// 使用他人分享的桌面背景
        /// </summary>
        public void UseOtherShareBg()
        {
            // Copies the four identifying fields from tableShareWndResult into the "tryShareTable"
            // request on the "table_call" channel, so that field must already hold the received
            // share before this call. If params is not a TableUseOtherBgVo, the request is still
            // sent, without those fields.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<TableUseOtherBgVo>("table_call", "tryShareTable");
            TableUseOtherBgVo vo = baseNetSendPackage.@params as TableUseOtherBgVo;
            if (vo != null)
            {
                vo.tableKindId = tableShareWndResult.tableKindId;
                vo.roomId = tableShareWndResult.roomId;
                vo.tableId = tableShareWndResult.tableId;
                vo.fromUserId = tableShareWndResult.fromUserId;
            }
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }
        #endregion

        /// <summary>
        /// 服务器分享过来的牌桌接收信息
        /// </summary>
        public TableShareWndResult tableShareWndResult;

        /// <summary>
        /// 服务器重新请求使用其他人的背景 是否返回大厅 并离开牌桌
        /// </summary>
        public bool isBankruptToLobby = false;

        /// <summary>
        /// 使用其他人桌子背景
        /// </summary>
        public UseOtherShareBgResult useOtherShareBgResult;

        /// <summary>
        /// 显示无暗牌规则提示
        /// </summary>
        /// <returns></returns>
        public bool CanShowDarkCardRuleTip()
        {
            // Same once-per-day rule as CanShowStartGameEffect, but the key ends in "_darkcard",
            // so this tip and the start effect keep separate records for the same user and room.
            string roomidLevel = RoomMgr.Instance.curRoomId.ToString().Substring(0, 4);

            //需要看当前记录自己的ID，roomid前4位
            string _key = UserData.Instance.userId.ToString() + roomidLevel + "_darkcard";

            string data = PlayerPrefs.GetString(_key, "");
            if (string.IsNullOrEmpty(data))
                return true;

            return !GameCommon.IsSameDay(long.Parse(data));
        }

        /// <summary>
        /// 记录提示时间
        /// </summary>
        public void SetDarkCardRuleTipTimestamp()
        {
            // Writes the UTC Unix-second timestamp that CanShowDarkCardRuleTip compares, under the
            // same "_darkcard" key, so after this call the tip stays hidden for the rest of that
            // day.
            string roomidLevel = RoomMgr.Instance.curRoomId.ToString().Substring(0, 4);

            //需要看当前记录自己的ID，roomid前4位
            string _key = UserData.Instance.userId.ToString() + roomidLevel + "_darkcard";

            long timestamp = ((DateTimeOffset)DateTime.UtcNow).ToUnixTimeSeconds();

            PlayerPrefs.SetString(_key, timestamp.ToString());
        }

        public EnterTableEffectResult enterTableEffectResult;
    }
}
