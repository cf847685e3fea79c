/*
 * RedPointQueryRedPointStatePackage carries a QueryRedPointStateResult with user and game ids, a
 * states list of StatesItem and a drawerRedPoint list of strings.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class RedPointQueryRedPointStatePackage : BaseNetReadPackage
    {
        public QueryRedPointStateResult result { get; set; }
    }

    public class QueryRedPointStateResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public List<StatesItem> states { get; set; }
        public List<string> drawerRedPoint { get; set; }
    }
}
