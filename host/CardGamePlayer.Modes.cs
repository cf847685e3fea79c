// The card-games player at the landlord tables of every mode (see CardGamePlayer.cs): each table plays with the
// classic table's buttons under its own window, its own cards and manager, to its own settlement window.
using System;
using System.Linq;
using System.Reflection;
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace Host
{
    public partial class CardGamePlayer
    {
        /// <summary>The landlord tables, each with its manager.</summary>
        static readonly (Type Table, Type Manager)[] LandlordTables =
        {
            (typeof(UITableJD), typeof(JingdianManager)), (typeof(UITableWuWangZha), typeof(WuWangZhaManager)),
            (typeof(UITableJD_DoubleLandlord), typeof(DLJingdianManager)), (typeof(UITableErdou), typeof(ErDouManager)),
            (typeof(UITableTDLZ), typeof(TiandilaiziManager)), (typeof(UITableNormal4), typeof(Normal4Manager)),
            (typeof(UITableLongWangDou), typeof(LWDManager)), (typeof(UITableBigBang), typeof(DDZBigBangManager)),
        };

        /// <summary>Their settlement windows.</summary>
        static readonly Type[] LandlordSettlements =
        {
            typeof(UIJiesuanJD), typeof(UIJiesuanWuWangZha), typeof(UIJiesuanDLJD), typeof(UIJiesuanErDou),
            typeof(UIJiesuanTDLZ), typeof(UIJiesuanLWD), typeof(UIJiesuanBigbang), typeof(UIJiesuanNormal4),
        };

        /// <summary>The first of the windows that is open, or null.</summary>
        static Transform OpenOf(DDZUIMgr ui, Type[] windows) =>
            windows.Where(ui.GetWindowActive).Select(window => ((Component)typeof(DDZUIMgr).GetMethod(nameof(DDZUIMgr.GetWindowView))
                .MakeGenericMethod(window).Invoke(ui, null)).transform).FirstOrDefault();

        /// <summary>The player's cards at the table (each table has its own card kind).</summary>
        static dynamic[] HandCards(Transform table) =>
            table.GetComponentsInChildren<MonoBehaviour>().Where(card => card.GetType().Name.EndsWith("CardEndgameClickable")).ToArray<dynamic>();

        /// <summary>The chips the open table shows at the player's seat, or null.</summary>
        static long? MyChips(DDZUIMgr ui)
        {
            var (_, managerType) = LandlordTables.FirstOrDefault(table => ui.GetWindowActive(table.Table));
            if (managerType == null) return null;
            dynamic manager = managerType.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
            object info = manager.tableInfo;
            dynamic seat = info.GetType().GetProperty("seat" + manager.mySeatId).GetValue(info);
            return seat.buyinChip;
        }
    }
}
