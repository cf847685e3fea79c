/*
 * Marker component with an empty Start, allowed once per object and needing a RectTransform.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 语言本地化挂载组件
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class UILanguageLocalizeText : MonoBehaviour
    {
        public void Start()
        {
        }
    }
}
