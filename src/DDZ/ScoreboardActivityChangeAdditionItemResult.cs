/*
 * Reply shape for scoreboardActivity_changeAdditionItem. MastersTournamentMgr treats it as success
 * only when errcode is 0 and the nested result.code is also 0.
 */
namespace DDZ
{
    public class ScoreboardActivityChangeAdditionItemResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ScoreboardActivityChangeAdditionItem result { get; set; }
    }

    public class ScoreboardActivityChangeAdditionItem
    {
        public int code { get; set; }
    }
}
