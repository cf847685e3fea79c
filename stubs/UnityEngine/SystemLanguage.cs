// Stand-in for UnityEngine.SystemLanguage (the values the code names).
namespace UnityEngine
{
    public enum SystemLanguage { ChineseSimplified = 40 }
}
