/*
 * Tab under SingleMain. Entry plays the content animation, and leaving invokes the given callback
 * immediately, with no exit animation.
 */
using UnityEngine;
using QFramework;

namespace Chess
{
    public class UITabSingleGame : UITabBase
    {
        public override TabKey Key => TabKey.SingleGame;
        public override TabKey Parent => TabKey.SingleMain;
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
