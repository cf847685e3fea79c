/*
 * Tab under JieQiMain. Entry plays the content animation, and leaving invokes the given callback
 * immediately, with no exit animation.
 */
using UnityEngine;
using QFramework;

namespace Chess
{
    public class UITabJieQiGame : UITabBase
    {
        public override TabKey Key => TabKey.JieQiGame;
        public override TabKey Parent => TabKey.JieQiMain;

        public override void Enter(EventChessMainTabChange e, System.Action callback = null)
        {
            contentAnimComp.Play();
        }

        public override void Leave(TabKey to, System.Action callback)
        {
            callback?.Invoke();
        }

    }
}
