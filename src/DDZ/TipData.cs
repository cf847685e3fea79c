/*
 * Pairs a tip's display text with a Vector3 position used to place it.
 */
using QFramework;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ
{
    public class TipData
    {
        public string strDesc { get; set; }   // 文本内容
        public Vector3 pos { get; set; }       // 目标节点
    }

    
}
