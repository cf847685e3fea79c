// Stand-in for UnityEngine.Shader: a shader by name, and the global values set on all shaders.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<int, object> globals = new Dictionary<int, object>();

        /// <summary>
        /// Always gives a new shader, even for an unknown name, unlike Unity, which returns null.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
                return id;
            }
        }
        internal static string NameOf(int id) { lock (ids) foreach (var p in ids) if (p.Value == id) return p.Key; return id.ToString(); }

        public bool isSupported => true;
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        public static void SetGlobalVector(string name, Vector4 value) => globals[PropertyToID(name)] = value;
    }
}
