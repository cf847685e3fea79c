// Stand-in for Post Processing v2's PostProcessProfile: the effect settings of a profile; a missing effect reads null.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
        public T GetSetting<T>() where T : PostProcessEffectSettings
        {
            foreach (PostProcessEffectSettings s in settings) if (s is T t) return t;
            return null;
        }
    }
}
