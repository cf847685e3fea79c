using System;

namespace DDZ.UI
{
    /// <summary>
    /// Names the prefab that the hall shows for a window.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class HallUIAttribute : Attribute
    {
        public string PrefabName;

        public HallUIAttribute(string PrefabName)
        {
            this.PrefabName = PrefabName;
        }
    }
}
