/*
 * Slides a set of RectTransforms in from alternating sides of a container with DOTween, ending at
 * the local positions captured during Init. While playing it disables any LayoutGroup on the same
 * object so layout does not override the tweened positions. When the last item's tween finishes,
 * it restores the group's original enabled state and invokes the completion callback. Init must
 * run before Play; Awake calls it, and OnEnable plays automatically when autoPlay is set.
 */
using System;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Core
{
public class UIContentAnimation : MonoBehaviour
{
    [SerializeField]
    [Tooltip("动画类型")]
    public UIContentAnimationType animationType = UIContentAnimationType.None;
    [Tooltip("动画时间")]
    [SerializeField]
    public float animationTime = 2f;

    [Tooltip("动画间隔时间")]
    [SerializeField]
    public float animationDelay = 0.5f;

    [Tooltip("起始位置偏移")]
    [SerializeField]
    public float startPosScale = 1f;

    [SerializeField]
    [Tooltip("需要动画化的对象")]
    public RectTransform[] items;

    [SerializeField]
    [Tooltip("容器，用于计算动画的位置")]
    public RectTransform container;

    [SerializeField]
    [Tooltip("Enable时自动播放")]
    public bool autoPlay = true;

    [SerializeField]
    [Tooltip("缓动效果")]
    public Ease easeType;

    [Tooltip("反向动画")]
    [SerializeField]
    public bool reverse;

    private Action completeCallback;

    private LayoutGroup _layoutGroup;
    private bool _layoutGroupEnable;

    private bool _initialed = false;
    private Vector3[] oriPositions;
    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        _initialed = true;
        _layoutGroup = GetComponent<LayoutGroup>();
        // Forces the layout group to compute and apply positions now, so the captured originals
        // are the laid-out ones.
        if (_layoutGroup)
        {
            _layoutGroupEnable = _layoutGroup.enabled;
            _layoutGroup.CalculateLayoutInputHorizontal();
            _layoutGroup.CalculateLayoutInputVertical();
            _layoutGroup.SetLayoutHorizontal();
            _layoutGroup.SetLayoutVertical();
        }

        oriPositions = new Vector3[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            var item = items[i];
            if (item != null)
            {
                // A null item keeps a zero placeholder so indices stay aligned with items.
                oriPositions[i] = item.localPosition;
            }
            else
            {
                oriPositions[i] = Vector3.zero;
            }
        }
    }

    public void OnEnable()
    {
        if (autoPlay)
        {
            Play();
        }
    }
    public void Play(Action callback = null)
    {
        completeCallback = callback;
        // With no items the callback runs at once.
        if (items.Length == 0)
        {
            completeCallback?.Invoke();
            return;
        }
        if (_layoutGroup)
        {
            _layoutGroup.enabled = false;
        }
        switch (animationType)
        {
            case UIContentAnimationType.LeftRight:
                LeftRight();
                break;
            // Any type other than LeftRight restores the layout group and completes at once
            // without moving anything.
            default:
                if (_layoutGroup)
                {
                    _layoutGroup.enabled = _layoutGroupEnable;
                }
                completeCallback?.Invoke();
                break;
        }
    }




    #region 动画类型实现
    public void LeftRight()
    {
        var containerSize = container.rect.size;
        for (var i = 0; i < items.Length; i++)
        {
            var item = items[i];
            // Even indices start to the left and odd ones to the right, offset by container width
            // × startPosScale: with width 800 and scale 1, item 0 starts at x = -800 and item 1 at
            // x = 800, y and z unchanged.
            if (i % 2 == 0)
            {
                item.localPosition = new Vector3(-containerSize.x * startPosScale, item.localPosition.y, item.localPosition.z);
            }
            else
            {
                item.localPosition = new Vector3(containerSize.x * startPosScale, item.localPosition.y, item.localPosition.z);
            }

            // A per-iteration copy, so each completion closure sees its own index.
            var index = i;
            // Staggered start: item i begins after animationDelay × i seconds, so with a 0.5 s
            // delay and 2 s duration, item 2 runs from 1 s to 3 s.
            item.DOLocalMove(oriPositions[i], animationTime).SetDelay(animationDelay * i).SetEase(easeType).OnComplete(() =>
            {
                // Only the last item's tween completes the animation; with equal durations and
                // rising delays it is also the last to finish.
                if (index == items.Length - 1)
                {
                    if (_layoutGroup)
                    {
                        _layoutGroup.enabled = _layoutGroupEnable;
                    }
                    completeCallback?.Invoke();
                }
            });
        }
    }
    #endregion
}
}
