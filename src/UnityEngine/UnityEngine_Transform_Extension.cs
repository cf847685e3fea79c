/*
 * Child lookup helpers for Transform: the first or last direct child, optionally only active ones,
 * and a breadth-first name search over all descendants with a typed variant. The search reuses one
 * static queue, which is cleared at the start of each call.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class UnityEngine_Transform_Extension
    {
        /// <summary>
        /// Used first in, first out, which gives breadth-first order; 1000 is only the initial
        /// capacity.
        /// </summary>
        static readonly Queue<Transform> _childStack = new Queue<Transform>(1000);
        
        public static Transform GetFirstChild(this Transform root, bool findActiveObject = true)
        {
            if (root == null || root.childCount == 0)
            {
                return null;
            }

            // Without the active filter, child 0 is returned whatever its state.
            if (!findActiveObject)
            {
                return root.GetChild(0);
            }

            for (int i = 0; i < root.childCount; i++)
            {
                var child = root.GetChild(i);
                // activeSelf checks only the child's own flag, not its parents'. If no child is
                // active, the result is null.
                if (child.gameObject.activeSelf)
                {
                    return child;
                }
            }

            return null;
        }
        
        public static Transform GetLastChild(this Transform root, bool findActiveObject = true)
        {
            if (root == null || root.childCount == 0)
            {
                return null;
            }

            if (!findActiveObject)
            {
                return root.GetChild(root.childCount - 1);
            }

            // Same as GetFirstChild, but scanning from the last child back.
            for (int i = root.childCount - 1; i >= 0 ; i--)
            {
                var child = root.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    return child;
                }
            }

            return null;
        }
        
        public static Transform BFSearch(this Transform root, string childName)
        {
            if (root == null)
            {
                return null;
            }
            _childStack.Clear();
            _childStack.Enqueue(root);

            while (_childStack.Count != 0)
            {
                root = _childStack.Dequeue();
                // The root's own name is never compared. Children are checked in order before any
                // grandchild, so a match at depth one wins over a deeper one. Only children that
                // have children of their own are queued.
                for (int i = 0; i < root.childCount; i++)
                {
                    var tempTransform = root.GetChild(i);
                    if (tempTransform.name == childName)
                    {
                        return tempTransform;
                    }

                    if (tempTransform.childCount != 0)
                    {
                        _childStack.Enqueue(tempTransform);
                    }
                }
            }
            return null;
        }

        public static T BFSearch<T>(this Transform root, string childName) where T : Component
        {
            var transform = BFSearch(root, childName);

            if (transform == null)
            {
                // Returns null when no descendant has the name. GetComponent also gives null when
                // the match has no T.
                return default(T);
            }

            return transform.GetComponent<T>();
        }
    }
}
