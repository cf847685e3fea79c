/*
 * Bridges Unity event-system interfaces and physics enter messages to public Action fields. Each
 * handler invokes its field with the event or collision data and does nothing when the field is
 * unset. Callers subscribe by assigning these fields, and Unity drives the calls. Only the enter
 * messages are forwarded; there are no stay or exit physics callbacks.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI与碰撞组件的事件监听器
/// </summary>
public class MonoBehaviourEvent : MonoBehaviour,
    IBeginDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler,
    IPointerExitHandler, IPointerClickHandler, IEndDragHandler, ISubmitHandler
{
    /// <summary>
    /// These are plain delegate fields. Using = replaces the current subscriber and += adds one, so
    /// code that assigns directly drops other listeners.
    /// </summary>
    public Action<PointerEventData> OnBeginDragCallback;
    public Action<PointerEventData> OnEndDragCallback;
    public Action<PointerEventData> OnDragCallback;
    public Action<PointerEventData> OnPointerDownCallback;
    public Action<PointerEventData> OnPointerUpCallback;
    public Action<PointerEventData> OnPointerExitCallback;
    public Action<PointerEventData> OnPointerClickCallback;
    public Action<Collision2D> OnCollisionEnter2DCallback;
    public Action<Collider2D> OnTriggerEnter2DCallback;
    public Action<Collision> OnCollisionEnterCallback;
    public Action<Collider> OnTriggerEnterCallback;
    public Action<BaseEventData> OnSubmitCallback;

    /// <summary>
    /// These are explicit interface implementations, so they are reachable only through the
    /// interface, as the event system calls them, and not as public members of this class.
    /// </summary>
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        OnBeginDragCallback?.Invoke(eventData);
    }

    void IEndDragHandler.OnEndDrag(PointerEventData eventData)
    {
        OnEndDragCallback?.Invoke(eventData);
    }

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        OnDragCallback?.Invoke(eventData);
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        OnPointerUpCallback?.Invoke(eventData);
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        OnPointerDownCallback?.Invoke(eventData);
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        OnPointerExitCallback?.Invoke(eventData);
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        OnPointerClickCallback?.Invoke(eventData);
    }

    /// <summary>
    /// Submit carries BaseEventData rather than PointerEventData, so its callback type differs from
    /// the pointer callbacks.
    /// </summary>
    void ISubmitHandler.OnSubmit(BaseEventData eventData)
    {
        OnSubmitCallback?.Invoke(eventData);
    }

    /// <summary>
    /// 当碰到游戏物体时发送信息，如果你放在父游戏物体，则只有碰撞组件挂载在当前游戏物体上才可以
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Unity calls these private message methods by name. Renaming one or changing its
        // parameter type stops it from being called, without any compile error.
        OnCollisionEnter2DCallback?.Invoke(collision);
    }
    /// <summary>
    /// 当碰到游戏物体时发送信息，如果你放在父游戏物体，则只有碰撞组件挂载在当前游戏物体上才可以
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        OnTriggerEnter2DCallback?.Invoke(collision);
    }

    /// <summary>
    /// 当碰到游戏物体时发送信息，如果你放在父游戏物体，则只有碰撞组件挂载在当前游戏物体上才可以
    /// </summary>
    /// <param name="other"></param>
    private void OnCollisionEnter(Collision other)
    {
        OnCollisionEnterCallback?.Invoke(other);
    }

    /// <summary>
    /// 当碰到游戏物体时发送信息，如果你放在父游戏物体，则只有碰撞组件挂载在当前游戏物体上才可以
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        OnTriggerEnterCallback?.Invoke(other);
    }
}
