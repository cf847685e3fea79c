/*
 * Maintains the stack of popup windows under one canvas through static state shared by every
 * caller. Load, LoadFromMiniPackage and AddPrefab each produce a UIPopupProperty, record the
 * recent-open history and call Add. Add inserts a node by the property's order, sets the matching
 * sibling index and restacks z positions by depth. Post queues deferred loads or actions, and
 * LateUpdate releases them one per frame while PostNext is true. Destroying a popup's
 * UIPopupProperty raises UI_POPUP_CLOSE, which removes its node here. Awake must have run before
 * any static loader is called, because the loaders reach the canvas through inst.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using YooAsset;
using Object = UnityEngine.Object;

namespace Fish
{
    public class UIPopup : MonoBehaviour
    {
        public Transform canvas;

        public static UIPopup inst { get; private set; }
        /// <summary>
        /// Sorted by ascending order and kept in the same sequence as the canvas children that Add
        /// positions.
        /// </summary>
        private static readonly List<NodeInfo> nodes = new List<NodeInfo>();
        /// <summary>
        /// Sorted by descending order, so the highest order is taken first; posts with equal order
        /// keep the order they were posted in.
        /// </summary>
        private static readonly List<PostInfo> posts = new List<PostInfo>();
        /// <summary>
        /// LateUpdate clears this when it takes a post, and nothing in this class sets it back, so
        /// later posts wait until PostNext is set to true again.
        /// </summary>
        public static bool PostNext = true;

        /// <summary>
        /// Holds at most the 10 most recently opened node names, oldest first.
        /// </summary>
        private static readonly Queue<string> _openQueue = new Queue<string>(10);
        private static readonly List<string> _tempList = new List<string>();

        struct NodeInfo
        {
            public string nodeName;
            public float order;
            public float depth;
        }

        struct PostInfo
        {
            public string bundleName;
            public string prefabName;
            public float order;
            public Action action;
        }

        private static void BIShopOpen(string nodeName)
        {
            if (_openQueue.Count >= 10)
                _openQueue.Dequeue();

            _openQueue.Enqueue(nodeName);

            // 当前为新手商城界面时，上报BI
            if (nodeName == "ui_shop_newer_newer_shop")
            {
                _tempList.Clear();
                foreach (var item in _openQueue)
                {
                    _tempList.Add(item);
                }

                _tempList.Reverse();
                var pool = Game.playing ? "table" : "lobby";
                BI.Inst.ReportBi(123302, "proj_pool", pool, "proj_param01", _tempList.ToArray());
            }
        }

        public static GameObject Load(string bundleName, string prefabName, bool checkReduplicate = true)
        {
            // Nodes are keyed by bundle and prefab joined with an underscore: ui_shop and main
            // give ui_shop_main.
            var nodeName = bundleName + "_" + prefabName;
            if (CheckReduplicate(nodeName, checkReduplicate))
            {
                return null;
            }

            UIPopupProperty pop = Asset.LoadPrefab<UIPopupProperty>(inst.canvas, bundleName, prefabName, true);
            // The window event fires before the null check, so it is raised even when the load
            // returns nothing.
            EventCenter.Trigger(Events.UI_POPUP_WINDOW, bundleName, prefabName);
            if (pop == null)
            {
                return null;
            }

            // BI
            BIShopOpen(nodeName);
            Add(nodeName, pop);

            return pop.gameObject;
        }

        public static T Load<T>(string bundleName, string prefabName, bool checkReduplicate = true) where T : Component
        {
            var pop = Load(bundleName, prefabName, checkReduplicate);
            if (pop == null)
            {
                return null;
            }

            return pop.GetComponent<T>();
        }
        
        /// <summary>
        /// 从迷你包中加载界面预制体
        /// </summary>
        /// <param name="bundleName"></param>
        /// <param name="prefabName"></param>
        /// <returns></returns>
        public static GameObject LoadFromMiniPackage(string bundleName, string prefabName, bool checkReduplicate = true)
        {
            // Only paths starting with Assets/ are accepted; bundleName must not be null, because
            // StartsWith is called on it.
            if (string.IsNullOrEmpty(prefabName) || !bundleName.StartsWith("Assets/"))
                return null;
            var nodeName = bundleName + "_" + prefabName;
            if (CheckReduplicate(nodeName, checkReduplicate))
                return null;

            var location = $"{bundleName}/{prefabName}";
            var package = YooAssets.GetPackage(Game.MiniGamesPackageName);
            // An unknown location returns null before any load is attempted.
            if (!package.CheckLocationValid(location))
                return null;

            AssetOperationHandle prefabHandle = package.LoadAssetSync<GameObject>(location);
            if (prefabHandle.Status == EOperationStatus.Succeed)
            {
                GameObject prefabObject = null;
                if (prefabHandle.AssetObject != null)
                    prefabObject = Instantiate(prefabHandle.AssetObject as GameObject);
                if (prefabObject == null)
                {
                    prefabHandle.Release();
                }
                else
                {
                    // The load handle goes to an AutoReleaseHandle on a HandleWatch child of the
                    // instance, tying it to that object; if instantiation fails, the handle is
                    // released at once instead.
                    var releaseGo = new GameObject("HandleWatch");
                    var monoRelease = releaseGo.AddComponent<AutoReleaseHandle>();
                    monoRelease.Handle = prefabHandle;
                    releaseGo.transform.SetParent(prefabObject.transform);
                }

                if (prefabObject == null)
                    return null;

                // A location of Assets/UI/shop.prefab gives the name shop.
                prefabObject.name = System.IO.Path.GetFileNameWithoutExtension(location);

                if (inst.canvas != null)
                    Utils.SetParent(prefabObject.transform, inst.canvas);

                UIPopupProperty pop = prefabObject.GetComponent<UIPopupProperty>();
                if (pop == null)
                {
                    pop = prefabObject.AddComponent<UIPopupProperty>();
                }

                EventCenter.Trigger(Events.UI_POPUP_WINDOW, bundleName, prefabName);

                // BI
                BIShopOpen(nodeName);
                Add(nodeName, pop);

                return pop.gameObject;
            }
            else
            {
                prefabHandle.Release();
                Debug.LogError("加载预制体资源失败 : " + location);
                return null;
            }
        }

        /// <summary>
        /// Registers an object created elsewhere as a popup, without checking for duplicates or
        /// changing its parent; it returns false only for a null prefab.
        /// </summary>
        public static bool AddPrefab(GameObject prefab, string bundleName, string prefabName)
        {
            if (prefab == null)
                return false;

            UIPopupProperty pop = prefab.GetComponent<UIPopupProperty>();
            if (pop == null)
            {
                pop = prefab.AddComponent<UIPopupProperty>();
            }

            EventCenter.Trigger(Events.UI_POPUP_WINDOW, bundleName, prefabName);
            
            var nodeName = bundleName + "_" + prefabName;
            // BI
            BIShopOpen(nodeName);
            Add(nodeName, pop);

            return true;
        }

        public static void Post(string bundleName, string prefabName, float order = 10, Action action = null)
        {
            // Inserts before the first post with a lower order: existing orders [20, 10, 10] plus
            // a new 10 give [20, 10, 10, new].
            int i = 0;
            for (var count = posts.Count; i < count; i++)
            {
                if (posts[i].order < order)
                    break;
            }

            PostInfo info;
            info.bundleName = bundleName;
            info.prefabName = prefabName;
            info.order = order;
            info.action = action;
            posts.Insert(i, info);
        }

        public static T Copy<T>(T original) where T : Object
        {
            // Only instantiates under the canvas; the copy is not added to nodes.
            return Instantiate(original, inst.canvas);
        }

        public static void OnNodeDestroy(string nodeName)
        {
            for (int i = 0, count = nodes.Count; i < count; i++)
            {
                if (nodes[i].nodeName == nodeName)
                {
                    // Only the first node with this name is removed.
                    nodes.RemoveAt(i);
                    break;
                }
            }

            // 所有面板界面关闭之后触发的通知
            if (nodes.Count <= 1)
            {
                EventCenter.Trigger(Events.UI_POPUP_CLEAR);
            }
        }

        public static void Clear()
        {
            // Destroy is deferred, so nodes is emptied now; each destroyed popup's later
            // UI_POPUP_CLOSE finds no node to remove but still raises UI_POPUP_CLEAR again.
            for (var i = inst.canvas.childCount - 1; i >= 0; i--)
            {
                Destroy(inst.canvas.GetChild(i).gameObject);
            }

            nodes.Clear();
        }

        public static bool CheckReduplicate(string nodeName, bool checkReduplicate)
        {
            if (!checkReduplicate)
            {
                return false;
            }

            for (int i = 0, count = nodes.Count; i < count; i++)
            {
                if (nodes[i].nodeName == nodeName)
                {
                    return true;
                }
            }

            return false;
        }

        static void Add(string nodeName, UIPopupProperty pop)
        {
            pop.nodeName = nodeName;
            int i = 0;
            for (int count = nodes.Count; i < count; i++)
            {
                // A new node goes after all nodes with the same or a lower order: with orders [0,
                // 10, 20], a new 10 is inserted at index 2.
                if (nodes[i].order > pop.order) break;
            }

            NodeInfo info;
            info.nodeName = nodeName;
            info.order = pop.order;
            info.depth = pop.depth;
            nodes.Insert(i, info);
            // The sibling index equals the node index, which requires every canvas child to be a
            // registered popup in the same order.
            pop.transform.SetSiblingIndex(i);
            float posZ = 0;
            // Restacks every child: z starts at 0 and drops by each popup's depth, so depths 1, 1,
            // 2 give z 0, -1, -2; children without a UIPopupProperty are logged and do not shift
            // z.
            for (int j = 0, count = inst.canvas.childCount; j < count; j++)
            {
                Transform child = inst.canvas.GetChild(j);
                var pos = child.localPosition;
                pos.z = posZ;
                child.localPosition = pos;
                var tmppop = child.GetComponent<UIPopupProperty>();
                if (tmppop != null)
                {
                    posZ -= tmppop.depth;
                }
                else
                {
                    GameLogger.LogWarningFormat("Popup child error {0}", child.gameObject.name);
                }
            }
        }
        
        // 检测该界面是否已存在
        static bool CheckViewExist(string nodeName)
        {
            return CheckReduplicate(nodeName, true);
        }

        public int GetListViewCount()
        {
            // 此处时15004模块的指引，界面只打开但是模块mgr没有实例化对应模块，不认为界面打开
            // 对当前引导产生影响，所以多加了ui_base_touch_effect界面的校验
            if (CheckViewExist("ui_base_touch_effect"))
            {
                return nodes.Count - 1;
            }

            return nodes.Count;
        }

        void Awake()
        {
            // The first child serves as the canvas; inst is set here so the static loaders can
            // reach it.
            canvas = transform.GetChild(0);
            inst = this;
        }

        void Start()
        {
            EventCenter.Listen(Events.UI_POPUP_CLOSE, OnEvtPopupClose);
        }

        void OnDestroy()
        {
            inst = null;
            // The lists are static and outlive this component, so they are emptied when it is
            // destroyed.
            nodes.Clear();
            posts.Clear();
            EventCenter.Ignore(Events.UI_POPUP_CLOSE, OnEvtPopupClose);
        }

        void LateUpdate()
        {
            // At most one post is handled per frame, and only while PostNext is true.
            if (PostNext && posts.Count > 0)
            {
                PostInfo info = posts[0];
                posts.RemoveAt(0);
                PostNext = false;
                // A post with an action runs that action instead of loading its prefab.
                if (info.action != null)
                {
                    info.action?.Invoke();
                }
                else
                {
                    Load(info.bundleName, info.prefabName);
                }
            }
        }

        void OnEvtPopupClose(object[] arr)
        {
            // arr[0] is the node name sent by UIPopupProperty.OnDestroy.
            OnNodeDestroy((string)arr[0]);
        }
    }
}
