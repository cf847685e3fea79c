/*
 * Attribute for window classes that holds four read-only settings fixed when it is built: a prefab
 * path, a resident flag, a layer name and a full-screen flag.
 */
using System;

namespace DDZ.UI
{
    /// <summary>
    /// Names a window's prefab and the layer it opens in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UIResAttribute : Attribute
    {
        public string Path { get; }
        public bool IsResident { get; }
        /// <summary>
        /// Takes names such as UILayerNames.TopLayerName, which are UILayers member names, and
        /// stays null when no layer is given.
        /// </summary>
        public string LayerName { get; }
        public bool IsFullScreen { get; }

        public UIResAttribute(string path, bool isResident = false, string layerName = null, bool isFullScreen = false)
        {
            Path = path;
            IsResident = isResident;
            LayerName = layerName;
            IsFullScreen = isFullScreen;
        }
    }
}
