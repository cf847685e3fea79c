/*
 * Flies the object from start to end along an arc. The path is sampled as 100 points of a
 * quadratic Bezier curve, and a 0.5 second cubic ease-in tween follows it before calling the
 * optional callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DDZ.UI
{
    public class GuanEggTeamupEmoji : DDZMonoBehaviour
    {
        private Vector3[] path;

        public void Play(Vector3 start, Vector3 end, Action onFinish = null)
        {
            CalculatePath(start, end);
            transform.DOPath(path, 0.5f).SetEase(Ease.InCubic).OnComplete(() =>
            {
                onFinish?.Invoke();
            });
        }
        private void CalculatePath(Vector3 start, Vector3 end)
        {
            var MaxPointCt = 100;
            var HeightV = 3f;
            var center = (start + end) * 0.5f + Vector3.up * HeightV;
            path = new Vector3[MaxPointCt];
            for (int i = 0; i < MaxPointCt; i++)
            { 
                // t runs from 0.01 to 1.0, so the last point is exactly end and start itself is
                // not in the path. The apex, at t = 0.5, lies 1.5 units above the midpoint.
                var t = (i + 1) / (float)MaxPointCt;
                path[i] = GetBezierPoint(t, start, center, end);
            }
        }
        // 计算贝塞尔曲线上的点
        private Vector3 GetBezierPoint(float t, Vector3 start, Vector3 center, Vector3 end)
        {
            return (1.0f - t) * (1.0f - t) * start + 2.0f * t * (1.0f - t) * center + t * t * end;
        }
    }
}
