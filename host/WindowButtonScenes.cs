// The parts that the feature windows' own buttons need on their prefabs, beside those registered before them: the
// bag's right tabs stand in their own area (its right content two levels under it), which the bag hides when the left
// tab pressed has no right tabs.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterWindowButtons()
        {
            Engine.Prefabs.TryGetValue("UIBagMain", out System.Action<GameObject> before);
            Engine.Prefabs["UIBagMain"] = root =>
            {
                before?.Invoke(root);
                root.transform.Find("RightTab/Viewport/m_RightContent_RectTransform");
            };
        }
    }
}
