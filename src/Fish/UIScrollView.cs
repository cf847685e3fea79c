/*
 * Lays out list items inside a content container. The first child serves as a template, and each
 * item is placed by index at a stride equal to the template's size, with the container stretched
 * to fit the last item. Copy and Load create items, SetItem records them by index and sets their
 * offsets, and Clear destroys the copies. The template's offsets and size are captured in Awake,
 * so the first child must already be laid out by then. Scroll and end-drag listeners are passed
 * through to the assigned UIScrollRect.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Fish
{
    public class UIScrollView : MonoBehaviour
    {
        public bool horizontal = false;
        public UIScrollRect scrollRect = null;
        /// <summary>
        /// Extra pixels added past the last item when the container is resized.
        /// </summary>
        public float contentAddSize = 0;

        private GameObject original = null;
        private float originalX = 0;
        private float originalY = 0;
        private float originalWidth = 0;
        private float originalHeight = 0;

        /// <summary>
        /// Maps each index to its object. Indices between the current count and a new index are
        /// filled with null, so Count is the highest index plus one.
        /// </summary>
        private Dictionary<int, GameObject> items = new Dictionary<int, GameObject>();

        public int itemCount
        {
            get { return items.Count; }
        }

        public GameObject GetItem(int index)
        {
            // Index 0 always returns the template, whatever the dictionary holds at key 0. Indices
            // that are missing return null.
            if (index == 0) return original;
            if (items.ContainsKey(index)) return items[index];
            return null;
        }

        public void ListenScroll(Action cb)
        {
            if (scrollRect != null)
            {
                scrollRect.ListenScroll(cb);
            }
        }

        public void ListenEndDrag(Action cb)
        {
            if (scrollRect != null)
            {
                scrollRect.ListenEndDrag(cb);
            }
        }

        public void Clear(bool clearAll = false)
        {
            // Walks children from last to first so destroying one does not shift the positions
            // still to visit. With clearAll, child 0 (the template) is destroyed too; otherwise it
            // is kept and hidden. DestroyImmediate removes each child at once, so childCount is
            // already current for items added right after.
            for (int i = clearAll ? -1 : 0, n = transform.childCount - 1; n > i; n--)
            {
                DestroyImmediate(transform.GetChild(n).gameObject);
                items.Remove(n);
            }

            if (!clearAll && original != null)
            {
                original.SetActive(false);
            }
        }

        // instantiate a new game object and attach it to the items
        public GameObject Copy(int index)
        {
            // no original template
            if (original == null) return null;
            if (index == 0)
            {
                // 0 of original is the tempalte of the items
                original.SetActive(true);
                return original;
            }
            else
            {
                // An inactive template, as left by Clear, is used as the object for this index
                // before any copy is made. The first Copy after Clear therefore returns the
                // template itself.
                if (!original.activeSelf)
                {
                    original.SetActive(true);
                    SetItem(index, original);
                    return original;
                }

                GameObject go = Instantiate(original, transform);
                SetItem(index, go);
                return go;
            }
        }

        public GameObject Load(string bundleName, string prefabName, int index = -1)
        {
            GameObject go = Asset.LoadPrefab(transform, bundleName, prefabName, true);
            // With index -1, the index becomes childCount - 1, which matches the new object only
            // when it was added as the last child of this transform.
            SetItem(index == -1 ? transform.childCount - 1 : index, go);
            return go;
        }

        private void SetItem(int index, GameObject go)
        {
            if (index > items.Count)
            {
                for (int i = items.Count; i < index; i++)
                {
                    items[i] = null;
                }
            }

            items[index] = go;

            RectTransform child = go.GetComponent<RectTransform>();
            RectTransform parent = GetComponent<RectTransform>();
            // If there was no child at Awake, the first item placed sets the stride.
            if (originalWidth == 0 && originalHeight == 0)
            {
                originalWidth = child.sizeDelta.x;
                originalHeight = child.sizeDelta.y;
            }

            if (horizontal)
            {
                // Horizontal items sit side by side: index 2 with originalX 0 and width 100 spans
                // 200 to 300.
                child.offsetMin = new Vector2(originalX + originalWidth * index, child.offsetMin.y);
                child.offsetMax = new Vector2(originalX + originalWidth * (index + 1), child.offsetMax.y);

                // The container is resized only when this index reaches the last child position.
                // anchoredPosition is saved and restored so the scroll offset does not jump when
                // the offsets change.
                if (index >= transform.childCount - 1)
                {
                    Vector2 pos = parent.anchoredPosition;
                    parent.offsetMin = Vector2.zero;
                    parent.offsetMax = new Vector2(originalX + originalWidth * (index + 1) + contentAddSize, 0);
                    parent.anchoredPosition = pos;
                }
            }
            else
            {
                // Vertical items stack downward from the template's top: index 2 with originalY 0
                // and height 80 spans -160 to -240.
                child.offsetMax = new Vector2(child.offsetMax.x, originalY - originalHeight * index);
                child.offsetMin = new Vector2(child.offsetMin.x, originalY - originalHeight * (index + 1));

                if (index >= transform.childCount - 1)
                {
                    Vector2 pos = parent.anchoredPosition;
                    parent.offsetMax = Vector2.zero;
                    parent.offsetMin = new Vector2(0, originalY - originalHeight * (index + 1) - contentAddSize);
                    parent.anchoredPosition = pos;
                }
            }
        }

        public void AnimListX(float dist)
        {
            for (int i = 0, n = transform.childCount; i < n; i++)
            {
                RectTransform rt = transform.GetChild(i).GetComponent<RectTransform>();
                rt.anchoredPosition += new Vector2(dist, 0);
                // Every child is pushed by dist and tweened back to x 0 over 0.2 s, each starting
                // 0.1 s after the previous one, so the items slide in one after another.
                rt.DOAnchorPosX(0, 0.2f).SetDelay(0.1f * i);
            }
        }

        private void Awake()
        {
            if (transform.childCount > 0)
            {
                original = transform.GetChild(0).gameObject;
                RectTransform rt = original.GetComponent<RectTransform>();
                originalX = rt.offsetMin.x;
                originalY = rt.offsetMax.y;
                originalWidth = rt.sizeDelta.x;
                originalHeight = rt.sizeDelta.y;
            }
        }
    }
}
