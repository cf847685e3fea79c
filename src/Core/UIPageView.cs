/*
 * Places the pages one view size apart inside content, then scrolls by moving content the opposite
 * way, so the chosen page lines up with the view. LayoutAllPage must run first: until it does, the
 * page list is empty and ScrollToIndex always clamps to 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Pages (IPageViewPage children of content) one view size apart along the direction; ScrollToIndex moves
    /// content so that page fills the view.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class UIPageView : MonoBehaviour
    {
        public PageViewDirection direction;
        public RectTransform content;

        readonly List<IPageViewPage> pages = new List<IPageViewPage>();

        public RectTransform rectTransform => (RectTransform)transform;
        public int CurrentIndex { get; private set; }

        public void LayoutAllPage()
        {
            pages.Clear();
            pages.AddRange(content.GetComponentsInChildren<IPageViewPage>(true));
            for (int i = 0; i < pages.Count; i++)
                pages[i].GetContainer().anchoredPosition = PageOffset(i);
        }

        public void ScrollToIndex(int index)
        {
            CurrentIndex = Mathf.Clamp(index, 0, Mathf.Max(0, pages.Count - 1));
            content.anchoredPosition = -PageOffset(CurrentIndex);
        }

        Vector2 PageOffset(int index)
        {
            Vector2 size = rectTransform.rect.size;
            // Unity's y axis grows upward, so vertical pages go downward. In a view 800 wide, page
            // 2 sits at (1600, 0), and scrolling to it puts content at (-1600, 0).
            return direction == PageViewDirection.Horizontal ? new Vector2(size.x * index, 0) : new Vector2(0, -size.y * index);
        }
    }
}
