/*
 * Read package whose result carries a round-flow table keyed by string and a long totalDeltaChip.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class TableCallDarkCardRoundFlowPackage : BaseNetReadPackage
    {
        public TableCallDarkCardRoundFlowResult result { get; set; }
    }

    public class TableCallDarkCardRoundFlowResult : BaseNetReadPackage
    {
        public string action { get; set; }

        public int userId { get; set; }

        public int gameId { get; set; }

        /// <summary>
        /// Each key maps to rows of string cells, stored as a list of string lists.
        /// </summary>
        public Dictionary<string, List<List<string>>> roundFlow { get; set; }

        public long totalDeltaChip { get; set; }
    }
}
