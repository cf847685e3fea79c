// Stand-in for QFramework UIKit's UIManager: Init makes the UI root of the current scene, one child per UILevel.
using System;
using UnityEngine;

namespace QFramework
{
    public class UIManager : Singleton<UIManager>
    {
        GameObject root;

        UIManager() { }

        public void Init()
        {
            if (root != null) return;
            root = new GameObject("UIRoot");
            foreach (UILevel level in Enum.GetValues(typeof(UILevel)))
                new GameObject(level.ToString()).transform.SetParent(root.transform, false);
        }

        internal Transform Layer(UILevel level)
        {
            Init();
            return root.transform.Find(level.ToString());
        }
    }
}
