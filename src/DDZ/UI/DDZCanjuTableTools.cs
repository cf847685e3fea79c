/*
 * Extends the shared card-table helper with static state for the endgame puzzle mode. That state
 * covers the farmer's and landlord's starting hands, the round result and timing values, and a
 * static reference to the active table window. BackToLevelSelectWindow uses that reference to
 * clear the table, then closes the table and settlement windows and reopens level selection.
 */
using QFramework;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class DDZCanjuTableTools : TableTools
    {
        public static List<int> farmerOriCards  = new List<int>();
        public static List<int> landlordOriCards  = new List<int>();
        public List<int> landlordLastOutCards  = new List<int>();
        public int landlordLastOutCardsType;
        
        public static bool IsWin {get;set;}
        public static int StartTime {get;set;}
        public static int PlayTime {get;set;}
        public static int PlayCount {get;set;}
        public static float Surpass {get;set;}
        
        //游戏引用
        public static DDZCanjuTable canjuTable {get;set;}

        //返回玩家选择关卡窗口
        public static void BackToLevelSelectWindow()
        {
            // canjuTable is static and may be null; the windows are still closed and level
            // selection reopened in that case.
            if (canjuTable != null)
            {
                canjuTable.ClearTable();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuTable>();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuJiesuan>();
            MonoSingleton<DDZCanjuMgr>.Instance.OpenLevelSelectWindow(true);
        }
    }
}
