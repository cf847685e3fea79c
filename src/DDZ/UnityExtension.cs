/*
 * Static extension helpers for common Unity chores. They cover lifetime checks, RectTransform size
 * and anchored-position edits, child lookup, layer changes, component lookup, animation playback,
 * squared distances and layout refresh. Each method acts on its receiver and arguments and keeps
 * no state of its own. The two activity helpers forward to TransformActiveMgr.Instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public static class UnityExtension
    {
        // <summary>
        // 判断UnityEngine.Object是否为null
        // </summary>
        public static bool IsDestroyed(this Object o)
        {
            // UnityEngine.Object overloads ==, so a destroyed object that is still referenced also
            // compares equal to null here.
            return o == null;
        }

        // <summary>
        // 设置RectTransform 的宽度像素
        // </summary>
        // <param name="width">要设置的宽度</param>
        public static void SetSizeDeltaWidth(this RectTransform thisObj, float width)
        {
            // sizeDelta is a struct property that returns a copy, so the value is read, changed
            // and written back; assigning .x on the property directly would not compile.
            var s = thisObj.sizeDelta;
            s.x = width;
            thisObj.sizeDelta = s;
        }

        public static void SetSizeDeltaHeight(this RectTransform thisObj, float height)
        {
            var s = thisObj.sizeDelta;
            s.y = height;
            thisObj.sizeDelta = s;
        }

        /// <summary>
        /// Same read-modify-write pattern; the other axis is kept.
        /// </summary>
        public static void SetAnchoredPositionX(this RectTransform thisObj, float pos)
        {
            var position = thisObj.anchoredPosition;
            position.x = pos;
            thisObj.anchoredPosition = position;
        }

        public static void SetAnchoredPositionY(this RectTransform thisObj, float pos)
        {
            var position = thisObj.anchoredPosition;
            position.y = pos;
            thisObj.anchoredPosition = position;
        }

        public static void SetAnchoredPositionZ(this RectTransform thisObj, float pos)
        {
            // Uses anchoredPosition3D because the 2D anchoredPosition has no z.
            Vector3 position = thisObj.anchoredPosition3D;
            position.z = pos;
            thisObj.anchoredPosition3D = position;
        }

        // <summary>
        // 获取第一个子物体
        // </summary>
        public static Transform GetFirstChild(this Transform root, bool findActiveObject = true)
        {
            // A null root or a root with no children gives null.
            if (root == null || root.childCount == 0)
            {
                return null;
            }

            if (!findActiveObject)
            {
                return root.GetChild(0);
            }

            for (int i = 0; i < root.childCount; i++)
            {
                var child = root.GetChild(i);
                // activeSelf checks only the child's own flag, so an inactive root still yields
                // its self-active children.
                if (child.gameObject.activeSelf)
                {
                    return child;
                }
            }

            // Null when every child is inactive.
            return null;
        }

        // <summary>
        // 获取最后一个子物体
        // </summary>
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

            // Scans backwards, so it returns the last self-active child.
            for (int i = root.childCount - 1; i >= 0; i--)
            {
                var child = root.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    return child;
                }
            }

            return null;
        }

        public static void SetTransActive(this Transform trans, bool active)
        {
            // Delegates to TransformActiveMgr instead of setting the GameObject's active state
            // directly.
            TransformActiveMgr.Instance.SetActive(trans, active);
        }

        public static bool IsActive(this Transform trans)
        {
            return TransformActiveMgr.Instance.IsActive(trans);
        }

        public static void ChangeLayer(this Transform root, int layer)
        {
            // Only the root and its direct children change; grandchildren keep their layer, unlike
            // in ChangeLayerRecursively.
            root.gameObject.layer = layer;
            if (root.childCount > 0)
            {
                for (int i = 0; i < root.childCount; i++)
                {
                    root.GetChild(i).gameObject.layer = layer;
                }
            }
        }

        public static void ChangeLayerRecursively(this Transform root, int layer)
        {
            root.gameObject.layer = layer;
            for (int i = 0; i < root.childCount; i++)
            {
                var child = root.GetChild(i);
                // A child with children recurses, which sets its own layer first; a leaf is set
                // directly. Either way the whole subtree ends up on the layer.
                if (child.childCount > 0)
                {
                    child.ChangeLayerRecursively(layer);
                }
                else
                {
                    child.gameObject.layer = layer;
                }
            }
        }

        public static void LocalNormalize(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Matches by Contains, so the text may appear anywhere in the name. Only direct children
        /// are checked, and the first match in child order is returned.
        /// </summary>
        public static Transform GetChildByPrefixName(this Transform transform, string name)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                if (child.name.Contains(name))
                {
                    return child;
                }
            }
            return null;
        }

        public static T GetComponentSafe<T>(this Transform transform) where T : Component
        {
            // Returns the existing component, or adds one to the same GameObject when none is
            // found.
            var com = transform.GetComponent<T>();
            if (com == null)
                com = transform.gameObject.AddComponent<T>();
            return com;
        }

        public static float PlayAnim(this Animation animation, string clip, bool loop = false, bool mix = false)
        {
            // Plays at speed 1.
            return animation.PlayAnim(clip, 1, loop, mix);
        }

        public static float PlayAnim(this Animation animation, string clip, float speed, bool loop = false, bool mix = false)
        {
            if (animation != null)
            {
                var state = animation[clip];
                if (state != null)
                {
                    // A non-looping call restores the clip's own wrap mode, undoing a Loop set by
                    // an earlier call.
                    state.wrapMode = loop ? WrapMode.Loop : state.clip.wrapMode;
                    state.speed = speed;
                    if (mix)
                    {
                        animation.CrossFade(clip);
                    }
                    else
                    {
                        animation.Play(clip);
                    }
                    // Returns the play time in seconds at this speed: a 3-second clip at speed 2
                    // gives 1.5. A speed of 0 makes the float division yield infinity or NaN.
                    return state.clip.length / speed;
                }
                else
                {
                    QDebug.Log(CATEGORY.Error, "Animation clip " + clip + " not found");
                }
            }

            // Returns 0 when the Animation is null or the clip is missing; only the missing clip
            // is logged.
            return 0;
        }

        /// <summary>
        /// Same as PlayAnim with mix set, so it always cross-fades.
        /// </summary>
        public static float CrossFade(this Animation animation, string clip, float speed, bool loop = false)
        {
            if (animation != null)
            {
                var state = animation[clip];
                if (state != null)
                {
                    state.wrapMode = loop ? WrapMode.Loop : state.clip.wrapMode;
                    state.speed = speed;
                    animation.CrossFade(clip);
                    return state.clip.length / speed;
                }
                else
                {
                    QDebug.Log(CATEGORY.Error, "Animation clip " + clip + " not found");
                }
            }

            return 0;
        }

        public static T GetSelfComponent<T>(this Transform trans, string childName = null)
        {
            if (string.IsNullOrEmpty(childName))
                return trans.GetComponent<T>();

            // Transform.Find accepts a slash-separated path below trans. A miss gives default(T),
            // which is null for reference types.
            var child = trans.Find(childName);
            if (child != null)
                return child.GetComponent<T>();

            return default(T);
        }

        /// <summary>
        /// Skips the square root, so compare the result against squared thresholds.
        /// </summary>
        public static float DistanceSq(this Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            float dz = a.z - b.z;
            return ((dx * dx) + (dy * dy)) + (dz * dz);
        }

        public static float DistanceSq(this Vector3 a, Vector3 b, float hWeight)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            float dz = a.z - b.z;
            // hWeight scales only the y term: a = (1, 2, 0), b at the origin and hWeight 0.5 give
            // 1 + 4 * 0.5 = 3.
            return ((dx * dx) + (dy * dy * hWeight)) + (dz * dz);
        }

        public static void Refresh(this LayoutGroup layoutGroup)
        {
            // Toggling enabled runs the layout group's OnDisable and OnEnable, which marks its
            // layout for rebuild.
            layoutGroup.enabled = false;
            layoutGroup.enabled = true;
        }
    }
}
