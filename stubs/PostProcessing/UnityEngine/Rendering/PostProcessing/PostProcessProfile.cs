// Stand-in for Post Processing v2's PostProcessProfile: the effect settings of a profile; a missing effect reads null.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings
        {
            T s = CreateInstance<T>();
            settings.Add(s);
            return s;
        }
        public PostProcessEffectSettings AddSettings(PostProcessEffectSettings effect) { settings.Add(effect); return effect; }
        public void RemoveSettings<T>() where T : PostProcessEffectSettings => settings.RemoveAll(s => s is T);
        public bool HasSettings<T>() where T : PostProcessEffectSettings => settings.Exists(s => s is T);
        public T GetSetting<T>() where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings s in settings) if (s is T t) return t;
            return null;
        }
        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            outSetting = GetSetting<T>();
            return outSetting != null;
        }
        internal PostProcessProfile Clone()
        {
            var copy = CreateInstance<PostProcessProfile>();
            copy.settings.AddRange(settings);
            return copy;
        }
    }
}
