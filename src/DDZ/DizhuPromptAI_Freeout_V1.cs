namespace DDZ
{
    /// <summary>
    /// The free-play prompt AI slot of CardTipsTransfer; free-play hints go through AIMgr.
    /// </summary>
    public class DizhuPromptAI_Freeout_V1
    {
    }
}
