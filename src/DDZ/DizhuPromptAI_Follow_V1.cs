namespace DDZ
{
    /// <summary>
    /// The follow prompt AI slot of CardTipsTransfer; follow hints go through AIMgr.
    /// </summary>
    public class DizhuPromptAI_Follow_V1
    {
    }
}
