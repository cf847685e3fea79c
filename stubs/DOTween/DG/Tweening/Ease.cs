// Stand-in for DOTween's Ease.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear = 1, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart,
        InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc, InElastic, OutElastic,
        /// <summary>
        /// Lacks DOTween's Unset, InFlash, OutFlash and InOutFlash.
        /// </summary>
        InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash,
        INTERNAL_Zero = 36, INTERNAL_Custom
    }
}
