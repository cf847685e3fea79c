/*
 * Extension methods for Unity objects: get-or-add a component, toggle objects or UI graphics only
 * when the state really changes, and destroy a GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public static class GameObjectEx
    {
        public static T TryAddComponent<T>(this GameObject obj) where T : Component
        {
            // Reuses a component already on the object and adds one only when none is found, so
            // repeated calls never stack duplicates.
            var comp = obj.GetComponent<T>();

            if (comp == null)
            {
                comp = obj.AddComponent<T>();
            }

            return comp;
        }

        /// <summary>The name other callers give TryAddComponent.</summary>
        public static T GetOrAddComponent<T>(this GameObject obj) where T : Component => obj.TryAddComponent<T>();
        /// <summary>
        /// Same behaviour reached from any component, acting on the GameObject it is attached to.
        /// </summary>
        public static T GetOrAddComponent<T>(this Component comp) where T : Component => comp.gameObject.TryAddComponent<T>();

        public static T TryAddComponent<T>(this RawImage rawImage) where T : Component
        {
            // GetComponent on the RawImage searches its own GameObject, and the new component is
            // added there too.
            var comp = rawImage.GetComponent<T>();

            if (comp == null)
            {
                comp = rawImage.gameObject.AddComponent<T>();
            }

            return comp;
        }

        public static void SetActiveEx(this GameObject obj, bool state)
        {
            // Skips SetActive when the state already matches, so redundant calls do nothing.
            if (obj.activeSelf != state)
            {
                obj.SetActive(state);
            }
        }

        /// <summary>
        /// Toggles only this Image's rendering; the GameObject and its other components stay
        /// active.
        /// </summary>
        public static void SetActiveEx(this Image img, bool state)
        {
            if (img.enabled != state)
            {
                img.enabled = state;
            }
        }
        public static void SetActiveEx(this RawImage img, bool state)
        {
            if (img.enabled != state)
            {
                img.enabled = state;
            }
        }
        public static void SetActiveEx(this Text text, bool state)
        {
            if (text.enabled != state)
            {
                text.enabled = state;
            }
        }

        public static void DestroyEx(this GameObject obj)
        {
            // Unity destroys the object at the end of the current frame, not immediately.
            Object.Destroy(obj);
        }
    }
}
