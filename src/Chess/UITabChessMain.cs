/*
 * Tab under Main that plays its content animation on entry and calls the leave callback at once.
 * Its click handlers request the ChessGame or ChessMatch tab by sending a tab-change event that
 * names this tab as the source.
 */
using UnityEngine;
using QFramework;

namespace Chess
{
    public class UITabChessMain : UITabBase
    {
        public override TabKey Key => TabKey.ChessMain;
        public override TabKey Parent => TabKey.Main;
        public override void Enter(EventChessMainTabChange e, System.Action callback = null)
        {
            contentAnimComp.Play();
        }

        public override void Leave(TabKey to, System.Action callback)
        {
            callback?.Invoke();
        }

        public void OnClickGame()
        {
            TypeEventSystem.Global.Send(new EventChessMainTabChange() { from = Key, to= TabKey.ChessGame });
        }
        public void OnClickMatch()
        {
            TypeEventSystem.Global.Send(new EventChessMainTabChange() { from = Key, to = TabKey.ChessMatch });
        }
        /// <summary>
        /// Has an empty body, so this click does nothing.
        /// </summary>
        public void OnClickWatch()
        {

        }

    }
}
