/*
 * Keeps a window's Canvas and its child renderers and canvases sorted as one block above a base
 * order. A scan records each child's own sortingOrder. SetOrder then places the root canvas at the
 * given order, shifts each recorded child by that amount, and tracks the highest order used in
 * MaxLayer. UICanvasLayer.updateLayer reads MaxLayer to stack the next window above this one.
 * Objects added later can be put above everything (ByMax) or offset like the original children
 * (ByBase). Children created after Awake follow later SetOrder calls only after
 * ResetOrderArrayAfterInitView scans again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    /// <summary>
    /// 挂在窗口上的管理自身相应层级管理器
    /// </summary>
    public class UICanvas : MonoBehaviour
    {
        public Canvas canvas;
        public GraphicRaycaster graphic_raycaster;
        /// <summary>
        /// 相对父层级多少
        /// </summary>
        public int relative_order = 0;
        /// <summary>
        /// 渲染组件
        /// </summary>
        public Renderer[] renderers;
        /// <summary>
        /// Parallel to renderers, holding each sortingOrder read at the last scan. Repeated
        /// SetOrder calls therefore shift from that value instead of stacking offsets: a child
        /// recorded at 5 becomes 2005 after SetOrder(2000) and 2015 after SetOrder(2010).
        /// </summary>
        public int[] renderersLayer;
        /// <summary>
        /// 画布组件
        /// </summary>
        public Canvas[] canvases;
        /// <summary>
        /// Parallel to canvases, holding their sortingOrder from the last scan.
        /// </summary>
        public int[] canvasesLayer;
        /// <summary>
        /// 界面最上面层级
        /// </summary>
        public int MaxLayer = 0;
        void Awake()
        {
            //渲染器设置
            canvas = transform.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = this.gameObject.AddComponent<Canvas>();
            }
            canvas.overridePixelPerfect = true;
            canvas.pixelPerfect = false;
            // overrideSorting lets this canvas sort by its own sortingOrder instead of the parent
            // canvas order, which SetOrder relies on.
            canvas.overrideSorting = true;
            canvas.sortingLayerName = "UI";
            canvas.additionalShaderChannels = AdditionalCanvasShaderChannels.TexCoord1;
            //一定要存在交互组件
            graphic_raycaster = transform.GetComponent<GraphicRaycaster>();
            if (graphic_raycaster == null)
            {
                graphic_raycaster = this.gameObject.AddComponent<GraphicRaycaster>();
            }

            // The scan runs only after canvas is assigned, because it compares child canvas names
            // against it.
            ResetOrderArrayAfterInitView();
        }
        /// <summary>
        /// 设置画布的层级
        /// </summary>
        /// <param name="relative_order"></param>
        public void SetOrder(int relative_order)
        {
            this.relative_order = relative_order;
            canvas.sortingOrder = relative_order;
            // Reset here so MaxLayer reflects only the children shifted in this pass.
            MaxLayer = relative_order;
            SetChildrenOrder(relative_order);

        }

        /// <summary>
        /// 设置子层级(后面几层调用的函数，第一层级导致后面上不去或者显示有问题)
        /// </summary>
        /// <param name="relative_order"></param>
        public void SetChildrenOrder(int relative_order)
        {
            if (renderers != null)
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    var renderer = renderers[i];
                    // Only children recorded below the base are shifted, and null slots are
                    // skipped. With base 2000, a child recorded at 5 goes to 2005 and raises
                    // MaxLayer. A child recorded at 2005 by a rescan after an earlier shift is not
                    // below 2000, so it stays put instead of reaching 4005 and does not count
                    // toward MaxLayer.
                    if (renderer != null && renderersLayer[i] < relative_order)
                    {
                        int l = renderersLayer[i] + relative_order;
                        renderer.sortingOrder = l;
                        if (l > MaxLayer)
                            MaxLayer = l;
                    }
                }
            }

            if (canvases != null)
            {
                for (int i = 0; i < canvases.Length; i++)
                {
                    var renderer = canvases[i];
                    if (renderer != null && canvasesLayer[i] < relative_order)
                    {
                        int l = canvasesLayer[i] + relative_order;
                        renderer.sortingOrder = l;
                        if (l > MaxLayer)
                            MaxLayer = l;
                    }
                }
            }
        }
        /// <summary>
        /// 界面创建进来刷新数组
        /// </summary>
        public void ResetOrderArrayAfterInitView()
        {
            // Passing true includes inactive children, and the result also holds any renderer on
            // this GameObject itself.
            var renderers = transform.GetComponentsInChildren<Renderer>(true);
            if (null != renderers && renderers.Length > 0)
            {
                this.renderers = new Renderer[renderers.Length];
                this.renderersLayer = new int[renderers.Length];
                for (int i = 0; i < renderers.Length; i++)
                {
                    var renderer = renderers[i];
                    // Disabled renderers leave a null slot that SetChildrenOrder skips, so a
                    // renderer disabled at scan time is not shifted even if enabled later.
                    if (renderer.enabled)
                    {
                        this.renderers[i] = renderer;
                        if (renderer)
                            this.renderersLayer[i] = renderer.sortingOrder;
                    }
                }
            }
            var canvases = transform.GetComponentsInChildren<Canvas>(true);
            if (null != canvases && canvases.Length > 0)
            {
                //此版本为翻转预制体上多个canvas的几个还原改序不是递增方式重写时，虽然改序但是我们本身不改变后面效果是不会改的
                this.canvases = new Canvas[canvases.Length - 1];
                this.canvasesLayer = new int[canvases.Length - 1];
                bool isInit = false;
                for (int i = 0; i < canvases.Length; i++)
                {
                    var canvas = canvases[i];
                    canvas.overridePixelPerfect = true;
                    canvas.pixelPerfect = false;
                    if (canvas.name.Equals(this.canvas.name, StringComparison.Ordinal))
                    {
                        isInit = true;
                    }
                    else
                    {
                        if (isInit)
                        {
                            this.canvases[i - 1] = canvas;
                            this.canvasesLayer[i - 1] = canvas.sortingOrder;
                        }
                        else
                        {
                            this.canvases[i] = canvas;
                            this.canvasesLayer[i] = canvas.sortingOrder;
                        }
                    }
                }
            }
            // Applies the current base to the newly recorded children, so a rescan after SetOrder
            // keeps the window at its place.
            SetChildrenOrder(relative_order);
        }

        public void SetAddGameObjectOrderByMax(GameObject addObject)
        {
            if (addObject != null)
            {
                var canvases = addObject.GetComponentsInChildren<Canvas>(true);
                if (null != canvases && canvases.Length > 1)//表示包含子层级
                {
                    // Starts at 1, skipping the first canvas returned, which is addObject's own
                    // canvas when it has one.
                    for (int i = 1; i < canvases.Length; i++)
                    {
                        var canvas = canvases[i];
                        if (canvas)
                        {
                            canvas.overridePixelPerfect = true;
                            canvas.pixelPerfect = false;
                            canvas.sortingLayerName = "UI";
                            // All added canvases and renderers get the same order, one above the
                            // highest used: MaxLayer 2005 gives 2006. MaxLayer is not raised, and
                            // these parts are not in the arrays, so a later SetOrder leaves them
                            // where they are unless a rescan picks them up.
                            canvas.sortingOrder = MaxLayer+1;
                        }
                    }
                }

                var renderers = addObject.GetComponentsInChildren<Renderer>(true);
                if (null != renderers && renderers.Length > 0)
                {
                    for (int i = 0; i < renderers.Length; i++)
                    {
                        var renderer = renderers[i];
                        if (renderer != null && renderer.enabled)
                        {
                            renderer.sortingLayerName = "UI";
                            renderer.sortingOrder = MaxLayer + 1;
                        }
                    }
                }
            }
        }
        public void SetAddGameObjectOrderByBase(GameObject addObject)
        {
            if (addObject != null)
            {
                var canvases = addObject.GetComponentsInChildren<Canvas>(true);
                if (null != canvases && canvases.Length > 1)//表示包含子层级
                {
                    for (int i = 1; i < canvases.Length; i++)
                    {
                        var canvas = canvases[i];
                        if (canvas)
                        {
                            canvas.overridePixelPerfect = true;
                            canvas.pixelPerfect = false;
                            canvas.sortingLayerName = "UI";
                            // Adds the base to the canvas's current order, so an order of 3 under
                            // base 2000 becomes 2003. Calling this twice on the same object adds
                            // the base twice.
                            canvas.sortingOrder += relative_order;
                        }
                    }
                }

                var renderers = addObject.GetComponentsInChildren<Renderer>(true);
                if (null != renderers && renderers.Length > 0)
                {
                    for (int i = 0; i < renderers.Length; i++)
                    {
                        var renderer = renderers[i];
                        if (renderer != null && renderer.enabled)
                        {
                            renderer.sortingLayerName = "UI";
                            // Renderers get the same offset as the canvases above, and disabled
                            // ones are left unchanged.
                            renderer.sortingOrder += relative_order;
                        }
                    }
                }
            }
        }
        void OnDestroy()
        {
            canvas = null;
            graphic_raycaster = null;
            renderers = null;
            canvases = null;
            renderersLayer = null;
            canvasesLayer = null;
        }
    }
}
