/*
 * Holds an inspector-filled array of Unity objects and hands them out either in order through a
 * cursor that Reset rewinds, or by name or index with an exact type check.
 */
using UnityEngine;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    [ExecuteAlways]
    public class UIRuntimeComponents : MonoBehaviour
    {
        public Object[] m_objects;
        private int m_index;
        public int focusIndex = -1;

        public List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Unity also calls Reset in the editor when the component is added.
        /// </summary>
        public void Reset()
        {
            this.m_index = 0;
        }

        public object CurrentObject()
        {
            // This equals m_index < Length: with three objects, calls return items 0, 1 and 2,
            // then null.
            if (this.m_index + 1 <= this.m_objects.Length)
            {
                return this.m_objects[this.m_index++];
            }

            return null;
        }

        public Object[] Objects
        {
            get { return this.m_objects; }
        }

        public bool TryGetComponentByName<T>(string name, out T value) where T : Object
        {
            for (int i = 0, length = this.m_objects.Length; i < length; i++)
            {
                var obj = this.m_objects[i];

                // An exact type match is required, so a subclass instance is skipped when T is its
                // base type, and the first match wins.
                if (obj.name == name && typeof(T) == obj.GetType())
                {
                    value = obj as T;
                    return true;
                }
            }

            value = default(T);
            return false;
        }

        public bool TryGetComponentByIndex<T>(int index, out T value) where T : Object
        {
            if (index < this.m_objects.Length)
            {
                var obj = this.m_objects[index];

                if (typeof(T) == obj.GetType())
                {
                    value = obj as T;
                    return true;
                }
            }

            value = default(T);

            return false;
        }
    }
}
