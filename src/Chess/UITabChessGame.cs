/*
 * Tab shown under ChessMain. Entering plays the content animation and tweens the scroll view to
 * its top over 0.2 seconds, and leaving invokes the callback at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace Chess
{
    public class UITabChessGame : UITabBase
    {
        public ScrollRect scrollview;
        public override TabKey Key => TabKey.ChessGame;
        public override TabKey Parent => TabKey.ChessMain;
        public override void Enter(EventChessMainTabChange e, System.Action callback = null)
        {
            contentAnimComp.Play();
            scrollview.DOVerticalNormalizedPos(1f, 0.2f);
        }

        public override void Leave(TabKey to, System.Action callback)
        {
            callback?.Invoke();
        }

    }
}
