/*
 * Tracks whether the user is dragging the attached ScrollRect and, when a drag ends, invokes
 * OnEndDragCallback if set, after isDraging has already turned false.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class GalleryScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public System.Action OnEndDragCallback;
    
    public bool isDraging
    {
        get;
        private set;
    }
    
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
        
        if(OnEndDragCallback != null) 
            OnEndDragCallback();
    }
}
