/*
 * Static holder for one shared loading overlay, plus the resource loader and prefab path kept for
 * it.
 */
using System;
using QFramework;
using UnityEngine;

namespace Core
{
    public class CommonLoadingModel
    {
        public static string prefabPath = "resources://Res/commonloading";
        static CommonLoading node_loading;
        static ResLoader resLoader = ResLoader.Allocate();
        static CommonLoading prefab;

        public static void ShowLoading(string text = "", float timeout = 0, Action onTimeout = null)
        {
        }

        public static void HideLoading()
        {
            // With no overlay shown this does nothing, and clearing the reference makes a second
            // call a no-op.
            if (node_loading != null)
            {
                MonoBehaviour.Destroy(node_loading.gameObject);
                node_loading = null;
            }
        }
    }
}
