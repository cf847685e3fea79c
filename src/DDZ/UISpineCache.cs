using Coffee.UIExtensions;
using Spine.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DDZ
{
    /// <summary>
    /// 序列帧缓存
    /// </summary>
    [RequireComponent(typeof(SkeletonAnimation))]
    public class UISpineCache : MonoBehaviour
    {
         
    }
}
