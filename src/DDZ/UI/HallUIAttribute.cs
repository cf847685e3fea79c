using System;

namespace DDZ.UI
{
    /// <summary>
    /// Names the controller prefab a window uses when it is opened from the hall.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class HallUIAttribute : Attribute
    {
        public string Prefab { get; }

        public HallUIAttribute(string prefab)
        {
            Prefab = prefab;
        }
    }
}
