/*
 * Holds one shared PushWindowItem, EndGameItem, for other code to set and read.
 */
namespace DDZ
{
    public class EndGameMatchActMgr : MonoSingleton<EndGameMatchActMgr>
    {
        public  PushWindowItem EndGameItem { get; set; }
    }
}
