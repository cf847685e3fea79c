/*
 * On each left mouse press, raycasts all UI at the pointer and invokes BreakEvent unless some hit
 * object is one of the registered elements.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIRaycaster : MonoBehaviour
{
    public System.Action BreakEvent;
    private readonly List<GameObject> _monitorElements = new List<GameObject>();
    
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<RaycastResult> _list = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, _list);


            for (int i = 0; i < _list.Count; i++)
            {
                GameObject IUObj = _list[i].gameObject;
                foreach (var element in _monitorElements)
                {
                    // Destroyed elements compare equal to null in Unity, so they are skipped.
                    if (element != null && element == IUObj)
                        return;
                }
            }

            BreakEvent?.Invoke();
        }
    }

    public void AddMonitorElement(GameObject uiElement)
    {
        // Elements are never removed, and duplicates are allowed.
        _monitorElements.Add(uiElement);
    }
}
