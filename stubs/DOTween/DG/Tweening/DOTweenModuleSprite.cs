// Stand-in for DOTween's sprite module: colour and fade tweens of sprite renderers.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTweenModuleSprite
    {
    }
}
