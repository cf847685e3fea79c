// Stand-in for UnityEngine.MaterialPropertyBlock: per-renderer property values.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal void CopyFrom(MaterialPropertyBlock other) { values.Clear(); foreach (var p in other.values) values[p.Key] = p.Value; }
        public bool isEmpty => values.Count == 0;
        public void Clear() => values.Clear();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetFloat(int id, float value) => values[Shader.NameOf(id)] = value;
        public void SetInt(string name, int value) => values[name] = (float)value;
        public void SetInt(int id, int value) => values[Shader.NameOf(id)] = (float)value;
        public void SetColor(string name, Color value) => values[name] = value;
        public void SetColor(int id, Color value) => values[Shader.NameOf(id)] = value;
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public void SetVector(int id, Vector4 value) => values[Shader.NameOf(id)] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public Color GetColor(string name) => values.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
    }
}
