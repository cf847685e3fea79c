/*
 * Holds two integer timestamps, endTimeStamp and severTimeStamp.
 */
using System.CodeDom;

namespace DDZ
{
    public class ChargeRebateLeftTime
    {
        public int endTimeStamp;
        public int severTimeStamp;
    }
}
