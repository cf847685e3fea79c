// Stand-in for UnityEngine.SerializeField: marks a private field that a prefab fills.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
