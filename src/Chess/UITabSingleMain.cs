/*
 * Tab under Main that plays its content animation on entry and calls the leave callback at once.
 * Its click handlers send tab-change events naming this tab as the source and SingleGame or
 * SingleEndGame as the target, while the replay and exercise handlers have empty bodies.
 */
using UnityEngine;
using QFramework;

namespace Chess
{
    public class UITabSingleMain : UITabBase
    {
        public override TabKey Key => TabKey.SingleMain;
        public override TabKey Parent => TabKey.Main;
        public override void Enter(EventChessMainTabChange e, System.Action callback = null)
        {
            contentAnimComp.Play();
        }

        public override void Leave(TabKey to, System.Action callback)
        {
            callback?.Invoke();
        }


        public void OnClickSingleGame()
        {
            TypeEventSystem.Global.Send(new EventChessMainTabChange() { from = Key, to = TabKey.SingleGame });
        }
        public void OnClickEndGame()
        {
            TypeEventSystem.Global.Send(new EventChessMainTabChange() { from = Key, to = TabKey.SingleEndGame });
        }
        public void OnClickReplay()
        {

        }
        public void OnClickExercise()
        {

        }

    }
}
