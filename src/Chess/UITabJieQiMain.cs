/*
 * Tab placed directly under Main. Entering plays the content animation, and leaving invokes the
 * callback without waiting for any animation.
 */
using UnityEngine;
using QFramework;

namespace Chess
{
    public class UITabJieQiMain : UITabBase
    {
        public override TabKey Key => TabKey.JieQiMain;
        public override TabKey Parent => TabKey.Main;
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
