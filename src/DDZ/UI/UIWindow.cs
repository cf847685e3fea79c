/*
 * Holds one window's registration data (name, layer, view type, prefab path, caching) plus runtime
 * state and the loaded view. The constructor sets five of these fields, and IsCacha defaults to
 * true.
 */
using System;
using UnityEngine;
/// <summary>
/// Simple UI window define
/// </summary>
namespace DDZ.UI
{
    public class UIWindow
    {
        public string Name = "Background";
        public LayerVo Layer = UILayers.NormalLayer;
        public Type ViewType;
        public bool Active;
        public bool IsLoading;
        public bool IsCacha;
        public bool IsCachaAll;
        public GameObject View;
        public UIBaseView ViewScript;
        public string PrefabPath = "";

        public UIWindow(string Name, LayerVo Layer, Type View, string PrefabPath, bool IsCacha = true)
        {
            this.Name = Name;
            this.Layer = Layer;
            this.ViewType = View;
            this.IsCacha = IsCacha;
            this.PrefabPath = PrefabPath;
        }
    }
}
