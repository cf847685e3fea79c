// Stand-in for UnityEngine.AudioListener: the component that hears a scene's audio.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
