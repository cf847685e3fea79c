// Stand-in for UnityEngine.Scripting.PreserveAttribute (build stripping only).
using System;

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class PreserveAttribute : Attribute { }
}
