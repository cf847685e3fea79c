// The ordered references a prefab hands its view through UIRuntimeComponents (read one by one with CurrentObject):
// each a blank child named after the field that takes it, as the prefab's object, transform or component.
using System;
using DDZ;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>Gives root the UIRuntimeComponents list of the references (field name, type), in the order the reader takes them.</summary>
        public static UIRuntimeComponents Wire(GameObject root, params (string name, Type type)[] refs)
        {
            var objects = new UnityEngine.Object[refs.Length];
            for (int i = 0; i < refs.Length; i++)
            {
                Transform child = root.transform.Find(refs[i].name);
                objects[i] = refs[i].type == typeof(GameObject) ? child.gameObject : child.GetComponent(refs[i].type);
            }
            var list = root.AddComponent<UIRuntimeComponents>();
            list.m_objects = objects;
            return list;
        }
    }
}
