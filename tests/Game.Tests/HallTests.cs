/*
 * Drives the chess hall end to end from Host.Program scenes. It covers a guest boot that reaches
 * the hall, the chess game model after a quick-start command, tab navigation both by the scripted
 * player and by pressed buttons, and the 3D board's piece moves and endgame layouts. Several tests
 * follow log lines that the player and board write by subscribing to
 * Application.logMessageReceived. They always unsubscribe in a finally block, so a failed run
 * leaves no handler behind. Every wait goes through Engine.RunUntil with a time limit and fails if
 * the condition never holds.
 */
using System.Linq;
using Chess;
using Core;
using Hall;
using QFramework;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HallTests : EngineTest
    {
        [Fact]
        public void BootLogsInAsGuestAndReachesTheHall()
        {
            Assert.True(Host.Program.Start("boot"));

            // Boot alone has to log in and load the hall: the main hall view appears and the
            // active scene is named hall.
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<UIHallMainView>() != null, 20, paced: true));
            Assert.Equal("hall", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            // The user info model fills in later, so the test waits up to five more seconds for
            // its user id to match the id in the login SDK info.
            int userId = Singleton<LoginModel>.Instance.currentSDKInfo.userId;
            Assert.True(Engine.RunUntil(() => Singleton<UserInfoModel>.Instance.CurrentUser.userId == userId, 5, paced: true));
        }

        [Fact]
        public void ChessGameModelFollowsTheQuickStartReply()
        {
            Assert.True(Host.Program.Start("boot"));
            // Waiting for LoadComplete means the chess view is ready before the command goes out.
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<UIChessMainView>() is { LoadComplete: true }, 20, paced: true));

            NetManager.Instance.SendCmd(new QuickStartCmd(GameConst.GAME_ID_CHESS));

            var model = Singleton<ChessGameModel>.Instance;
            // The reply moves the model into Matching, and the room id becomes the game id times
            // 1000 plus one.
            Assert.True(Engine.RunUntil(() => model.tableState == ChessTableState.Matching, 5, paced: true));
            Assert.Equal(GameConst.GAME_ID_CHESS * 1000 + 1, model.roomId);
        }

        [Fact]
        public void BootGoesToTheEndgameListAndBackToTheMainTab()
        {
            var shown = new System.Collections.Generic.List<TabKey>();
            string[] titles = null;
            // Each log line starting with "[player] chess:" records the tab the scripted player
            // now shows. When that tab is the single endgame list, its cell titles are read right
            // then, while the cells are still on screen.
            Application.LogCallback log = (text, stack, type) =>
            {
                if (!text.StartsWith("[player] chess:")) return;
                UITabBase tab = Host.HallPlayer.ShownTab();
                shown.Add(tab.Key);
                if (tab is UITabSingleEndGame) titles = tab.GetComponentsInChildren<UIChessEndGameCell>().Select(c => c.lbl_title.text).ToArray();
            };
            Application.logMessageReceived += log;
            try
            {
                Assert.True(Host.Program.Start("boot"));
                // Four tab changes are expected: into single, on to its endgame list, back to
                // single, then back to main.
                Assert.True(Engine.RunUntil(() => shown.Count == 4, 25, paced: true));
            }
            finally { Application.logMessageReceived -= log; }
            Assert.Equal(new[] { TabKey.SingleMain, TabKey.SingleEndGame, TabKey.SingleMain, TabKey.Main }, shown);
            // Titles count from 1 in config order, each followed by "、" and the level name; a
            // first config named X reads "1、X".
            Assert.Equal(ChessEndGameModel.Instance.GetAllConfigs().Select((level, i) => $"{i + 1}、{level.name}"), titles);
        }

        [Fact]
        public void EachChessTabIsReachedByItsButtonAndLeftByBack()
        {
            Assert.True(Host.Program.Start("boot"));
            var view = (UIChessMainView)null;
            // The player's own presses end on the main tab.
            Assert.True(Engine.RunUntil(() => (view = Object.FindObjectOfType<UIChessMainView>()) is { LoadComplete: true }, 20, paced: true));
            // Three more unpaced seconds let that scripted run finish, so the main tab is shown
            // before the manual presses begin.
            Engine.Run(3, paced: false);
            // Press clicks a button by name. btn_back sits on the view itself, and every other
            // button sits on the tab now shown. It returns the tab shown straight after the click,
            // so each switch takes effect without stepping a frame.
            TabKey Press(string button)
            {
                (button == "btn_back" ? view.transform : Host.HallPlayer.ShownTab().transform).Find(button).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                return Host.HallPlayer.ShownTab().Key;
            }
            Assert.Equal(TabKey.Main, Host.HallPlayer.ShownTab().Key);
            // Each top-level button opens its own tab, and back always returns to Main.
            foreach (var (button, tab) in new[] { ("btn_chess", TabKey.ChessMain), ("btn_jieqi", TabKey.JieQiMain), ("btn_fanqi", TabKey.FanQiGame), ("btn_single", TabKey.SingleMain) })
            {
                Assert.Equal(tab, Press(button));
                Assert.Equal(TabKey.Main, Press("btn_back"));
            }
            // The chess and single tabs have sub-tabs. Back from a sub-tab returns to its parent,
            // and a second back returns to Main.
            Press("btn_chess");
            Assert.Equal(TabKey.ChessGame, Press("btn_game"));
            Assert.Equal(TabKey.ChessMain, Press("btn_back"));
            Assert.Equal(TabKey.ChessMatch, Press("btn_match"));
            Assert.Equal(TabKey.ChessMain, Press("btn_back"));
            Assert.Equal(TabKey.Main, Press("btn_back"));

            Press("btn_single");
            Assert.Equal(TabKey.SingleGame, Press("btn_singlegame"));
            Assert.Equal(TabKey.SingleMain, Press("btn_back"));
            Assert.Equal(TabKey.Main, Press("btn_back"));

            // Back from the main tab closes the view, back to the hall.
            view.transform.Find("btn_back").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // One step lets the closed view's destruction take effect before the checks.
            Engine.Step();
            Assert.Null(Object.FindObjectOfType<UIChessMainView>());
            Assert.NotNull(Object.FindObjectOfType<UIHallMainView>());
        }

        [Fact]
        public void ChessBoardPlayerPutsAPieceDownOnAFreePoint()
        {
            string picked = null, putDown = null;
            Application.LogCallback log = (text, stack, type) =>
            {
                if (text.StartsWith("[player] chessboard: picked up")) picked = text;
                if (text.StartsWith("[player] chessboard: put down")) putDown = text;
            };
            Application.logMessageReceived += log;
            try
            {
                // The chessboard scene runs the board player on its own, and the player logs when
                // it picks a piece up and when it puts it down.
                Assert.True(Host.Program.Start("chessboard"));
                // While a piece is held its drop points are out.
                Assert.True(Engine.RunUntil(() => picked != null, 5));
                // While the piece is held, 90 PiecePos objects are out, one per point of the 9 by
                // 10 board. Their positions are kept as the legal drop spots.
                var points = GameObject.FindGameObjectsWithTag("PiecePos").Select(p => p.transform.position).ToList();
                Assert.Equal(90, points.Count);
                Assert.True(Engine.RunUntil(() => putDown != null, 5));

                var pieces = Object.FindObjectsOfType<Chess3DPieceController>();
                // The moved piece is the only one whose child named piece no longer sits at its
                // controller's position. That spot must be a drop point that no other controller
                // stands on.
                var moved = pieces.Single(p => !Near(p.transform.Find("piece").position, p.transform.position));
                Vector3 at = moved.transform.Find("piece").position;
                Assert.Contains(points, p => Near(p, at));
                Assert.DoesNotContain(pieces, p => Near(p.transform.position, at));

                // A click that misses every point puts the piece back down where it stands.
                Host.ChessBoardPlayer.Click(moved, new Vector3(50, 0, 50));
                // The first far-off click at (50, 0, 50) lifts the piece away from where it rests;
                // the second sets it back down on the same spot.
                Engine.Run(0.5, paced: false);
                Assert.False(Near(at, moved.transform.Find("piece").position));
                Host.ChessBoardPlayer.Click(moved, new Vector3(50, 0, 50));
                Engine.Run(0.5, paced: false);
                Assert.True(Near(at, moved.transform.Find("piece").position));
            }
            finally { Application.logMessageReceived -= log; }
        }

        /// <summary>
        /// Float positions are compared within 0.0001 units rather than for exact equality.
        /// </summary>
        static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 1e-4f;

        [Fact]
        public void ChessBoardSetsOutTheEndgameItPicks()
        {
            // FEN letters map by index to the labels: lowercase for one side and uppercase for the
            // other, for example k to 將 and K to 帥.
            const string letters = "kKaAbBnNrRcCpP", labels = "將帥士仕象相馬馬車車砲炮卒兵";
            string fen = null;
            // The board logs its chosen FEN after the seven-character "fenstr:" prefix, which
            // Substring(7) cuts off.
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("fenstr:")) fen = text.Substring(7); };
            Application.logMessageReceived += log;
            var seen = new System.Collections.Generic.HashSet<string>();
            try
            {
                // The scene picks at random: start it until each endgame has been set out once.
                for (int run = 0; run < 40 && seen.Count < ChessConst.EndGameFenStr.Length; run++)
                {
                    // Each run resets the engine, so the scene starts fresh and picks again.
                    Engine.Reset();
                    fen = null;
                    Assert.True(Host.Program.Start("chessboard"));
                    Assert.True(Engine.RunUntil(() => fen != null, 2));
                    // One more step after the log gives the piece labels a frame to appear.
                    Engine.Step();
                    // Only letters are pieces, so FEN digits and separators are skipped. The
                    // sorted labels must match the single-character texts of the board's
                    // TextMeshPro objects.
                    var expected = fen.Where(char.IsLetter).Select(c => labels[letters.IndexOf(c)]).OrderBy(c => c);
                    Assert.Equal(expected, Object.FindObjectsOfType<TMPro.TextMeshPro>().Select(t => t.text.Single()).OrderBy(c => c));
                    seen.Add(fen);
                }
            }
            finally { Application.logMessageReceived -= log; }
            // Within 40 runs every endgame in ChessConst.EndGameFenStr must have appeared at least
            // once, and the set counts each distinct FEN only once.
            Assert.Equal(ChessConst.EndGameFenStr.Length, seen.Count);
        }
    }
}
