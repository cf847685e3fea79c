/*
 * NewerSigninInfoRewardPackage carries a NewerSigninInfoRewardResult with a code, an info string
 * and a rewardList of NewerSigninInfoRewardItemResult entries holding count, desc, itemId and pic.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class NewerSigninInfoRewardPackage : BaseNetReadPackage
    {
        public NewerSigninInfoRewardResult result { get; set; }
    }

    public class NewerSigninInfoRewardResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int code { get; set; }//0领取成功   1进入房间成功-但是当前充能状态没有补领机会   2领取失败
        public string info { get; set; }
        public List<NewerSigninInfoRewardItemResult> rewardList { get; set; }
    }

    public class NewerSigninInfoRewardItemResult
    {
        /// <summary>
        /// count here is an int, while NewerSigninInfoItem stores its count as a long.
        /// </summary>
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }
}
