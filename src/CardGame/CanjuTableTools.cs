/*
 * Holds static state for an endgame table, namely result, timing, play count, surpass percentage
 * and original hands, and returns from that table to level selection. BackToLevelSelectWindow
 * clears the recorded UITableCanju if there is one, closes it and reopens CanjuMgr's window as a
 * return from a game. BackToDDZLevelSelectWindow does the same for DDZCanjuTable but opens
 * DDZCanjuLevelSelView directly.
 */
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace CardGame
{
    public class CanjuTableTools : TableTools
    {
        public static bool IsWin { get; set; }//赢了还是输了
        public static int StartTime { get; set; }//开始时间
        public static int PlayTime { get; set; }//游玩的时间
        public static int PlayCount { get; set; }//对局数
        public static float Surpass { get;  set; }//超越百分比
        public static UITableCanju canjuTable { get; set; }
        public static DDZCanjuTable DdzCanjuTable { get; set; } = null;

        public int landlordLastOutCardsType;
        public System.Collections.Generic.List<int> landlordLastOutCards = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Static, so it is shared by all instances, unlike the per-instance landlordLastOutCards
        /// above.
        /// </summary>
        public static System.Collections.Generic.List<int> farmerOriCards = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> landlordOriCards = new System.Collections.Generic.List<int>();
        public static void BackToLevelSelectWindow()
        {
            if (canjuTable != null)
            {
                canjuTable.ClearTable();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITableCanju>();

            //打开通关关卡选择窗口
            MonoSingleton<CanjuMgr>.Instance.OpenLevelSelectWindow(true);
        }

        public static void BackToDDZLevelSelectWindow()
        {
            if (DdzCanjuTable != null)
            {
                DdzCanjuTable.ClearTable();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuTable>();
            //打开通关关卡选择窗口
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuLevelSelView>();
        }
    }
}
