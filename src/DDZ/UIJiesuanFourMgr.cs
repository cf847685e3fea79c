/*
 * Gives result screens one place to read a finished hand's data, whichever table mode is on
 * screen. Each method probes DDZUIMgr for an active table window in a fixed order and reads that
 * mode's manager. SetData copies win data, table info, the seat map and seat ids into public
 * fields, so it has to run before callers read them. IsWin and the two decoration lookups query on
 * every call instead of caching. The lookups convert a seat id to the mode's seat position before
 * asking DecorationMgr for the worn head frame or pendant.
 */
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class UIJiesuanFourMgr : MonoSingleton<UIJiesuanFourMgr>
{
    /// <summary>
    /// Filled only by SetData from the active mode's manager; until then these hold defaults or the
    /// previous hand's values.
    /// </summary>
    public TableCallGameWin gameWinData;
    public TableInfo tableInfo;
    public Dictionary<int, TableSeat> tableseatDict;
    /// <summary>
    /// Raw seat ids as the mode manager stores them; seat positions are derived only inside the
    /// decoration lookups.
    /// </summary>
    public int mySeatId;
    public int leftSeatId;
    public int rightSeatId;
    public int oppositeSeatId;
    public int dizhuSeatId;
    public bool selfIsWin;

    /// <summary>
    /// The first active window wins, in order: BigBang, GDY, TALVARIO, GDY_XL, GoFastChip. If none is
    /// active, the fields keep their previous values.
    /// </summary>
    public void SetData()
    {
        if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
        {
            gameWinData = MonoSingleton<DDZBigBangManager>.Instance.gameWinData;
            tableInfo = MonoSingleton<DDZBigBangManager>.Instance.tableInfo;
            tableseatDict = MonoSingleton<DDZBigBangManager>.Instance.tableseatDict;
            mySeatId = MonoSingleton<DDZBigBangManager>.Instance.mySeatId;
            leftSeatId = MonoSingleton<DDZBigBangManager>.Instance.leftSeatId;
            oppositeSeatId = MonoSingleton<DDZBigBangManager>.Instance.oppositeSeatId;
            rightSeatId = MonoSingleton<DDZBigBangManager>.Instance.rightSeatId;
            dizhuSeatId = MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
            selfIsWin = MonoSingleton<DDZBigBangManager>.Instance.selfIsWin;
        }

        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>() ||
                 DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>())
        {
            // Guide GDY tables share GDYManager with the normal GDY table, so both read the same
            // data.
            gameWinData = MonoSingleton<GDYManager>.Instance.gameWinData;
            tableInfo = MonoSingleton<GDYManager>.Instance.tableInfo;
            tableseatDict = MonoSingleton<GDYManager>.Instance.tableseatDict;
            mySeatId = MonoSingleton<GDYManager>.Instance.mySeatId;
            leftSeatId = MonoSingleton<GDYManager>.Instance.leftSeatId;
            oppositeSeatId = MonoSingleton<GDYManager>.Instance.oppositeSeatId;
            rightSeatId = MonoSingleton<GDYManager>.Instance.rightSeatId;
            dizhuSeatId = MonoSingleton<GDYManager>.Instance.dizhuSeatId;
            selfIsWin = MonoSingleton<GDYManager>.Instance.selfIsWin;
        }

        else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableTALVARIO>())
        {
            // The guide TALVARIO table likewise reads from TALVARIOManager.
            gameWinData = MonoSingleton<TALVARIOManager>.Instance.gameWinData;
            tableInfo = MonoSingleton<TALVARIOManager>.Instance.tableInfo;
            tableseatDict = MonoSingleton<TALVARIOManager>.Instance.tableseatDict;
            mySeatId = MonoSingleton<TALVARIOManager>.Instance.mySeatId;
            leftSeatId = MonoSingleton<TALVARIOManager>.Instance.leftSeatId;
            oppositeSeatId = MonoSingleton<TALVARIOManager>.Instance.oppositeSeatId;
            rightSeatId = MonoSingleton<TALVARIOManager>.Instance.rightSeatId;
            dizhuSeatId = MonoSingleton<TALVARIOManager>.Instance.dizhuSeatId;
            selfIsWin = MonoSingleton<TALVARIOManager>.Instance.selfIsWin;
        }

        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() ||
                 DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
        {
            gameWinData = MonoSingleton<GDYManager_XL>.Instance.gameWinData;
            tableInfo = MonoSingleton<GDYManager_XL>.Instance.tableInfo;
            tableseatDict = MonoSingleton<GDYManager_XL>.Instance.tableseatDict;
            mySeatId = MonoSingleton<GDYManager_XL>.Instance.mySeatId;
            leftSeatId = MonoSingleton<GDYManager_XL>.Instance.leftSeatId;
            oppositeSeatId = MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId;
            rightSeatId = MonoSingleton<GDYManager_XL>.Instance.rightSeatId;
            dizhuSeatId = MonoSingleton<GDYManager_XL>.Instance.dizhuSeatId;
            selfIsWin = MonoSingleton<GDYManager_XL>.Instance.selfIsWin;
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
        {
            // This branch sets neither dizhuSeatId nor selfIsWin, so those two keep whatever an
            // earlier SetData left in them.
            gameWinData = MonoSingleton<GoFastChipManager>.Instance.gameWinData;
            tableInfo = MonoSingleton<GoFastChipManager>.Instance.tableInfo;
            tableseatDict = MonoSingleton<GoFastChipManager>.Instance.tableseatDict;
            mySeatId = MonoSingleton<GoFastChipManager>.Instance.mySeatId;
            leftSeatId = MonoSingleton<GoFastChipManager>.Instance.leftSeatId;
            oppositeSeatId = MonoSingleton<GoFastChipManager>.Instance.oppositeSeatId;
            rightSeatId = MonoSingleton<GoFastChipManager>.Instance.rightSeatId;
        }

    }
    public bool IsWin()
    {
        // Reads each mode's JiesuanMgr singleton, not the fields SetData fills. Guide tables and
        // GoFastChip are not tested, so they return false.
        if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
        {
            return DDZBigBangJiesuanMgr.Instance.isWin;
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
        {
            return GDYJiesuanMgr.Instance.isWin;
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
        {
            return TALVARIOJiesuanMgr.Instance.isWin;
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
        {
            return GDYJiesuanMgr_XL.Instance.isWin;
        }

        return false;
    }
    public WoreItemData GetWoreItemData(int seatId)
    {
        if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
        {
            // Example: at a GDY table, the result is
            // DecorationMgr.GetWoreItemData(GDYManager.SeatIdToIntSeatPosition(seatId),
            // HeadFrame); each branch swaps in its own manager's conversion.
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
            MonoSingleton<DDZBigBangManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>() ||
                 DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>() || DDZUIMgr.Instance.GetWindowActive<GuideUITableTALVARIO>())
        {
            return  Singleton<DecorationMgr>.Instance.GetWoreItemData(
                      MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>() ||
                 DDZUIMgr.Instance.GetWindowActive<GuideUITableGDY_XL>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<GDYManager_XL>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>() || DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
        {
            // DarkCard is covered only by the two decoration lookups, not by SetData or IsWin.
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.HeadFrame);
        }

        // Null when no listed table window is active, so callers must handle a missing head frame.
        return null;
    }

    public WoreItemData GetGuajianItemData(int seatId)
    {
        if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
        {
            // Same probe order as GetWoreItemData but for Pendant. Guide table windows are not
            // tested here, so a guide table gets null for the pendant while its head frame lookup
            // succeeds.
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
            MonoSingleton<DDZBigBangManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<GDYManager_XL>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<GoFastChipManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
        }
        else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
        {
            return Singleton<DecorationMgr>.Instance.GetWoreItemData(
                MonoSingleton<DarkCardManager>.Instance.SeatIdToIntSeatPosition(seatId), DecorationType.Pendant);
        }

        // Null when no listed window is active, including the guide tables.
        return null;
    }
}
}
