namespace DDZ
{
    /// <summary>
    /// Card types of the tiandi laizi table's last play (TiandilaiziManager.topCardTypeId) that
    /// TDLZAIHelp builds its hints for.
    /// </summary>
    public enum TYPE
    {
        TDLZTWOPAIR2,
        TDLZSINGLE,
        TDLZPAIR,
        TDLZTRIPLE,
        TDLZTRIPLEONE,
        TDLZTRIPLEPAIR,
        TDLZSTRAIGHTS1,
        TDLZSTRAIGHTS2,
        TDLZSTRAIGHTS3,
        TDLZFOURONE,
        TDLZBOMB,
        TDLZFOURTWOSINGLE,
        TDLZFOURTWOPAIR,
        TDLZKINGBOMB,
    }
}
