/*
 * Tab under SingleMain. After the base Init, it synchronously loads the "endgame_cell" prefab from
 * "chessmainview" and sizes the enhanced scroll view to one cell per end-game config. Entry plays
 * the content animation, and leave calls back at once.
 */
using UnityEngine;
using QFramework;
using Core;

namespace Chess
{
    public class UITabSingleEndGame : UITabBase
    {
        public RectTransform cellContent;
        public UIScrollviewEnhanced scrollView;
        public override TabKey Key => TabKey.SingleEndGame;
        public override TabKey Parent => TabKey.SingleMain;

        public override void Init()
        {
            base.Init();
           var configs = Singleton<ChessEndGameModel>.Instance.GetAllConfigs();
            var prefab = resLoader.LoadSync<GameObject>("chessmainview", "endgame_cell");
            scrollView.Init(configs.Length, prefab);
        }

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
