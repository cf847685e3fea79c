// Stand-in for UnityEngine.Material: a shader and the property values set on it, read back as they were set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var p in source.values) values[p.Key] = p.Value;
            keywords.UnionWith(source.keywords);
            renderQueue = source.renderQueue;
        }
        internal Material() : this(Shader.Find("Standard")) { }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        readonly HashSet<string> disabledPasses = new HashSet<string>();
        public void SetShaderPassEnabled(string passName, bool enabled) { if (enabled) disabledPasses.Remove(passName); else disabledPasses.Add(passName); }

        T Get<T>(string key, T fallback) => values.TryGetValue(key, out object v) && v is T t ? t : fallback;
        /// <summary>
        /// Always true in this stub; Unity returns true only when the material's shader declares
        /// the property.
        /// </summary>
        public bool HasProperty(int id) => true;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetFloat(int id, float value) => values[Shader.NameOf(id)] = value;
        public float GetFloat(string name) => Get(name, 0f);
        public void SetInt(string name, int value) => values[name] = (float)value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => Get(name, Color.white);
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public void SetTexture(int id, Texture value) => values[Shader.NameOf(id)] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTextureOffset(string name, Vector2 value) => values[name + "_ST_offset"] = value;
        public void SetTextureScale(string name, Vector2 value) => values[name + "_ST_scale"] = value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }
}
