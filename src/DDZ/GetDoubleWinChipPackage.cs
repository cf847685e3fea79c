/*
 * Holds the double-win chip reply: GetDoubleWinChipPackage wraps GetDoubleWinChipVo with a code
 * and a reward list.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class GetDoubleWinChipPackage : BaseNetReadPackage
    {
        public GetDoubleWinChipVo result { get; set; }

    }

    public class GetDoubleWinChipVo
    {
        public int code { get; set; }   //0成功，1失败
        /// <summary>
        /// Singular name but a List; may be empty or null on failure.
        /// </summary>
        public List<Reward> reward { get; set; }
    }
}
