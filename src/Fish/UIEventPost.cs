/*
 * Forwards a click on this object to every other object under the pointer, so it does not block
 * the UI beneath it. When the click reaches this object itself and a module object is assigned, it
 * raises the guide-click event with that module's name and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Fish
{
    public class UIEventPost : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private GameObject _moduleObj;
        
        public void Start()
        {
            
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            PassEvent<IPointerClickHandler>(eventData, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// 透传点击事件
        /// </summary>
        /// <param name="data"></param>
        /// <param name="function"></param>
        /// <typeparam name="T"></typeparam>
        public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
            where T : IEventSystemHandler
        {
            var isPassActionFlag = false;
            List<RaycastResult> results = new List<RaycastResult>();
            // RaycastAll returns every hit at the pointer, including this object; only hits other
            // than the current raycast target receive the forwarded handler.
            EventSystem.current.RaycastAll(data, results);
            GameObject current = data.pointerCurrentRaycast.gameObject;
            for (int i = 0; i < results.Count; i++)
            {
                if (current != results[i].gameObject)
                {
                    ExecuteEvents.Execute(results[i].gameObject, data, function);
                }
                else
                {
                    if (!isPassActionFlag && _moduleObj != null)
                    {
                        // The flag limits the event and the destroy to once per click even if the
                        // current object appears in several results. Destroy is deferred, so the
                        // loop still forwards the click to the remaining hits.
                        isPassActionFlag = true;
                        EventCenter.Trigger(Events.EVT_UPGRADE_ON_CLICK_GUIDE, _moduleObj.name);
                        gameObject.SetActive(false);
                        Destroy(gameObject);
                    }
                }
            }
        }
        
    }
}
