using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Plain per-seat result holder with no validation; unset fields stay zero.
    /// </summary>
    public class SitForRank
    {

        //Ǯ,s64 ,∫√ ∆œ–±ary
        public long deltaChipCount;

        //œ‘ æ–≈œ¢µƒ‘ÀÀ„À˜“˝
        public int showInfoIndex;
        //œ‘ æ–≈œ¢«ÏŒªid
        public int showInfoSeatId;

        //≈≈√˚µ⁄º∏
        public int rank;
    }

}
