// The hall with chess: its scenes (Core/Boot, then "login" and "hall"; "chessboard" on its own) and the prefabs
// that they load by name. The loopback stand-ins and a player start with "boot".
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterHall()
        {
            Engine.Scenes["boot"] = () =>
            {
                HallStandIns.Start();
                new GameObject("Boot").AddComponent<Core.Boot>();
                Object.DontDestroyOnLoad(new GameObject("HallPlayer").AddComponent<HallPlayer>());
            };
            Engine.Scenes["login"] = () => new GameObject("LoginScene").AddComponent<LoginScene>();
            Engine.Scenes["hall"] = () => new GameObject("HallScene").AddComponent<HallScene>();
            Engine.Scenes["chessboard"] = () => new GameObject("ChessBoardScene").AddComponent<ChessBoardScene>();
            Engine.Prefabs["UIHallMainView"] = HallMainView;
            Engine.Prefabs["board"] = ChessBoard;
            Engine.Prefabs["chess_piece_mobile"] = go =>
            {
                go.transform.Find("piece/label").gameObject.AddComponent<TMPro.TextMeshPro>();
                go.AddComponent<Chess.Chess3DPieceController>();
            };
            Engine.Prefabs["endgame_cell"] = go =>
            {
                go.AddComponent<Chess.UIChessEndGameCell>();
                go.transform.Find("btn").gameObject.AddComponent<UnityEngine.UI.Button>();
            };
            Engine.Prefabs["tab_main"] = go => go.AddComponent<Chess.UITabMain>();
            Engine.Prefabs["tab_chessmain"] = go => go.AddComponent<Chess.UITabChessMain>();
            Engine.Prefabs["tab_chessgame"] = go => go.AddComponent<Chess.UITabChessGame>();
            Engine.Prefabs["tab_chessmatch"] = go => go.AddComponent<Chess.UITabChessMatch>();
            Engine.Prefabs["tab_jieqimain"] = go => go.AddComponent<Chess.UITabJieQiMain>();
            Engine.Prefabs["tab_jieqigame"] = go => go.AddComponent<Chess.UITabJieQiGame>();
            Engine.Prefabs["tab_jieqimatch"] = go => go.AddComponent<Chess.UITabJieQiMatch>();
            Engine.Prefabs["tab_fanqigame"] = go => go.AddComponent<Chess.UITabFanQiGame>();
            Engine.Prefabs["tab_singlemain"] = go => go.AddComponent<Chess.UITabSingleMain>();
            Engine.Prefabs["tab_singlegame"] = go => go.AddComponent<Chess.UITabSingleGame>();
            Engine.Prefabs["tab_singleendgame"] = go => go.AddComponent<Chess.UITabSingleEndGame>();
        }

        /// <summary>The hall panel: one page of the page view with one game entry slot.</summary>
        static void HallMainView(GameObject go)
        {
            var view = go.AddComponent<Hall.UIHallMainView>();
            var page = view.pageview.content.Find("page0").gameObject.AddComponent<Hall.HallPluginPage>();
            page.layouts = new[] { (RectTransform)page.transform.Find("layout") };
            GameObject node = page.layouts[0].Find("node0").gameObject;
            node.AddComponent<UnityEngine.UI.Button>();
            node.AddComponent<Chess.HallPluginPageNode>().img_icon = node.transform.Find("img_icon").gameObject.AddComponent<UnityEngine.UI.Image>();
            view.pluginPages = new[] { page };
        }

        /// <summary>The chess board model: 10 rows of 9 drop points, each with its collider.</summary>
        static void ChessBoard(GameObject go)
        {
            for (int row = 0; row < 10; row++)
                for (int col = 0; col < 9; col++)
                    go.transform.Find($"model/positions/row{row}/point{col}").gameObject.AddComponent<BoxCollider>();
        }
    }
}
