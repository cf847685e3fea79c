/*
 * Lets components be ticked by one shared manager instead of by their own Update. Each
 * ManualUpdateBehaviour registers in OnEnable and unregisters in OnDisable, and the manager's
 * Update calls ManualUpdate on every registered entry. The manager is found or created on the
 * first registration and survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ManualUpdateBehaviour : MonoBehaviour
{
    public abstract void ManualUpdate();

    /// <summary>
    /// Subclasses that override OnEnable or OnDisable must call base, or they are never registered
    /// or removed.
    /// </summary>
    protected virtual void OnEnable()
    {
        ManualUpdateManager.Add(this);
    }

    protected virtual void OnDisable()
    {
        ManualUpdateManager.Remove(this);
    }
}


public class ManualUpdateManager : MonoBehaviour
{
    static ManualUpdateManager instance;
    List<ManualUpdateBehaviour> mUpdateList = new List<ManualUpdateBehaviour>();
    public static void Add(ManualUpdateBehaviour behave)
    {
        if (!instance)
        {
            instance = UnityEngine.Object.FindObjectOfType <ManualUpdateManager>();
            if (!instance)
            {
                //场景中没有，就自动创建一个
                GameObject go = new GameObject("ManualUpdateManager");
                instance = go.AddComponent<ManualUpdateManager>();
            }
        }
        if (instance)
        {
            instance.mUpdateList.Add(behave);
        }
    }

    public static void Remove(ManualUpdateBehaviour behave)
    {
        if (instance)
        {
            instance.mUpdateList.Remove(behave);
        }
    }

    void Awake()
    {
        // A second manager disables itself, so only the first one ticks the list.
        if (instance && instance != this)
        {
            this.enabled = false;
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        this.gameObject.layer = LayerMask.NameToLayer("UI");
    }

    void Update()
    {
        // Walking backwards means that removing the current entry does not skip one that has not
        // been visited yet.
        for (int i = mUpdateList.Count - 1; i >= 0; i--)
        {
            var update = mUpdateList[i];
            // Destroyed components compare as false and are pruned here instead of being called.
            if (!update)
            {
                mUpdateList.RemoveAt(i);
                continue;
            }
            update.ManualUpdate();
        }
    }
}
