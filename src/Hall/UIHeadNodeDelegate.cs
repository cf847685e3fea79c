/*
 * Callback interface with five parameterless click handlers, for head, name, title, rank and VIP;
 * an implementer must define all five.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DDZ;
using DG.Tweening;
using TMPro;

namespace Hall
{
    /// <summary>
    /// 头像回调接口
    /// </summary>
    public interface UIHeadNodeDelegate
    {
        void OnHeadClick();
        void OnNameClick();
        void OnTitleClick();
        void OnRankClick();
        void OnVipClick();
    }
}
