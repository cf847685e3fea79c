/*
 * Declares an empty marker component and two delegate signatures, one for string callbacks and one
 * for pointer-event callbacks.
 */
using UnityEngine;

namespace DDZ.GalsavikRichText
{
    /// <summary>
    /// 作更换精灵的资源标识
    /// </summary>
    public class GalsavikAssetIdentify : MonoBehaviour
    {
    }

    /// <summary>
    /// 动作触发UI事件的param参数需要是void类型的
    /// </summary>
    public class GalsavikDelegateUtil
    {
        public delegate void StringDelegate(string arg);

        /// <summary>
        /// eventData defaults to null, so invokers may pass only the GameObject.
        /// </summary>
        public delegate void VoidDelegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData = null);
    }
}
