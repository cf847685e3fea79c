// Stand-in for UnityEngine.AudioClip: a clip's name and length; no sound is decoded.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] data = Array.Empty<float>();
        /// <summary>
        /// A clip not made by Create reports a fixed one-second length.
        /// </summary>
        public float length { get; private set; } = 1f;
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip
            {
                name = name, samples = lengthSamples, channels = channels, frequency = frequency,
                length = frequency > 0 ? (float)lengthSamples / frequency : 0f, data = new float[lengthSamples * channels]
            };
    }
}
