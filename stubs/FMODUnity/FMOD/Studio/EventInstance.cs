// Stand-in for FMOD.Studio.EventInstance: a playing instance of a sound event. It keeps the state the game sets
// and reads back (playing, paused, volume, parameters); no sound is made.
using System.Collections.Generic;

namespace FMOD.Studio
{
    public struct EventInstance
    {
        sealed class State
        {
            public string path;
            public bool playing, paused, released;
            public float volume = 1f;
            public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        }

        State state;

        internal EventInstance(string path) { state = new State { path = path }; }

        public bool isValid() => state != null && !state.released;
        public void start() { if (isValid()) state.playing = true; }
        public void stop() { if (isValid()) state.playing = false; }
        public void setPaused(bool paused) { if (isValid()) state.paused = paused; }
        public bool isPlaying() => isValid() && state.playing && !state.paused;
        public void setVolume(float volume) { if (isValid()) state.volume = volume; }
        public void setParameterByName(string name, float value) { if (isValid()) state.parameters[name] = value; }
        public void release() { if (state != null) state.released = true; }
    }
}
