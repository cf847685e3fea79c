/*
 * Extends ScrollRect with optional scroll and end-drag callbacks and, when optimize is on, hides
 * list items that lie outside the viewport. Start caches the viewport size and subscribes
 * OnValueChanged. On every scroll, OnValueChanged compares each item's slot, itemSize times its
 * index, with the visible range taken from the content position.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = System.Object;

namespace Fish
{
    /// <summary>
    /// 滚动列表
    /// </summary>
    public class UIScrollRect : ScrollRect
    {
        // 区分是界面还是实例列表，这两个回调都不会传参数,只是先简单保留接口
        private Action onScroll;

        private Action onEndDrag;

        public UIScrollView scrollView;
        public Vector2 itemSize;

        private Vector2 size;    // 滚动列表的大小

        public bool optimize = true;

        public void ListenScroll(Action cb)
        {
            onScroll = cb;
            // Removing the handler first keeps it registered once, even when both this method and
            // Start add it.
            onValueChanged.RemoveListener(OnValueChanged);
            onValueChanged.AddListener(OnValueChanged);
        }

        public void ListenEndDrag(Action cb)
        {
            onEndDrag = cb;
        }

        public void UpdateSize()
        {
            var rt = GetComponent<RectTransform>();
            // Call this after the view is resized, because visibility uses the cached size.
            size = rt.sizeDelta; // 获取滚动试图的实际大小
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            // The base drag handling finishes before the callback runs.
            base.OnEndDrag(eventData);
            onEndDrag?.Invoke();
        }

        protected override void Start()
        {
            base.Start();

            var rt = GetComponent<RectTransform>();
            size = rt.sizeDelta;
            onValueChanged.RemoveListener(OnValueChanged);
            onValueChanged.AddListener(OnValueChanged);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            onScroll = null;
            onValueChanged.RemoveListener(OnValueChanged);
        }

        void OnValueChanged(Vector2 pt)
        {
            onScroll?.Invoke();

            if (!optimize)
            {
                return;
            }

            var pos = content.anchoredPosition;             // 相对pivot的坐标,x/y也是相对pivot的偏移量，内容上移则y是正数
            // Absolute values turn the content offset into the distance scrolled; the visible
            // window runs from that distance to that distance plus the view size.
            var posx = Math.Abs(pos.x);
            var posxend = posx + size.x;
            var posy = Math.Abs(pos.y);
            var posyend = posy + size.y;

            // scrollView and itemSize must be set whenever optimize is true.
            for (var i = 0; i < scrollView.itemCount; i ++)
            {
                var child = scrollView.GetItem(i);
                if (child == null)
                {
                    continue;
                }

                if (horizontal)
                {
                    var spaceStart = itemSize.x * i;                // 每个itemSize的起点
                    var spaceEnd = spaceStart + itemSize.x;         // 每个itemSize的终点
                    // An item is shown when its span overlaps the viewport.
                    child.gameObject.SetActive(
                        spaceStart < posxend       // 起点在终点之前
                        && spaceEnd > posx);       // 终点在起点之后
                }

                if (vertical)
                {
                    // With item height 100 and view height 300, scrolled 250, the window is [250,
                    // 550]: item 2 [200, 300] and item 5 [500, 600] are shown, and item 1 [100,
                    // 200] is hidden. When both directions are enabled, this vertical result
                    // overrides the horizontal one.
                    var spaceStart = itemSize.y * i;
                    var spaceEnd = spaceStart + itemSize.y;
                    child.gameObject.SetActive(
                        spaceStart < posyend
                        && spaceEnd > posy);
                }
            }
        }
    }
}
