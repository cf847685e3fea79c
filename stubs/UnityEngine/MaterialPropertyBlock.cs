// Stand-in for UnityEngine.MaterialPropertyBlock: per-renderer property values.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal void CopyFrom(MaterialPropertyBlock other) { values.Clear(); foreach (var p in other.values) values[p.Key] = p.Value; }
        public void Clear() => values.Clear();
        public void SetInt(int id, int value) => values[Shader.NameOf(id)] = (float)value;
        public void SetColor(string name, Color value) => values[name] = value;
        public void SetVector(int id, Vector4 value) => values[Shader.NameOf(id)] = value;
    }
}
