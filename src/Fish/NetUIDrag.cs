/*
 * Lets the user drag a floating debug panel by moving six sibling UI elements together. Start
 * looks the siblings up by name under the parent, and OnPointerDown records the pointer position.
 * Each OnDrag then shifts every sibling by how far the pointer moved since the previous event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Fish
{
    public class NetUIDrag : MonoBehaviour, IDragHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
    {
        private Vector2 startPos; // 拖拽开始位置
        private bool isDragging;                                              // 是否正在拖拽
        private RectTransform rectTransfrom;
        private RectTransform rectTransfrom1;
        private RectTransform rectTransfrom2;
        private RectTransform rectTransfrom3;
        private RectTransform rectTransfrom4;
        private RectTransform rectTransfrom5;

        void Start()
        {
            // Each named child must exist under the parent. A missing one makes Find return null,
            // and GetComponent throws here.
            rectTransfrom = gameObject.transform.parent.Find("InputField").GetComponent<RectTransform>();
            rectTransfrom1 = gameObject.transform.parent.Find("outputField").GetComponent<RectTransform>();
            rectTransfrom2 = gameObject.transform.parent.Find("ButtonClear").GetComponent<RectTransform>();
            rectTransfrom3 = gameObject.transform.parent.Find("ButtonClose").GetComponent<RectTransform>();
            rectTransfrom4 = gameObject.transform.parent.Find("ButtonReduce").GetComponent<RectTransform>();
            rectTransfrom5 = gameObject.transform.parent.Find("buttonDrag").GetComponent<RectTransform>();
        }

        void Update()
        {
        }

        /// <summary>
        /// 拖动结束
        /// </summary>
        /// <param name="evenetData"></param>
        public void OnPointerUp(PointerEventData evenetData)
        {
            isDragging = false;
        }

        /// <summary>
        /// 按下鼠标
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(PointerEventData eventData)
        {
            Debug.Log("donw");
            startPos = eventData.position;
        }

        /// <summary>
        /// 拖动该物体中就会不断的调用这个方法
        /// </summary>
        /// <param name="eventData"></param>
        public void OnDrag(PointerEventData eventData)
        {
            // The offset is incremental: a press at (100,100) and a drag event at (110,95) move
            // everything by (10,-5), after which startPos becomes (110,95).
            Vector2 offset = eventData.position - startPos;
            rectTransfrom.anchoredPosition += offset;
            rectTransfrom1.anchoredPosition += offset;
            rectTransfrom2.anchoredPosition += offset;
            rectTransfrom3.anchoredPosition += offset;
            rectTransfrom4.anchoredPosition += offset;
            rectTransfrom5.anchoredPosition += offset;
            
            // Without this update, each drag event would reapply the whole distance from the press
            // point, and the panel would race away from the pointer.
            startPos = eventData.position;
            isDragging = true;
        }
    }
}
