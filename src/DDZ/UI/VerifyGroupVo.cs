/*
 * Data for a new-player verification popup: a description, a group id, rewards and a showType.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    //新人验证弹窗
    public class VerifyGroupVo
    {
        public string desc { get; set; }
        public int groupId { get; set; }
        public List<Reward> rewards { get; set; }
        public int showType { get; set; }
    }
}
