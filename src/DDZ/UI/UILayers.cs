/*
 * Declares the named UI layers as LayerVo values, each pairing a camera plane distance with a base
 * sorting order. Going down the list, plane distance shrinks and base order grows, so later layers
 * sit nearer the camera and draw above earlier ones. LayerVo equality goes by name, not by
 * reference.
 */
using System;
using UnityEngine;

namespace DDZ.UI
{
    //层级定义
    /// <summary>
    /// 层级定义
    /// </summary>
    public class UILayers
    {
        //背景层级
        public static LayerVo BackgroudLayer = new LayerVo(nameof(BackgroudLayer), 1000, -100);
        //场景层
        public static LayerVo SceneLayer = new LayerVo(nameof(SceneLayer), 900, 1);
        //普通：v1021，普通界面层和弹窗层有差值
        public static LayerVo NormalLayer = new LayerVo(nameof(NormalLayer), 800, 2000);
        //信息层
        public static LayerVo InfoLayer = new LayerVo(nameof(InfoLayer), 700, 3000);
        //确认窗层，置顶层
        public static LayerVo UPInfoLayer = new LayerVo(nameof(UPInfoLayer), 600, 4000);
        //通知层
        public static LayerVo TipLayer = new LayerVo(nameof(TipLayer), 500, 5000);
        //置顶层
        public static LayerVo TopLayer = new LayerVo(nameof(TopLayer), 400, 6000);
        //特效提示层，最上层
        public static LayerVo TopTipsLayer = new LayerVo(nameof(TopTipsLayer), 300, 7000);

        //错误提示信息
        public static LayerVo HightLayer = new LayerVo(nameof(HightLayer), 100, 10000);
    }
    /// <summary>
    /// 层级数据
    /// </summary>
    public class LayerVo
    {
        public string Name = "";
        public int PlaneDistance;
        /// <summary>
        /// Base sortingOrder. UICanvasLayer gives it to the layer canvas and uses it as the order
        /// of the first window in the layer.
        /// </summary>
        public int OrderInLayer;
        public LayerVo(string Name, int PlaneDistance, int OrderInLayer)
        {
            this.Name = Name;
            this.OrderInLayer = OrderInLayer;
            this.PlaneDistance = PlaneDistance;
        }
        public override string ToString()
        {
            return String.Format("LayerVo: , Name:{0} , PlaneDistance:{1}, OrderInLayer: {2}", Name, PlaneDistance, OrderInLayer);
        }

        /// <summary>
        /// Two null references are equal, and null never equals a non-null value. Otherwise
        /// equality is an ordinal match of Name, and a null or empty Name gives false even when
        /// both sides are the same object.
        /// </summary>
        public static bool operator ==(LayerVo a, LayerVo b)
        {
            if (object.ReferenceEquals(null, a))
            {
                return ReferenceEquals(a, b);
            }
            if (object.ReferenceEquals(null, b))
            {
                return ReferenceEquals(a, b);
            }
            if (string.IsNullOrEmpty(a.Name) || string.IsNullOrEmpty(b.Name))
            {
                return false;
            }

            return a.Name.Equals(b.Name, StringComparison.Ordinal);
        }
        public static bool operator !=(LayerVo a, LayerVo b)
        {
            return !(a == b);
        }
    }


}
