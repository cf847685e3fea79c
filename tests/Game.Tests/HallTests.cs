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

            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<UIHallMainView>() != null, 20, paced: true));
            Assert.Equal("hall", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            int userId = Singleton<LoginModel>.Instance.currentSDKInfo.userId;
            Assert.True(Engine.RunUntil(() => Singleton<UserInfoModel>.Instance.CurrentUser.userId == userId, 5, paced: true));
        }

        [Fact]
        public void ChessGameModelFollowsTheQuickStartReply()
        {
            Assert.True(Host.Program.Start("boot"));
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<UIChessMainView>() is { LoadComplete: true }, 20, paced: true));

            NetManager.Instance.SendCmd(new QuickStartCmd(GameConst.GAME_ID_CHESS));

            var model = Singleton<ChessGameModel>.Instance;
            Assert.True(Engine.RunUntil(() => model.tableState == ChessTableState.Matching, 5, paced: true));
            Assert.Equal(GameConst.GAME_ID_CHESS * 1000 + 1, model.roomId);
        }

        [Fact]
        public void ChessBoardSetsOutTheEndgameItPicks()
        {
            const string letters = "kKaAbBnNrRcCpP", labels = "將帥士仕象相馬馬車車砲炮卒兵";
            string fen = null;
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("fenstr:")) fen = text.Substring(7); };
            Application.logMessageReceived += log;
            var seen = new System.Collections.Generic.HashSet<string>();
            try
            {
                // The scene picks at random: start it until each endgame has been set out once.
                for (int run = 0; run < 40 && seen.Count < ChessConst.EndGameFenStr.Length; run++)
                {
                    Engine.Reset();
                    fen = null;
                    Assert.True(Host.Program.Start("chessboard"));
                    Assert.True(Engine.RunUntil(() => fen != null, 2));
                    Engine.Step();
                    var expected = fen.Where(char.IsLetter).Select(c => labels[letters.IndexOf(c)]).OrderBy(c => c);
                    Assert.Equal(expected, Object.FindObjectsOfType<TMPro.TextMeshPro>().Select(t => t.text.Single()).OrderBy(c => c));
                    seen.Add(fen);
                }
            }
            finally { Application.logMessageReceived -= log; }
            Assert.Equal(ChessConst.EndGameFenStr.Length, seen.Count);
        }
    }
}
