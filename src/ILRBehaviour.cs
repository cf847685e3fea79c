/*
 * A Unity component that ties a GameObject to a hot-update behaviour class chosen by name. Awake
 * asks ILRManager to create the script behaviour for ClassName, and OnDestroy asks it to destroy
 * that behaviour only if creation was started. The component also offers inspector-set cached
 * GameObjects and a string parameter for script code to read. For two class names, when the native
 * check reports VELNEZO, Awake starts a coroutine that waits for a node named line3 and replaces
 * its text with a fixed string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GamePlugin;

public class ILRBehaviour : MonoBehaviour
{
    [Tooltip("游戏对象的缓存列表")]
    public List<GameObject> CacheObjects = new List<GameObject>();

    [Tooltip("缓存的字符串参数")]
    public string CacheParam = string.Empty;

    public string ClassName;
    /// <summary>
    /// Set once creation has been handed to the manager; it blocks a second creation and tells
    /// OnDestroy whether to release the behaviour.
    /// </summary>
    bool _isCreateHotBhv;

    void Awake()
    {
        // This call sits outside the try, so an exception while creating the behaviour is not
        // caught by the handler below.
        AwakeBehaviour(ClassName);
        try
        {
            Debug.Log("[ILRBehaviour]Awake Behavior:" + ClassName);
            if (string.IsNullOrEmpty(ClassName))
            {
                Debug.LogWarning("[ILRBehaviour]Awake Behavior is empty:" + ClassName + " gameObject:" + gameObject.name);
            }
            else if (!string.IsNullOrEmpty(ClassName))
            {
                // Only these two classes, and only when the native check reports VELNEZO.
                if (ClassName.Equals("UILoginNew") || ClassName.Equals("Loading"))
                {
                    if (NativeInterface.isVELNEZO())
                    {
                        ChangeVELNEZO(ClassName);
                    }
                }
            }
        }
        catch (System.Exception)
        {
            // An exception from the native check or from starting the coroutine is logged here and
            // swallowed, so Awake still completes.
            Debug.LogWarning("[ILRBehaviour]ChangeVELNEZO error!: Awake Behavior:" + ClassName + " gameObject:" + gameObject.name);
        }
    }

    void OnDestroy()
    {
        if (_isCreateHotBhv)
        {
            // The manager may already be gone, for example during shutdown, so the destroy call is
            // skipped when it is not valid.
            if (ILRManager.IsValid)
            {
                ILRManager.Instance.DestroyHotBehaviour(this);
            }
        }
    }

    public void AwakeBehaviour(string className)
    {
        if (string.IsNullOrEmpty(className))
        {
            return;
        }

        // A second call after creation only logs a warning and leaves ClassName unchanged.
        if (_isCreateHotBhv)
        {
            Fish.GameLogger.LogWarning("ILRBehaviour " + ClassName + " is initialized.");
            return;
        }

        if (ILRManager.IsValid)
        {
            // The flag and ClassName are set before CreateHotBehaviour runs, so if that call
            // throws, OnDestroy will still call DestroyHotBehaviour.
            _isCreateHotBhv = true;
            ClassName = className;
            ILRManager.Instance.CreateHotBehaviour(this, className);
        }
        else
        {
            // With no valid manager nothing is created and the flag stays false, so a later call
            // can try again.
            Fish.GameLogger.LogError("ILRManager is not Valid! : " + className);
        }
    }

    public GameObject GetCacheObject(string name)
    {
        foreach(var item in CacheObjects)
        {
            // Returns the first entry whose name matches; null entries are skipped, and later
            // duplicates are never reached.
            if (item != null && item.name == name) 
                return item;
        }

        Fish.GameLogger.LogWarning("Not found cached game object by name: " + name);
        return null;
    }

    public GameObject GetCacheObject(int index)
    {
        // An out-of-range index logs a warning and returns null instead of throwing; an entry
        // inside the range may itself be null.
        if (index >= 0 && index < CacheObjects.Count) 
            return CacheObjects[index];

        Fish.GameLogger.LogWarning(string.Format("Not found cached game object by index: {0}", index));
        return null;
    }

    public void ChangeVELNEZO(string className)
    {
        Debug.Log("[ILRBehaviour]start change VELNEZO");
        StartCoroutine(DoChangeVELNEZO(className));
    }

    /// <summary>
    /// Chooses the search path: a fixed path for Loading, the default for UILoginNew and
    /// UILoginView, and for any other name the first hierarchy path ending in line3, keeping the
    /// default if none is found.
    /// </summary>
    public System.Collections.IEnumerator DoChangeVELNEZO(string className)
    {
        Transform t = null;
        string findPath = "privacBanner/isbn/line3";
        if (className.Equals("Loading"))
        {
            findPath = "bg1/info/isbn/line3";
        }
        else if (className.Equals("UILoginView"))
        {

        }
        else
        {
            string[] nodes = PrintHierarchy(this.gameObject);
            Debug.Log(ClassName + " nodes: " + string.Join("\n", nodes));
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i].EndsWith("line3"))
                {
                    findPath = nodes[i];
                    break;
                }
            }
        }

        // Polls once per frame until the node exists, because it may be created after Awake; if it
        // never appears, the coroutine keeps polling for as long as it runs.
        while (t == null)
        {
            t = this.transform.Find(findPath);
            yield return null;
        }

        // TextMeshPro is tried before the legacy Text component; if neither is present, the
        // coroutine ends without changing anything.
        TMPro.TextMeshProUGUI text1 = t.gameObject.GetComponent<TMPro.TextMeshProUGUI>();
        if (text1 != null)
        {
            text1.text = @"©Sample Creator　游戏著作权人：示例科技有限公司　出版单位：示例电子出版社";
            Debug.Log("[" + className + "]Set VELNEZO, textMeshPro");
            yield break;
        }

        UnityEngine.UI.Text text2 = t.gameObject.GetComponent<UnityEngine.UI.Text>();
        if (text2 != null)
        {
            text2.text = @"©Sample Creator　游戏著作权人：示例科技有限公司　出版单位：示例电子出版社";
            Debug.Log("[" + className + "]Set VELNEZO, text");
            yield break;
        }
    }

    // 遍历并输出节点路径
    public static string[] PrintHierarchy(GameObject rootObject)
    {
        if (rootObject == null)
        {
            // A null root gives null, not an empty array.
            return null;
        }

        List<string> list = new List<string>();
        // The root's own name is left out, so each path is relative and works with transform.Find;
        // a child bg1 with a child info yields "bg1" and then "bg1/info".
        PrintChildrenRecursive(rootObject.transform, list, "");
        return list.ToArray();
    }

    // 递归查找子节点路径
    private static void PrintChildrenRecursive(Transform parent, List<string> paths, string prefix)
    {
        // 遍历当前节点的所有子节点
        foreach (Transform child in parent)
        {
            // 拼接当前路径
            string currentPath = prefix + child.gameObject.name;
            // Paths are added depth-first, each parent before its descendants.
            paths.Add(currentPath);
            // 递归遍历该子节点的子节点
            PrintChildrenRecursive(child, paths, currentPath + "/");
        }
    }
}
