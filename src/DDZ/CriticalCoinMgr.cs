/*
 * Declares an empty singleton manager with no fields or methods.
 */
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    public class CriticalCoinMgr : MonoSingleton<CriticalCoinMgr>
    {
        
    }
}
