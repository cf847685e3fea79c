using DDZ;

namespace DDZ
{
    /// <summary>
    /// Adds nothing; behaviour is entirely that of LobbyEnterBtn.
    /// </summary>
    public class LobbyEnterBtnBuyunew : LobbyEnterBtn
    {
        
    }
}
