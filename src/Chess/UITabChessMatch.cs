/*
 * Tab under ChessMain. Entry plays the content animation, and leaving invokes the given callback
 * immediately, with no exit animation.
 */
using UnityEngine;
using QFramework;

namespace Chess
{
    public class UITabChessMatch : UITabBase
    {
        public override TabKey Key => TabKey.ChessMatch;
        public override TabKey Parent => TabKey.ChessMain;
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
