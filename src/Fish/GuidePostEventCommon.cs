/*
 * Passes pointer clicks through a UI overlay. When this component gets a click, it raycasts
 * everything under the pointer and re-sends the click to each hit object except the one the event
 * system already picked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace Fish
{
    /// <summary>
    /// 穿透事件组件
    /// </summary>
    public class GuidePostEventCommon : MonoBehaviour,IPointerClickHandler
    {
        /// <summary>
        /// 实现IPointerClickHandler接口
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerClick(PointerEventData eventData)
        {
            PassEvent(eventData, ExecuteEvents.pointerClickHandler);
        }

        public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
        {
            List<RaycastResult> results = new List<RaycastResult>(); EventSystem.current.RaycastAll(data, results); GameObject current = data.pointerCurrentRaycast.gameObject; for (int i = 0; i < results.Count; i++)
            {
                // Skipping the picked object keeps it from receiving the same click a second time.
                if (current != results[i].gameObject)
                {
                    ExecuteEvents.Execute(results[i].gameObject, data, function);
                }
            }
        }

    }
}
