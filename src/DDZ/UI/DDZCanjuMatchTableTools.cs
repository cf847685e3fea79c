/*
 * Keeps static state for a match-mode endgame table (result, timing, progress against its maximum,
 * scores and original hands) so it can be read without an instance. BackToLevelSelectWindow clears
 * the recorded DDZCanjuMatchTable if there is one and closes the DDZCanjuTable window. It then
 * asks DDZCanjuMgr to open its level select window as a return from a game.
 */
using UnityEngine;

namespace DDZ.UI
{
    public class DDZCanjuMatchTableTools : TableTools
    {
        public static bool IsWin { get; set; }//赢了还是输了
        public static int StartTime { get; set; }//开始计时器
        public static int PlayTime { get; set; }//游玩的时间
        public static int Progress { get; set; }//程度
        public static int ProgressMax { get; set; }//最大程度
        public static int FirstWinScore { get; set; }//通关的第一名分数
        public static int WinScore { get; set; }//通关的分数
        public static bool IsGameFinished { get; set; }//游戏是否结束
        public static DDZCanjuMatchTable canjuTable { get; set; }

        public int landlordLastOutCardsType;
        public System.Collections.Generic.List<int> landlordLastOutCards = new System.Collections.Generic.List<int>();
        /// <summary>
        /// Static, so it is shared across instances, while landlordLastOutCards belongs to each
        /// instance.
        /// </summary>
        public static System.Collections.Generic.List<int> farmerOriCards = new System.Collections.Generic.List<int>();
        public static System.Collections.Generic.List<int> landlordOriCards = new System.Collections.Generic.List<int>();

        public static void BackToLevelSelectWindow()
        {
            if (canjuTable != null)
            {
                canjuTable.ClearTable();
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuTable>();

            //打开通关关卡选择窗口
            MonoSingleton<DDZCanjuMgr>.Instance.OpenLevelSelectWindow(true);
        }
    }
}
