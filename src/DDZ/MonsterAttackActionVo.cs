/*
 * Request payload that adds a single integer attack count to BaseSendActionVo.
 */
namespace DDZ
{
    public class MonsterAttackActionVo : BaseSendActionVo
    {
        public int attackCount { get; set; }
    }
}
