/*
 * Keeps a list of GameObjects that can be edited in the inspector and finds entries by name or by
 * index. When nothing matches, it logs a warning and returns null.
 */
using Fish;
using UnityEngine;
using System.Collections.Generic;
public class GameObjectList : MonoBehaviour
{
    /// <summary>
    /// 游戏对象的缓存列表、
    /// </summary>
    [Tooltip("游戏对象的缓存列表")]
    public List<GameObject> CacheObjects = new List<GameObject>();

    /// <summary>
    /// 获取缓存的游戏对象
    /// </summary>
    /// <param name="name">游戏对象名字</param>
    public GameObject GetCacheObject(string name)
    {
        foreach (GameObject go in CacheObjects)
        {
            // Null entries, such as destroyed or unassigned slots, are skipped. If two entries
            // share a name, the first one in list order is returned.
            if (go != null && go.name == name)
                return go;
        }

        GameLogger.LogWarning($"Not found cached game object by name: {name}");
        return null;
    }

    /// <summary>
    /// 获取缓存的游戏对象
    /// </summary>
    /// <param name="index">游戏对象列表下标</param>
    public GameObject GetCacheObject(int index)
    {
        // The range check turns an out-of-range index into a warning instead of an exception. A
        // slot that is itself null still returns null, but without a warning.
        if (index >= 0 && index < CacheObjects.Count)
        {
            return CacheObjects[index];
        }
        else
        {
            GameLogger.LogWarning($"Not found cached game object by index: {index}");
            return null;
        }
    }
}
