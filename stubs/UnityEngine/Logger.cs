// Stand-in for UnityEngine.Logger.
namespace UnityEngine
{
    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }
}
