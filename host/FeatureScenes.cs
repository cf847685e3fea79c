// The feature families' windows whose readers take their parts by position: the glory road's left tabs (rules, then
// ranks) stand in its tab list in that order.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void RegisterFeatures()
        {
            Engine.Prefabs["UIGloryRoadMain"] = root =>
            {
                Transform tabs = root.transform.Find("ContentRoot/LeftTab/Viewport/Content");
                tabs.Find("ruleTab");
                tabs.Find("rankTab");
            };
        }
    }
}
