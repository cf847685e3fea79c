/*
 * Event object that carries a single TCPEvent value in type.
 */
namespace Core
{
    public class TCPConnectionEvent
    {
        public TCPEvent type;
    }
}
