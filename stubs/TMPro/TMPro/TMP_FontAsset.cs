// Stand-in for TextMeshPro's TMP_FontAsset.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
        public Material material;
    }
}
