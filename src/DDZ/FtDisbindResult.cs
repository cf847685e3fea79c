/*
 * Shapes the disbind reply: table ids, ftId, and two nested lists of round entries. Each entry
 * gives a base value, base cards, user ids and one win/loss line per player, including a cards
 * record.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FtDisbindWinlosesItem
    {
        public int delta { get; set; }
        public int multi { get; set; }
        public int score { get; set; }
        public bool isDizhu { get; set; }
        public string nickname { get; set; }
        public string avatar { get; set; }
        public List<List<int>> cardsRecord { get; set; }
    }
    
    public class FtDisbindRoundResultsItemItem
    {
        /// <summary>
        /// The @ prefix lets the C# keyword base serve as the property name base.
        /// </summary>
        public int @base { get; set; }
        public List<int> baseCards { get; set; }
        public List<int> userIds { get; set; }
        public List<FtDisbindWinlosesItem> winloses { get; set; }
    }
    
    public class FtDisbindResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        public string ftId { get; set; }
        /// <summary>
        /// results and roundResults are both lists of lists here, whereas in FtGameWinResult
        /// results is a flat list.
        /// </summary>
        public List<List<FtDisbindRoundResultsItemItem>> results { get; set; }
        public List<List<FtDisbindRoundResultsItemItem>> roundResults { get; set; }
    }
}
