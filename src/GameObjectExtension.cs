/*
 * Extension methods that run or stop GActions on a GameObject by passing it to the matching
 * GActionManager calls.
 */
using Fish;
using UnityEngine;

public static class GameObjectExtension
{
    public static void RunAction(this GameObject go, GAction act)
    {
        GActionManager.Run(go, act);
    }

    public static void StopAction(this GameObject go, GAction act)
    {
        GActionManager.Stop(go, act);
    }

    public static void StopAllActions(this GameObject go)
    {
        GActionManager.StopAll(go);
    }
}
