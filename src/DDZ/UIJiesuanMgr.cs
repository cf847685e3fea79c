/*
 * Copies one round's win data, table info and seat ids into a single singleton, taking them from
 * whichever mode-specific table manager matches the table window that is currently active, so the
 * same fields can be read whatever the mode. Each public method works out the mode again by asking
 * DDZUIMgr which table window is active, testing the windows in a fixed order so that the first
 * active one decides. IsWin and the two decoration lookups mostly read the mode managers directly
 * rather than the copied fields. The exception is Run mode, whose win check compares the copied
 * mySeatId with the copied gameWinData, so SetData must run first while that window is active.
 */
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using Random = UnityEngine.Random;
using UnityEngine;
using Newtonsoft.Json;
using DDZ.Table;
using DDZ.UI;


namespace DDZ
{
    /// <summary>
    /// Reached through the Instance from its MonoSingleton base. Its public fields are plain
    /// assignments made only by SetData, and nothing in this class clears them between rounds.
    /// </summary>
    public class UIJiesuanMgr : MonoSingleton<UIJiesuanMgr>
    {
        #region 数据结构
        /// <summary>
        /// Round result copied from the mode manager. For Run mode it comes from pdkGameWin, and
        /// IsWin reads its firstWinSeatId.
        /// </summary>
        public TableCallGameWin gameWinData;
        public TableInfo tableInfo;
        /// <summary>
        /// Holds the same dictionary reference as the mode manager, because assigning a reference
        /// type shares the object. Later changes made through the manager are therefore visible
        /// here.
        /// </summary>
        public Dictionary<int, TableSeat> tableseatDict;
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        /// <summary>
        /// Run mode writes -1 here, since that branch copies no such seat from its manager.
        /// </summary>
        public int dizhuSeatId;
        /// <summary>
        /// Only the double-landlord branch of SetData writes this field. In every other mode it
        /// keeps whatever value it held before.
        /// </summary>
        public int doubleDizhuSeatId;
        /// <summary>
        /// Run mode forces this to false. IsWin never reads this field and asks each mode's own
        /// objects instead.
        /// </summary>
        public bool selfIsWin;
        public bool _isWin;
        /// <summary>
        /// Starts true, and nothing in this class changes it.
        /// </summary>
        public bool shouldPlayPartnerVoice = true;
        #endregion

        #region 公用接口

        /// <summary>
        /// Fills the fields from the first mode whose table window is active, following the order
        /// of the else-if chain. If no listed window is active, every field keeps its previous
        /// value. The WuWangZha and double-landlord branches also accept their Guide table windows,
        /// which the other three methods do not check.
        /// </summary>
        public void SetData()
        {
            // Each branch reads the singleton Instance of one mode manager, so those managers must
            // already hold the finished round before this is called.
            if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                gameWinData = TiandilaiziManager.Instance.gameWinData;
                tableInfo = TiandilaiziManager.Instance.tableInfo;
                tableseatDict = TiandilaiziManager.Instance.tableseatDict;
                mySeatId = TiandilaiziManager.Instance.mySeatId;
                leftSeatId = TiandilaiziManager.Instance.leftSeatId;
                rightSeatId = TiandilaiziManager.Instance.rightSeatId;
                dizhuSeatId = TiandilaiziManager.Instance.dizhuSeatId;
                selfIsWin = TiandilaiziManager.Instance.selfIsWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                gameWinData = PaodekuaiManager.Instance.pdkGameWin;
                tableInfo = PaodekuaiManager.Instance.tableInfo;
                tableseatDict = PaodekuaiManager.Instance.tableseatDict;
                mySeatId = PaodekuaiManager.Instance.mySeatId;
                leftSeatId = PaodekuaiManager.Instance.leftSeatId;
                rightSeatId = PaodekuaiManager.Instance.rightSeatId;
                // Run mode has no such seat in the shown code, so the -1 marks it as absent. The
                // false below means the copied flag never reports a win here, and IsWin works it
                // out from the seat ids instead.
                dizhuSeatId = -1;
                selfIsWin = false;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                gameWinData = JingdianManager.Instance.gameWinData;
                tableInfo = JingdianManager.Instance.tableInfo;
                tableseatDict = JingdianManager.Instance.tableseatDict;
                mySeatId = JingdianManager.Instance.mySeatId;
                leftSeatId = JingdianManager.Instance.leftSeatId;
                rightSeatId = JingdianManager.Instance.rightSeatId;
                dizhuSeatId = JingdianManager.Instance.dizhuSeatId;
                selfIsWin = JingdianManager.Instance.selfIsWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                gameWinData = WuWangZhaManager.Instance.gameWinData;
                tableInfo = WuWangZhaManager.Instance.tableInfo;
                tableseatDict = WuWangZhaManager.Instance.tableseatDict;
                mySeatId = WuWangZhaManager.Instance.mySeatId;
                leftSeatId = WuWangZhaManager.Instance.leftSeatId;
                rightSeatId = WuWangZhaManager.Instance.rightSeatId;
                dizhuSeatId = WuWangZhaManager.Instance.dizhuSeatId;
                selfIsWin = WuWangZhaManager.Instance.selfIsWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                gameWinData = DLJingdianManager.Instance.gameWinData;
                tableInfo = DLJingdianManager.Instance.tableInfo;
                tableseatDict = DLJingdianManager.Instance.tableseatDict;
                mySeatId = DLJingdianManager.Instance.mySeatId;
                leftSeatId = DLJingdianManager.Instance.leftSeatId;
                rightSeatId = DLJingdianManager.Instance.rightSeatId;
                dizhuSeatId = DLJingdianManager.Instance.dizhuSeatId;
                // This is the only place doubleDizhuSeatId is assigned.
                doubleDizhuSeatId = DLJingdianManager.Instance.doubleDizhuSeatId;
                selfIsWin = DLJingdianManager.Instance.selfIsWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                gameWinData = MatchTableManager.Instance.gameWinData;
                tableInfo = MatchTableManager.Instance.tableInfo;
                tableseatDict = MatchTableManager.Instance.tableseatDict;
                mySeatId = MatchTableManager.Instance.mySeatId;
                leftSeatId = MatchTableManager.Instance.leftSeatId;
                rightSeatId = MatchTableManager.Instance.rightSeatId;
                dizhuSeatId = MatchTableManager.Instance.dizhuSeatId;
                selfIsWin = MatchTableManager.Instance.selfIsWin;
            }
            // fans match JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                gameWinData = FansMatchJDManager.Instance.gameWinData;
                tableInfo = FansMatchJDManager.Instance.tableInfo;
                tableseatDict = FansMatchJDManager.Instance.tableseatDict;
                mySeatId = FansMatchJDManager.Instance.mySeatId;
                leftSeatId = FansMatchJDManager.Instance.leftSeatId;
                rightSeatId = FansMatchJDManager.Instance.rightSeatId;
                dizhuSeatId = FansMatchJDManager.Instance.dizhuSeatId;
                selfIsWin = FansMatchJDManager.Instance.selfIsWin;
            }
            // go fast
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
            {
                // Both GoFast branches copy only the table and seat data. gameWinData, dizhuSeatId
                // and selfIsWin are not assigned, so they still hold values from an earlier call
                // for a different mode.
                tableInfo = GoFastManager.Instance.tableInfo;
                tableseatDict = GoFastManager.Instance.tableseatDict;
                mySeatId = GoFastManager.Instance.mySeatId;
                leftSeatId = GoFastManager.Instance.leftSeatId;
                rightSeatId = GoFastManager.Instance.rightSeatId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
            {
                tableInfo = GoFastChipManager.Instance.tableInfo;
                tableseatDict = GoFastChipManager.Instance.tableseatDict;
                mySeatId = GoFastChipManager.Instance.mySeatId;
                leftSeatId = GoFastChipManager.Instance.leftSeatId;
                rightSeatId = GoFastChipManager.Instance.rightSeatId;
            }

            // fans match 310 JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                // The order matters here because this window is tested after the plain fans-match
                // window. If both were active, the branch above would win.
                gameWinData = FansMatchJDManager310.Instance.gameWinData;
                tableInfo = FansMatchJDManager310.Instance.tableInfo;
                tableseatDict = FansMatchJDManager310.Instance.tableseatDict;
                mySeatId = FansMatchJDManager310.Instance.mySeatId;
                leftSeatId = FansMatchJDManager310.Instance.leftSeatId;
                rightSeatId = FansMatchJDManager310.Instance.rightSeatId;
                dizhuSeatId = FansMatchJDManager310.Instance.dizhuSeatId;
                selfIsWin = FansMatchJDManager310.Instance.selfIsWin;
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                gameWinData = LWDManager.Instance.gameWinData;
                tableInfo = LWDManager.Instance.tableInfo;
                tableseatDict = LWDManager.Instance.tableseatDict;
                mySeatId = LWDManager.Instance.mySeatId;
                leftSeatId = LWDManager.Instance.leftSeatId;
                rightSeatId = LWDManager.Instance.rightSeatId;
                dizhuSeatId = LWDManager.Instance.dizhuSeatId;
                selfIsWin = LWDManager.Instance.selfIsWin;
            }
        }

        public bool IsWin()
        {
            // Decides the local player's win from the active window. Most modes delegate to an
            // isWin flag on that mode's own singleton, so the result follows that object rather
            // than the fields copied by SetData.
            if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                return TDLZJiesuanMgr.Instance.isWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                // Uses the fields filled by SetData. If SetData has not run while this window was
                // active, gameWinData may be null or left from another mode. For example, if
                // mySeatId is 2 and firstWinSeatId is 2, this returns true, and any other
                // firstWinSeatId returns false.
                return mySeatId == gameWinData.firstWinSeatId;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                return JDJiesuanMgr.Instance.isWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                return WuWangZhaJiesuanMgr.Instance.isWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                // Double-landlord mode reads the manager's selfIsWin directly, not an isWin flag
                // on a separate object.
                return DLJingdianManager.Instance.selfIsWin;
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                return MatchJiesuanManager.Instance.isWin;
            }
            // fans match JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                return FansMatchJDJiesuanMgr.Instance.isWin;
            }

            // fans match 310 JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                return FansMatchJDJiesuanMgr310.Instance.isWin;
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                return LWDJiesuanMgr.Instance.isWin;
            }
            // Reached when none of the listed windows is active. This includes both GoFast
            // windows, and the Guide table windows when their non-guide counterparts are not
            // active.
            return false;
        }

        /// <summary>
        /// Returns the head-frame item worn at a seat. The mode manager first turns seatId into a
        /// seat position, and DecorationMgr then looks up the HeadFrame entry for that position.
        /// The caller passes the same seat id that the mode manager uses.
        /// </summary>
        public WoreItemData GetWoreItemData(int seatId)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                // The conversion must go through the active mode's manager, because each manager
                // maps seat ids to positions with its own SeatIdToIntSeatPosition.
                return DecorationMgr.Instance.GetWoreItemData(TiandilaiziManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                return DecorationMgr.Instance.GetWoreItemData(PaodekuaiManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                return DecorationMgr.Instance.GetWoreItemData(JingdianManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                return DecorationMgr.Instance.GetWoreItemData(WuWangZhaManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                return DecorationMgr.Instance.GetWoreItemData(DLJingdianManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                return DecorationMgr.Instance.GetWoreItemData(MatchTableManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            // fans match JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                return DecorationMgr.Instance.GetWoreItemData(FansMatchJDManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            // fans match 310 JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                return DecorationMgr.Instance.GetWoreItemData(FansMatchJDManager310.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                return DecorationMgr.Instance.GetWoreItemData(LWDManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
            }
            // Returns null when no listed window is active, which includes both GoFast windows and
            // the Guide windows, so callers must handle a missing item.
            return null;
        }

        /// <summary>
        /// Follows the same window dispatch and seat-position conversion as GetWoreItemData, but
        /// asks DecorationMgr for the Pendant entry instead of HeadFrame. Keep the window list in
        /// the two methods the same, or a mode will return a head frame but no pendant.
        /// </summary>
        public WoreItemData GetGuajianItemData(int seatId)
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                return DecorationMgr.Instance.GetWoreItemData(TiandilaiziManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                return DecorationMgr.Instance.GetWoreItemData(PaodekuaiManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
            {
                return DecorationMgr.Instance.GetWoreItemData(JingdianManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                return DecorationMgr.Instance.GetWoreItemData(WuWangZhaManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                return DecorationMgr.Instance.GetWoreItemData(DLJingdianManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                return DecorationMgr.Instance.GetWoreItemData(MatchTableManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            // fans match JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                return DecorationMgr.Instance.GetWoreItemData(FansMatchJDManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            // fans match 310 JD
            else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                return DecorationMgr.Instance.GetWoreItemData(FansMatchJDManager310.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                return DecorationMgr.Instance.GetWoreItemData(LWDManager.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
            }
            // Returns null in the same cases as GetWoreItemData, namely when no matching table
            // window is active.
            return null;
        }

        #endregion
    }
}
