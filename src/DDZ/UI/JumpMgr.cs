/*
 * Turns jump keys into UI actions. The string JumpTo looks a key up in jumpTypeDict and passes the
 * matching JumpType to the enum JumpTo, whose switch calls the quick-start, store, friend-table,
 * Canju, turntable, ad-coupon or share code. Both overloads return false only for an unknown key
 * or when turnplateCount is not positive; every other path returns true, including types the
 * switch does not handle. GetPlayModeAndLevelType splits a room type into the play-mode and
 * level-type strings that JumpTo's playmode and leveltype parameters take.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
namespace DDZ.UI
{
    public class JumpMgr : Singleton<JumpMgr>
    {
        /// <summary>
        /// Maps jump keys to JumpType; lookups use the default comparer, so keys are case-sensitive
        /// and must match exactly.
        /// </summary>
        public Dictionary<string, JumpType> jumpTypeDict;
        /// <summary>
        /// Room types that GetPlayModeAndLevelType treats as play modes; any other room type is
        /// treated as a level type.
        /// </summary>
        public List<string> playModes;
        public JumpMgr()
        {
            // Both collections are built once here and shared through the singleton instance.
            jumpTypeDict = new Dictionary<string, JumpType>()
            {
                { "room", JumpType.To_Table},
                { "room.special", JumpType.To_Special_Table},//非斗地主房间跳转


                { "room.ddz", JumpType.To_Table_ddz},
                { "room.friend", JumpType.To_Friend_Table },
                { "canju", JumpType.To_Canju },

                { "store.diamond", JumpType.To_Store_Diamond},
                { "store.exchange", JumpType.To_Store_Exchange},
                { "store.discount", JumpType.To_Store_Discount},
                { "store.decoration", JumpType.To_Store_Decoration},
                { "store.decoration.clock", JumpType.To_Store_Decoration_Clock},
                { "store.decoration.bubble", JumpType.To_Store_Decoration_Bubble},
                { "store.decoration.frame", JumpType.To_Store_Decoration_Frame},
                { "store.decoration.tend", JumpType.To_Store_Decoration_Adornment},/*装饰-头厢*/
                { "store.decoration.scene", JumpType.To_Store_Decoration_Scene},/*装饰-场景*/
                { "store.decoration.head", JumpType.To_Store_Decoration_Head},/*装饰-头像*/
                { "store.decoration.tools", JumpType.To_Store_Decoration_Tools},/*装饰-道具*/
                { "store.item", JumpType.To_Store_Item},
                { "turntable", JumpType.To_Turntable},

                { "adwatch", JumpType.To_Ad_Show},
                { "usefreead", JumpType.To_Use_AdCoupon},
                { "share", JumpType.To_Share},
                { "vip.store", JumpType.To_Store_Vip},
                { "nojump", JumpType.NoJump},
            };

            playModes = new List<string>() { "123", "bomb", "tiandi_laizi", "pdk", "fkzd", "erdou", "normal4","bgm", "playmode" };
        }

        /// <summary>
        /// Not every value has a key in jumpTypeDict: To_Discount_JPQ and End can only be reached
        /// through the enum overload of JumpTo.
        /// </summary>
        public enum JumpType
        {
            To_Table,
            To_Special_Table,
            To_Table_ddz,
            To_Friend_Table,
            To_Canju,

            To_Store_Exchange,
            To_Store_Diamond,
            To_Store_Discount,
            To_Store_Decoration,
            To_Store_Item,
            To_Store_Decoration_Clock,
            To_Store_Decoration_Bubble,
            To_Store_Decoration_Scene,
            To_Store_Decoration_Tools,
            To_Store_Decoration_Head,
            To_Store_Decoration_Frame,
            To_Store_Decoration_Adornment,

            To_Store_Vip,
            To_Discount_JPQ,
            To_Turntable,

            To_Ad_Show,
            To_Use_AdCoupon,
            To_Share,
            NoJump,
            End,
        }

        protected override void Init()
        {
            // Adds no setup of its own; the collections are already filled by the constructor.
            base.Init();
        }

        public bool JumpTo(string jumpType, string playmode = "", string leveltype = "", bool jump = false)
        {
            // An unknown key returns false before any UI action, so callers can tell a bad key
            // from a jump that ran.
            if (!jumpTypeDict.ContainsKey(jumpType))
                return false;

            return JumpTo(jumpTypeDict[jumpType], playmode, leveltype, jump);
        }

        /// <summary>
        /// Returns true for every type except a turntable jump with no count left; types without a
        /// case, such as To_Store_Vip, To_Ad_Show, To_Store_Discount and NoJump, fall to default
        /// and return true without acting.
        /// </summary>
        public bool JumpTo(JumpType jumpType, string playmode = "", string leveltype = "", bool jump = false)
        {
            switch (jumpType)
            {
                // Both room keys share this branch. If a table is already being played, nothing
                // starts, but the method still returns true.
                case JumpType.To_Table:
                case JumpType.To_Table_ddz:
                    //玩法跳转优化，其实是StartGameImmediately会重新弹出关闭的场次界面
                    if (!MonoSingleton<TableManager>.Instance.IsInTablePlaying())
                    {
                        QuickStartLogicCtrl.Instance.QuickStart(playmode, leveltype, jump);
                    }
                    break;
                // Unlike the branch above, this always passes false as the jump argument, whatever
                // the caller gave.
                case JumpType.To_Special_Table:
                    //2021.09.10消消乐走快速开始（老的模式）
                    QuickStartLogicCtrl.Instance.QuickStart(playmode,leveltype, false);
                    break;
                case JumpType.To_Friend_Table:
                    Singleton<FriendTableManager>.Instance.SendMsg_GetFtConfig();
                    break;
                case JumpType.To_Canju:
                    MonoSingleton<CanjuMgr>.Instance.SendReqLevelsInfo();
                    break;
                //商城
                case JumpType.To_Store_Diamond:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond", StoreReturnView.Lobby);
                    break;
                // To_Store_Exchange shares this branch, so it opens the same decoration view as
                // To_Store_Decoration.
                case JumpType.To_Store_Exchange:
                case JumpType.To_Store_Decoration:
                    Singleton<DecorationMgr>.Instance.OpenStoreDecorationView();
                    break;
                case JumpType.To_Store_Item:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("item", StoreReturnView.Lobby);
                    break;
                case JumpType.To_Store_Decoration_Adornment:
                    // Each decoration sub-type passes its own category string to the special view;
                    // the adornment type uses "pendant".
                    MonoSingleton<StoreMgr>.Instance.ShowStoreDecorationSpecialView("pendant");
                    break;
                case JumpType.To_Store_Decoration_Bubble:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreDecorationSpecialView("bubble");
                    break;
                case JumpType.To_Store_Decoration_Clock:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreDecorationSpecialView("clock");
                    break;
                case JumpType.To_Store_Decoration_Frame:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreDecorationSpecialView("frame");
                    break;
                case JumpType.To_Store_Decoration_Head:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreDecorationSpecialView("head");
                    break;
                case JumpType.To_Store_Decoration_Scene:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreDecorationSpecialView("scene");
                    break;
                case JumpType.To_Store_Decoration_Tools:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreDecorationSpecialView("tools");
                    break;
                case JumpType.To_Discount_JPQ:
                    Singleton<DiscountStoreMgr>.Instance.SendTeHuiInfo("cardMarker");
                    break;
                case JumpType.To_Turntable:
                    // The turntable opens only while turnplateCount is above zero; at zero or
                    // below a tip is shown.
                    if (MonoSingleton<RedPointMgr>.Instance.turnplateCount > 0)
                    {
                        Singleton<UITurnplateMgr>.Instance.OpenWindow(true);
                    }
                    else
                    {
                        GameCommon.ShowTips("今日次数已用完，明日继续！");
                        // This is the only case in the switch that returns false.
                        return false;
                    }
                    break;
                case JumpType.To_Use_AdCoupon:
                    // Without a coupon only a tip is shown; with one, nothing else happens here.
                    // Both paths return true.
                    if (!MonoSingleton<FreeAdMgr>.Instance.HasGuanYingQuan())
                    {
                        GameCommon.ShowTips("免观影券道具不足，请前往商城购买");
                    }
                    break;
                case JumpType.To_Share:
                    string shareUrl = "http://share.example/landing/page1.html";
                    List<string> words = new List<string>()
                        { "正版星河斗地主，公司发福利狂送百万金币！",
                        "一把千万金币，玩得就是心跳！",
                        "风里雨里，二缺一，地主等你。",
                        "没有什么是一把斗地主解决不了的，如果有，就两把。",
                        "人无横财不富，马无夜草不肥，金矿都不来抢吗？",
                        "这是什么，斗地主还能合成鱼？"};
                    // Random.Range with int arguments excludes the upper bound, so with six lines
                    // index runs from 0 to 5 and every line can be picked.
                    var index = UnityEngine.Random.Range(0, words.Count);
                    // The share title is the application's product name, and the body is the
                    // randomly chosen line.
                    string shareTitle = Application.productName;
                    string shareContent = words[index];
                    MonoSingleton<LORSANEXManager>.Instance.ShareWeixinUrl(1, shareUrl, shareTitle, shareContent, "");
                    break;
                default:
                    break;
            }
            return true;
        }

        //获取玩法与场次
        public List<string> GetPlayModeAndLevelType(string roomType)
        {
            // Always returns exactly two entries, index 0 the play mode and index 1 the level
            // type, and exactly one of them is filled. For example, "bomb" gives ["bomb", ""] and
            // "xyz" gives ["", "xyz"].
            List<string> types = new List<string>() { "", "" };

            if (playModes.Contains(roomType))
            {
                types[0] = roomType;
            }
            else
            {
                types[1] = roomType;
            }

            return types;
        }
    }
}
