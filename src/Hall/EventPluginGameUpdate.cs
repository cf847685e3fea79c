/*
 * Empty event type that OnGameData sends after the plugin game list is refreshed.
 */
namespace Hall
{
    public class EventPluginGameUpdate
    {
        
    }

}
