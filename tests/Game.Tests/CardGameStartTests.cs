/*
 * Starts the main scene and runs paced frames for up to 30 seconds, until a
 * GamePlugin.DDZLoginExtern object exists. It then checks that the launcher, Main, GameMgr, lobby,
 * table logic and fans-match manager objects all exist.
 */
using DDZ;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CardGameStartTests : EngineTest
    {
        [Fact]
        public void MainSceneStartsGameMgrsManagersAndTheLogin()
        {
            Assert.True(Host.Program.Start("main"));

            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<GamePlugin.DDZLoginExtern>() != null, 30, paced: true));

            // These are checked only after the login object shows up, so each of them must still
            // exist by that point.
            Assert.NotNull(Object.FindObjectOfType<DDZ.IN.DDZGameLauncher>());
            Assert.NotNull(Object.FindObjectOfType<Main>());
            Assert.NotNull(Object.FindObjectOfType<GameMgr>());
            Assert.NotNull(Object.FindObjectOfType<DDZ.UI.LobbyMgr>());
            Assert.NotNull(Object.FindObjectOfType<TableLogicCtrl>());
            Assert.NotNull(Object.FindObjectOfType<DDZ.UI.FansMatchManager310>());
        }
    }
}
