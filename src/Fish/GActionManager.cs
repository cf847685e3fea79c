/*
 * Run, Stop and Update all work on one static instance. Update first merges the pending pairs into
 * a list per GameObject, then steps every list with the frame's Time.deltaTime. Several actions on
 * one object run side by side, in the order they were run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// Runs GActions on their GameObjects. Actions started during a frame wait in cacheActions
    /// until the next Update, which Global calls once a frame; an action is dropped when it
    /// finishes or its object is destroyed.
    /// </summary>
    public class GActionManager
    {
        public static readonly GActionManager inst = new GActionManager();

        private readonly Dictionary<GameObject, List<GAction>> actions = new Dictionary<GameObject, List<GAction>>();
        private readonly List<KeyValuePair<GameObject, GAction>> cacheActions = new List<KeyValuePair<GameObject, GAction>>();

        public static void Run(GameObject go, GAction action)
        {
            if (go == null || action == null)
                return;
            // Start runs at once, so the action reads its starting values now. Its first Step
            // comes only in the next Update, after the pair leaves cacheActions.
            action.Start(go);
            inst.cacheActions.Add(new KeyValuePair<GameObject, GAction>(go, action));
        }

        public static void Stop(GameObject go, GAction action)
        {
            // The action is removed from both the pending and the running lists, so Stop works
            // whether or not Update has run since Run.
            inst.cacheActions.RemoveAll(pair => pair.Key == go && pair.Value == action);
            if (go != null && inst.actions.TryGetValue(go, out var list))
                list.Remove(action);
        }

        public static void StopAll(GameObject go)
        {
            inst.cacheActions.RemoveAll(pair => pair.Key == go);
            if (go != null)
                inst.actions.Remove(go);
        }

        public static void ClearAll()
        {
            inst.actions.Clear();
            inst.cacheActions.Clear();
        }

        public void Update()
        {
            foreach (var pair in cacheActions)
            {
                if (!actions.TryGetValue(pair.Key, out var list))
                    actions[pair.Key] = list = new List<GAction>();
                list.Add(pair.Value);
            }
            cacheActions.Clear();

            float dt = Time.deltaTime;
            // The keys are copied because entries are removed inside the loop. A destroyed
            // GameObject compares equal to null through Unity's overloaded ==, so its actions are
            // dropped without being stepped.
            foreach (var go in new List<GameObject>(actions.Keys))
            {
                if (go == null)
                {
                    actions.Remove(go);
                    continue;
                }
                var list = actions[go];
                // Each action is stepped once and removed when its Step returns true. An object
                // left with no actions loses its entry.
                list.RemoveAll(action => action.Step(dt));
                if (list.Count == 0)
                    actions.Remove(go);
            }
        }
    }
}
