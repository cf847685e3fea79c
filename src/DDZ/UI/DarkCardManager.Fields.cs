/*
 * Holds the dark-card manager's shared table state: table and seat data, bankruptcy info, per-seat
 * health points, score rows and chip totals, which the other partial part reads and resets.
 */
using DDZ.Bridge;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace DDZ.UI
{
    public partial class DarkCardManager : MonoSingleton<DarkCardManager>
    {
        /// <summary>
        /// 暗牌牌桌
        /// </summary>
        public DDZ.Table.TableInfo tableInfo;


        public DarkCardBankruptInfo bankruptInfo;

        /// <summary>
        /// 是否暗牌傲视探星局
        /// </summary>
        public bool _isDarkCardStarRoom;
        /// <summary>
        /// Four entries, one per seat; ResetInfo rebuilds it as four zeros.
        /// </summary>
        public List<int> preHealthPoints = new List<int>() { 0, 0, 0, 0 };

        public bool canShowDesignationAni = true;

        /// <summary>
        /// Each inner list is one score record row; scoreRecordsLength counts the rows and reads 0
        /// while this is null.
        /// </summary>
        public List<List<string>> scoreString;

        public long totalDeltaChip; //累计佣金+累计超级贡献


        public int currentSeatID;//显示DesignationVipWnd跟EffectShow的座位号

        public DDZ.Table.TableSeat showSeatInfo;

        public Dictionary<int, DDZ.Table.TableSeat> tableseatDict = new Dictionary<int, DDZ.Table.TableSeat>();

        public Dictionary<int, int> tableUserIdDict = new Dictionary<int, int>();

    }
}
