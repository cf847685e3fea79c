using cs_hall_data_send;
using DDZ.UI;
using EvmeTia;
using Active;

namespace DDZ
{
    /// <summary>
    /// Singleton with no members of its own.
    /// </summary>
    public class CriticalCoinMgr : MonoSingleton<CriticalCoinMgr>
    {
        
    }
}
