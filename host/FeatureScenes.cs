// The feature families' windows whose readers take their parts by position or by their kind: the glory road's left
// tabs (rules, then ranks) stand in its tab list in that order; the puzzle sign-in's claim and unlock buttons are UI
// objects (RectTransform), which it moves.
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
            Engine.Prefabs["UIActivityPuzzleView"] = root =>
            {
                foreach (string button in new[] { "objClaimBtn", "objUnlockBtn" })
                    root.transform.Find(button).gameObject.AddComponent<RectTransform>();
            };
        }
    }
}
