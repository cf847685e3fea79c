using System;

namespace DDZ.UI
{
    /// <summary>
    /// Declares a window's prefab on its class: the prefab path, whether the window stays cached,
    /// the name of its layer and whether it opens with an animation. Windows open through their
    /// UGUIConfig entry; this attribute only records the same data beside the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIResAttribute : Attribute
    {
        public string PrefabPath;
        public bool IsCacha;
        public string LayerName;
        public bool IsAni;

        public UIResAttribute(string PrefabPath, bool IsCacha = false, string LayerName = null, bool IsAni = false)
        {
            this.PrefabPath = PrefabPath;
            this.IsCacha = IsCacha;
            this.LayerName = LayerName;
            this.IsAni = IsAni;
        }
    }
}
