// Stand-in for DOTween's sprite module: colour and fade tweens of sprite renderers.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
            => DOTween.To(() => target.color, c => target.color = c, endValue, duration).Target(target);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
            => DOTween.To(() => target.color, c => target.color = c, ShortcutExtensions.Alpha(target.color, endValue), duration).Target(target);
    }
}
