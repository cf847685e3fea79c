/*
 * Sets up one root canvas for a UI layer: screen-space-camera mode, a CanvasScaler that scales
 * with screen size, and a raycaster. It also stacks the window canvases placed under it. SetLayer
 * assigns the LayerVo that supplies plane distance and base order. updateLayer then walks the
 * child UICanvas components in hierarchy order, stacks the active ones upward, and sends
 * UI_LAYER_REORDER.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class UICanvasLayer : MonoBehaviour
    {
        Canvas canvas;//画布组件
        CanvasScaler canvas_scaler;//画布组件
        GraphicRaycaster graphic_raycaster;//交互组件
        LayerVo layerVo;//层级
        void Awake()
        {
            this.gameObject.layer = 5;
            //渲染器设置
            canvas = this.gameObject.GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = this.gameObject.AddComponent<Canvas>();
            }
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            // A GameObject named HightLayer renders through DDZUIMgr's second UI camera, and every
            // other layer uses the main one.
            if (this.gameObject.name == "HightLayer")
            {
                canvas.worldCamera = MonoSingleton<DDZUIMgr>.Instance.uicamera2;
            }
            else
            {
                canvas.worldCamera = MonoSingleton<DDZUIMgr>.Instance.uicamera;
            }

            canvas.sortingLayerName = "UI";
            //画布设置
            canvas_scaler = this.gameObject.GetComponent<CanvasScaler>();
            if (canvas_scaler == null)
            {
                canvas_scaler = this.gameObject.AddComponent<CanvasScaler>();
            }
            canvas_scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // Expand grows the canvas in one direction so the whole reference resolution stays on
            // screen.
            canvas_scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            canvas_scaler.referenceResolution = DDZUIMgr.Resolution;

            //交互组件
            graphic_raycaster = this.gameObject.GetComponent<GraphicRaycaster>();
            if (graphic_raycaster == null)
            {
                graphic_raycaster = this.gameObject.AddComponent<GraphicRaycaster>();
            }

        }
        /// <summary>
        /// 设置摄像机
        /// </summary>
        /// <param name="camera"></param>
        public void SetCamera(Camera camera)
        {
            canvas.worldCamera = camera;
        }
        /// <summary>
        /// 设置排序层级名称
        /// </summary>
        public void SetSortingLayerName(string layerName)
        {
            canvas.sortingLayerName = layerName;
        }
        /// <summary>
        /// 设置层级
        /// </summary>
        /// <param name="layer"></param>
        public void SetLayer(LayerVo layer)
        {
            // updateLayer returns early until this has been called, and Awake must already have
            // set canvas.
            layerVo = layer;
            canvas.planeDistance = layer.PlaneDistance;
            canvas.sortingOrder = layer.OrderInLayer;
        }

        /// <summary>
        /// 更新层级
        /// </summary>
        public void updateLayer()
        {
            if (layerVo == null)
            {
                return;
            }
            // Without the includeInactive argument, UICanvas components on inactive objects are
            // left out.
            UICanvas[] uicanvases = transform.GetComponentsInChildren<UICanvas>();

            int nn = 0;
            UICanvas fastui = null;
            for (int i = 0; i < uicanvases.Length; i++)
            {
                UICanvas view = uicanvases[i];
                // Windows on the scene layer all share the layer's base order. The check compares
                // names through LayerVo's == operator.
                if (layerVo == UILayers.SceneLayer)
                {
                    uicanvases[i].SetOrder(layerVo.OrderInLayer);
                }
                else
                {
                    if (uicanvases[i].gameObject.activeSelf)
                    {
                        // The first window in the list starts at the layer base, and each later
                        // active one sits ten above the MaxLayer of the window listed just before
                        // it. With base 2000, a window whose children reach 2005 gets 2000, and
                        // the next one gets 2015, so later windows draw on top.
                        if (fastui != null)
                        {
                            uicanvases[i].SetOrder(fastui.MaxLayer + 10);
                        }
                        else
                        {
                            uicanvases[i].SetOrder(layerVo.OrderInLayer + nn * 10);
                        }
                        nn++;
                    }
                    fastui = view;

                }


            }

            // Sent after every window has a new order, so listeners see the final MaxLayer values.
            EventCenter.Instance.SendEvent(UIEventType.UI_LAYER_REORDER);

        }

    }

}
