// Stand-in for DOTween's UI module: tweens of UI graphics, canvas groups, rect transforms, sliders and scroll rects.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.To(() => target.alpha, v => target.alpha = v, endValue, duration).Target(target);
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
            => DOTween.To(() => target.color, c => target.color = c, endValue, duration).Target(target);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
            => DOTween.To(() => target.color, c => target.color = c, ShortcutExtensions.Alpha(target.color, endValue), duration).Target(target);
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Text target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);
        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
            => DOTween.To(() => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration).Target(target);

        /// <summary>
        /// scrambleChars is ignored, and scrambleMode is only stored. DOTween shows scrambled
        /// characters in the part not yet revealed, while RevealText never scrambles.
        /// </summary>
        public static TweenerCore<string, string, StringOptions> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            TweenerCore<string, string, StringOptions> t = DOTween.To(() => target.text, s => target.text = s, endValue, duration).Target(target);
            t.plugOptions.richTextEnabled = richTextEnabled;
            t.plugOptions.scrambleMode = scrambleMode;
            return t;
        }

        static TweenerCore<Vector2, Vector2, VectorOptions> V2(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 end, float duration, object target, bool snapping)
        {
            TweenerCore<Vector2, Vector2, VectorOptions> t = DOTween.To(getter, snapping ? (DOSetter<Vector2>)(v => setter(new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)))) : setter, end, duration);
            t.plugOptions.snapping = snapping;
            return t.Target(target);
        }
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => V2(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, target, snapping);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => V2(() => target.anchoredPosition, v => target.anchoredPosition = new Vector2(v.x, target.anchoredPosition.y), new Vector2(endValue, target.anchoredPosition.y), duration, target, snapping);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => V2(() => target.anchoredPosition, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.y), new Vector2(target.anchoredPosition.x, endValue), duration, target, snapping);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => V2(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, target, snapping);

        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.value, v => target.value = snapping ? Mathf.Round(v) : v, endValue, duration).Target(target);
        /// <summary>
        /// snapping is ignored here and in DOVerticalNormalizedPos. DOTween rounds the tweened
        /// value when snapping is true.
        /// </summary>
        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.horizontalNormalizedPosition, v => target.horizontalNormalizedPosition = v, endValue, duration).Target(target);
        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = v, endValue, duration).Target(target);
    }
}
