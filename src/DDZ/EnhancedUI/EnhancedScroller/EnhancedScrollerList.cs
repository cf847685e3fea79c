using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// A scroll list that shows only the cells in view: it asks its delegate for the number of cells, their sizes and
    /// their views, lays the views out along the scroll rect's content and recycles the views that leave the view.
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    public class EnhancedScroller : MonoBehaviour
    {
        public enum ScrollDirectionEnum { Vertical }

        public ScrollDirectionEnum scrollDirection;
        public float spacing;
        public RectOffset padding = new RectOffset();
        public bool loop;

        public CellViewVisibilityChangedDelegate cellViewVisibilityChanged;
        public CellViewWillRecycleDelegate cellViewWillRecycle;
        public ScrollerScrolledDelegate scrollerScrolled;
        /// <summary>Called each time the padders are set, after the cells in view change.</summary>
        public System.Action SetPaddersCallback;

        /// <summary>Stand for the cells before and after those in view; active while such cells exist.</summary>
        public LayoutElement _firstPadder;
        public LayoutElement _lastPadder;

        IEnhancedScrollerDelegate _delegate;
        ScrollRect _scrollRect;
        readonly List<float> _cellSizes = new List<float>();
        readonly List<float> _cellOffsets = new List<float>();
        readonly List<EnhancedScrollerCellView> _activeCellViews = new List<EnhancedScrollerCellView>();
        readonly List<EnhancedScrollerCellView> _recycledCellViews = new List<EnhancedScrollerCellView>();
        bool _reloadData = true;

        public IEnhancedScrollerDelegate Delegate { get => _delegate; set { _delegate = value; _reloadData = true; } }
        public ScrollRect ScrollRect => _scrollRect != null ? _scrollRect : _scrollRect = GetComponent<ScrollRect>();
        public RectTransform Container => ScrollRect.content;
        public int NumberOfCells => _delegate != null ? _delegate.GetNumberOfCells(this) : 0;
        public int StartCellViewIndex { get; private set; }
        public int EndCellViewIndex { get; private set; } = -1;
        public bool IsVertical => scrollDirection == ScrollDirectionEnum.Vertical;
        /// <summary>The content's horizontal position.</summary>
        public float ScrollPosX => Container == null ? 0f : Container.anchoredPosition.x;

        int Axis => IsVertical ? 1 : 0;
        float ViewSize
        {
            get
            {
                var view = ScrollRect.viewport != null ? ScrollRect.viewport : transform as RectTransform;
                return view == null ? 0f : view.rect.size[Axis];
            }
        }
        float ContentSize => _cellOffsets.Count == 0 ? 0f
            : _cellOffsets[_cellOffsets.Count - 1] + _cellSizes[_cellSizes.Count - 1] + (IsVertical ? padding.bottom : padding.right);

        /// <summary>How far the content can scroll.</summary>
        public float ScrollSize => Mathf.Max(0f, ContentSize - ViewSize);

        /// <summary>The distance the content is scrolled from its start; setting it moves the content and the cells in view.</summary>
        public float ScrollPosition
        {
            get => Container == null ? 0f : IsVertical ? Container.anchoredPosition.y : -Container.anchoredPosition.x;
            set
            {
                if (Container == null) return;
                float v = Mathf.Clamp(value, 0f, ScrollSize);
                Container.anchoredPosition = IsVertical ? new Vector2(Container.anchoredPosition.x, v) : new Vector2(-v, Container.anchoredPosition.y);
                RefreshVisible();
            }
        }

        void Awake()
        {
            // The cells are laid out in a container of the scroller's own: the scroll rect's content.
            if (ScrollRect.content == null)
            {
                ScrollRect.content = (RectTransform)new GameObject("Container", typeof(RectTransform)).transform;
                ScrollRect.content.SetParent(transform, false);
            }
            if (ScrollRect != null) ScrollRect.onValueChanged.AddListener(OnScrolled);
        }

        void Update()
        {
            if (_reloadData && _delegate != null) ReloadData();
        }

        void OnScrolled(Vector2 value)
        {
            RefreshVisible();
            scrollerScrolled?.Invoke(this, value, ScrollPosition);
        }

        /// <summary>Asks the delegate for the cells again and shows them from a scroll position given as a fraction (0 the start, 1 the end).</summary>
        public void ReloadData(float scrollPositionFactor = 0f)
        {
            _reloadData = false;
            RecycleAll();
            _cellSizes.Clear();
            _cellOffsets.Clear();
            int count = NumberOfCells;
            float offset = IsVertical ? padding.top : padding.left;
            for (int i = 0; i < count; i++)
            {
                float size = _delegate.GetCellViewSize(this, i);
                _cellSizes.Add(size);
                _cellOffsets.Add(offset);
                offset += size + spacing;
            }
            if (Container != null)
            {
                Vector2 size = Container.sizeDelta;
                size[Axis] = ContentSize;
                Container.sizeDelta = size;
            }
            ScrollPosition = scrollPositionFactor * ScrollSize;
        }

        /// <summary>Reloads the data where the list stands, as when items are added at its end.</summary>
        public void AddData()
        {
            float position = ScrollPosition;
            ReloadData();
            ScrollPosition = position;
        }

        /// <summary>Tells each cell view in view to refresh itself.</summary>
        public void RefreshActiveCellViews()
        {
            foreach (EnhancedScrollerCellView view in _activeCellViews.ToArray()) view.RefreshCellView();
        }

        /// <summary>Puts the cell of a data index at the start of the view (offsets as fractions of the view and the cell).</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true)
        {
            if (dataIndex < 0 || dataIndex >= _cellOffsets.Count) return;
            float position = _cellOffsets[dataIndex] - (useSpacing ? 0f : spacing) - scrollerOffset * ViewSize + cellOffset * _cellSizes[dataIndex];
            ScrollPosition = position;
        }

        /// <summary>A cell view for the prefab: a recycled one of the same identifier, or a new copy.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView view = _recycledCellViews.Find(v => v != null && v.cellIdentifier == cellPrefab.cellIdentifier);
            if (view != null)
            {
                _recycledCellViews.Remove(view);
                return view;
            }
            view = Instantiate(cellPrefab.gameObject).GetComponent<EnhancedScrollerCellView>();
            view.transform.SetParent(Container, false);
            // A copy is shown, as a copy of the prefab's cell is, whose template here is hidden.
            view.gameObject.SetActive(true);
            return view;
        }

        public EnhancedScrollerCellView GetCellViewAtDataIndex(int dataIndex) => _activeCellViews.Find(v => v.dataIndex == dataIndex);

        /// <summary>Destroys every cell view, shown or recycled.</summary>
        public void ClearAll()
        {
            RecycleAll();
            foreach (EnhancedScrollerCellView view in _recycledCellViews) if (view != null) Destroy(view.gameObject);
            _recycledCellViews.Clear();
            _cellSizes.Clear();
            _cellOffsets.Clear();
            StartCellViewIndex = 0;
            EndCellViewIndex = -1;
        }

        void RecycleAll()
        {
            foreach (EnhancedScrollerCellView view in _activeCellViews.ToArray()) Recycle(view);
            _activeCellViews.Clear();
        }

        void Recycle(EnhancedScrollerCellView view)
        {
            if (view == null) return;
            cellViewWillRecycle?.Invoke(view);
            _activeCellViews.Remove(view);
            view.active = false;
            view.gameObject.SetActive(false);
            cellViewVisibilityChanged?.Invoke(view);
            _recycledCellViews.Add(view);
        }

        /// <summary>Shows the cells that fall inside the view and recycles the others.</summary>
        void RefreshVisible()
        {
            if (_delegate == null || _cellOffsets.Count == 0)
            {
                StartCellViewIndex = 0;
                EndCellViewIndex = -1;
                if (_firstPadder != null) _firstPadder.gameObject.SetActive(false);
                if (_lastPadder != null) _lastPadder.gameObject.SetActive(false);
                return;
            }
            float start = ScrollPosition, end = start + ViewSize;
            int first = 0, last = _cellOffsets.Count - 1;
            while (first < last && _cellOffsets[first] + _cellSizes[first] < start) first++;
            int i = first;
            while (i < last && _cellOffsets[i + 1] <= end) i++;
            last = i;
            foreach (EnhancedScrollerCellView view in _activeCellViews.ToArray())
                if (view.dataIndex < first || view.dataIndex > last) Recycle(view);
            for (int dataIndex = first; dataIndex <= last; dataIndex++)
            {
                if (_activeCellViews.Exists(v => v.dataIndex == dataIndex)) continue;
                EnhancedScrollerCellView view = _delegate.GetCellView(this, dataIndex, dataIndex);
                if (view == null) continue;
                _recycledCellViews.Remove(view);
                view.transform.SetParent(Container, false);
                view.cellIndex = dataIndex;
                view.dataIndex = dataIndex;
                view.active = true;
                view.gameObject.SetActive(true);
                Place(view, dataIndex);
                _activeCellViews.Add(view);
                cellViewVisibilityChanged?.Invoke(view);
            }
            StartCellViewIndex = first;
            EndCellViewIndex = last;
            SetPadders(first, last);
        }

        LayoutElement NewPadder(string name)
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(Container, false);
            return go.AddComponent<LayoutElement>();
        }

        /// <summary>Sizes the padders to the cells before and after the view, and tells the callback.</summary>
        void SetPadders(int first, int last)
        {
            if (Container == null) return;
            if (_firstPadder == null) _firstPadder = NewPadder("First Padder");
            if (_lastPadder == null) _lastPadder = NewPadder("Last Padder");
            float before = first > 0 ? _cellOffsets[first] - (IsVertical ? padding.top : padding.left) - spacing : 0f;
            float after = last < _cellOffsets.Count - 1 ? _cellOffsets[_cellOffsets.Count - 1] + _cellSizes[_cellSizes.Count - 1] - _cellOffsets[last + 1] : 0f;
            if (IsVertical) { _firstPadder.preferredHeight = before; _lastPadder.preferredHeight = after; }
            else { _firstPadder.preferredWidth = before; _lastPadder.preferredWidth = after; }
            _firstPadder.gameObject.SetActive(before > 0f);
            _lastPadder.gameObject.SetActive(after > 0f);
            _firstPadder.transform.SetAsFirstSibling();
            _lastPadder.transform.SetAsLastSibling();
            SetPaddersCallback?.Invoke();
        }

        void Place(EnhancedScrollerCellView view, int dataIndex)
        {
            if (!(view.transform is RectTransform rect)) return;
            rect.anchorMin = rect.anchorMax = new Vector2(0f, 1f);
            Vector2 size = rect.sizeDelta;
            size[Axis] = _cellSizes[dataIndex];
            rect.sizeDelta = size;
            float along = _cellOffsets[dataIndex] + _cellSizes[dataIndex] * (IsVertical ? 1f - rect.pivot.y : rect.pivot.x);
            rect.anchoredPosition = IsVertical
                ? new Vector2(padding.left + size.x * rect.pivot.x, -along)
                : new Vector2(along, -(padding.top + size.y * (1f - rect.pivot.y)));
        }
    }
}
