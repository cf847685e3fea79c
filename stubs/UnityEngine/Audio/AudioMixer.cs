// Stand-in for UnityEngine.Audio.AudioMixer: exposed parameters kept as set.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}
