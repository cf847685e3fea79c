/*
 * Two boolean flags, both explicitly starting false, grouped in one mutable holder.
 */
using DDZ.UI;

namespace DDZ
{
    public class BankruptChipState
    {
        public bool haveStartupFund { get; set; } = false;
        public bool bankruptWindow { get; set; } = false;
    }
}
