// Stand-in for DOTween's DOVirtual: tweens with no target, for a value or a delayed call.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
            => DOTween.To(x => onVirtualUpdate(x), from, to, duration);
        public static Tweener Int(int from, int to, float duration, TweenCallback<int> onVirtualUpdate)
            => DOTween.To(x => onVirtualUpdate((int)System.Math.Round(x)), from, to, duration);
        public static Tweener Vector3(Vector3 from, Vector3 to, float duration, TweenCallback<Vector3> onVirtualUpdate)
            => DOTween.To(x => onVirtualUpdate(UnityEngine.Vector3.LerpUnclamped(from, to, x)), 0f, 1f, duration);
        public static Tweener Color(Color from, Color to, float duration, TweenCallback<Color> onVirtualUpdate)
            => DOTween.To(x => onVirtualUpdate(UnityEngine.Color.LerpUnclamped(from, to, x)), 0f, 1f, duration);
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
            => DOTween.Sequence().AppendInterval(delay).OnStepComplete(callback).SetUpdate(UpdateType.Normal, ignoreTimeScale);
    }
}
