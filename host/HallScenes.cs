// The hall with chess: its scenes (Core/Boot, then "login" and "hall"; "chessboard" on its own) and the prefabs
// that they load by name. The loopback stand-ins and a player start with "boot"; "chessboard" has its player too.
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
            Engine.Scenes["chessboard"] = () =>
            {
                // The scene's camera, above the board's centre looking down on it.
                var camera = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
                camera.orthographic = false;
                camera.transform.position = new Vector3(0f, 10f, 0f);
                camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
                new GameObject("ChessBoardScene").AddComponent<ChessBoardScene>();
                new GameObject("ChessBoardPlayer").AddComponent<ChessBoardPlayer>();
            };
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
            // The chess view and its tabs carry the buttons their OnClick methods answer, one button a method.
            Engine.Prefabs["UIChessMainView"] = go => Button(go, "btn_back", go.AddComponent<Chess.UIChessMainView>().OnBackBtnClick);
            Engine.Prefabs["tab_main"] = go =>
            {
                var tab = go.AddComponent<Chess.UITabMain>();
                Button(go, "btn_chess", tab.OnClickChess);
                Button(go, "btn_jieqi", tab.OnClickJieQi);
                Button(go, "btn_fanqi", tab.OnClickFanQi);
                Button(go, "btn_single", tab.OnClickSingle);
            };
            Engine.Prefabs["tab_chessmain"] = go =>
            {
                var tab = go.AddComponent<Chess.UITabChessMain>();
                Button(go, "btn_game", tab.OnClickGame);
                Button(go, "btn_match", tab.OnClickMatch);
                Button(go, "btn_watch", tab.OnClickWatch);
            };
            Engine.Prefabs["tab_chessgame"] = go => go.AddComponent<Chess.UITabChessGame>();
            Engine.Prefabs["tab_chessmatch"] = go => go.AddComponent<Chess.UITabChessMatch>();
            Engine.Prefabs["tab_jieqimain"] = go => go.AddComponent<Chess.UITabJieQiMain>();
            Engine.Prefabs["tab_jieqigame"] = go => go.AddComponent<Chess.UITabJieQiGame>();
            Engine.Prefabs["tab_jieqimatch"] = go => go.AddComponent<Chess.UITabJieQiMatch>();
            Engine.Prefabs["tab_fanqigame"] = go => go.AddComponent<Chess.UITabFanQiGame>();
            Engine.Prefabs["tab_singlemain"] = go =>
            {
                var tab = go.AddComponent<Chess.UITabSingleMain>();
                Button(go, "btn_singlegame", tab.OnClickSingleGame);
                Button(go, "btn_endgame", tab.OnClickEndGame);
                Button(go, "btn_replay", tab.OnClickReplay);
                Button(go, "btn_exercise", tab.OnClickExercise);
            };
            Engine.Prefabs["tab_singlegame"] = go => go.AddComponent<Chess.UITabSingleGame>();
            Engine.Prefabs["tab_singleendgame"] = go => go.AddComponent<Chess.UITabSingleEndGame>();
        }

        /// <summary>A button child of the prefab whose click calls the method, saved with the prefab.</summary>
        static void Button(GameObject prefab, string name, UnityEngine.Events.UnityAction call)
            => UnityEditor.Events.UnityEventTools.AddPersistentListener(prefab.transform.Find(name).gameObject.AddComponent<UnityEngine.UI.Button>().onClick, call);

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

        /// <summary>The chess board model: 10 rows of 9 drop points a unit apart around the centre, each with its collider,
        /// on the layer and with the tag the board's ray looks for.</summary>
        static void ChessBoard(GameObject go)
        {
            for (int row = 0; row < 10; row++)
                for (int col = 0; col < 9; col++)
                {
                    GameObject point = go.transform.Find($"model/positions/row{row}/point{col}").gameObject;
                    point.transform.position = new Vector3(col - 4f, 0f, row - 4.5f);
                    point.AddComponent<BoxCollider>();
                    point.layer = 9;
                    point.tag = "PiecePos";
                }
        }
    }
}
