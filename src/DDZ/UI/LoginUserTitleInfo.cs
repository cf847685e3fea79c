/*
 * Title and medal data from login; freshTag and needRefresh are typed object, so readers must
 * check their runtime types.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class LoginUserTitleInfo
    {
        public int title { get; set; }
        public int medals { get; set; }
        public object freshTag { get; set; }
        public int totalMedals { get; set; }
        public object needRefresh { get; set; }
        public string seasonEndTime { get; set; }
        //新手引导提示信息
        public List<string> freshmanTips { get; set; }
    }
}
