/*
 * Request parameters for the Doushen return actions; each names a subjectId, and the single-reward
 * request also gives a level.
 */
namespace DDZ
{
    public class DoushenReturnBaseInfoActionVo : BaseSendActionVo
    {
        public string subjectId { get; set; }
    }

    public class DoushenReturnGetSingleRewardActionVo : BaseSendActionVo
    {
        public string subjectId { get; set; }
        public int level { get; set; }
    }

    public class DoushenReturnGetAllRewardActionVo : BaseSendActionVo
    {
        public string subjectId { get; set; }
    }
}
