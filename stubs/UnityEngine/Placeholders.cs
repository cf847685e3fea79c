// Part of the engine stand-in: blank objects for missing art. A placeholder gives blank children and components
// on demand, and its components' serialized reference fields are filled with blank objects, as a prefab wires them.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 4;
        static int filling;

        internal static GameObject MakeAsset(string name, Type rootTransform = null)
            => new GameObject(name, true, true, rootTransform);

        internal static Transform MakeChild(Transform parent, string path)
        {
            Transform t = parent;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = t.FindExisting(part);
                if (next == null)
                {
                    GameObject go = NewChild(t, part);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }

        static GameObject NewChild(Transform parent, string name)
        {
            var go = new GameObject(name, parent.gameObject.isAsset, true, parent.GetType());
            go.transform.SetParentInternal(parent);
            return go;
        }

        internal static Component MakeComponent(GameObject go, Type type)
        {
            if (type.IsInterface || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
            return go.AddComponent(type);
        }

        /// <summary>Fills the serialized fields of a component of the project the way a loaded prefab has them.</summary>
        internal static void FillReferences(Component c)
        {
            // Past the depth, lists and arrays are still filled: they make no further objects.
            bool deep = filling >= MaxDepth;
            filling++;
            try
            {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Placeholders).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (deep && !f.FieldType.IsArray && !f.FieldType.IsGenericType) continue;
                    object value = Blank(c.transform, f.FieldType, f.Name);
                    if (value != null) f.SetValue(c, value);
                }
            }
            finally { filling--; }
        }

        static bool OwnPart(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                if (t == null || t.Assembly == typeof(Placeholders).Assembly) return false;
            return true;
        }

        static object Blank(Transform owner, Type type, string name)
        {
            if (type == typeof(GameObject)) return NewChild(owner, name);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                GameObject child = NewChild(owner, name);
                return type.IsInstanceOfType(child.transform) ? child.transform : child.AddComponent(type);
            }
            // A reference to one of the project's own parts (not an engine control it extends) points at the one that
            // encloses it, where there is one, as a prefab's reference to its enclosing view does.
            if (OwnPart(type) && owner.GetComponentInParent(type) is { } enclosing) return enclosing;
            // A part of the field's name that the prefab holds is the one the field takes.
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                GameObject part = owner.FindExisting(name)?.gameObject ?? NewChild(owner, name);
                return part.GetComponent(type) ?? part.AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                return Activator.CreateInstance(type);
            return null;
        }
    }
}
