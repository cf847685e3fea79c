// Stand-in for FMODUnity.RuntimeManager: loads and unloads sound banks by name and makes event instances.
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        static readonly HashSet<string> loadedBanks = new HashSet<string>();

        public static void LoadBank(TextAsset asset, bool loadSamples = false) => loadedBanks.Add(asset.name);
        public static void UnloadBank(string bankName) => loadedBanks.Remove(bankName);
        public static EventInstance CreateInstance(string path) => new EventInstance(path);
    }
}
