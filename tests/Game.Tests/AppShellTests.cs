/*
 * Starts the host program's "manage" entry with the game to enter and its JSON parameters passed
 * in environment variables, and records which scenes load, which resource states arrive and which
 * errors are logged. StartManage hooks scene loads and the log before starting, but listens for
 * state changes only once the launcher scene has loaded. It pumps the engine until the test's
 * condition holds, then removes every handler and variable in a finally block so the next test
 * starts clean. Each test then checks the recorded lists against the expected path.
 */
using System;
using System.Collections.Generic;
using UniFramework.Event;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>Starts "manage" through the host, with the host app naming the game to enter.</summary>
    public class AppShellTests : EngineTest
    {
        sealed class Run
        {
            public readonly List<string> loaded = new List<string>();
            public readonly List<EResourceStates> states = new List<EResourceStates>();
            public readonly List<string> errors = new List<string>();
        }

        static Run StartManage(string game, string enterParams, Func<Run, bool> until)
        {
            var run = new Run();
            Action<IEventMessage> onState = msg => run.states.Add(((ResourceEventMessageDefine.StatesChange)msg).CurrentStates);
            Action<Scene, LoadSceneMode> onLoad = (scene, mode) =>
            {
                run.loaded.Add(scene.name);
                // States are recorded only after launcher loads, so runs that never reach it, like
                // the card-game one, keep an empty state list.
                if (scene.name == "launcher") UniEvent.AddListener<ResourceEventMessageDefine.StatesChange>(onState);
            };
            // Only Error and Exception entries count; the Fish test waits for at least one of
            // them.
            Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Error || type == LogType.Exception) run.errors.Add(text); };
            Environment.SetEnvironmentVariable("GAME_ENTER_GAME", game);
            Environment.SetEnvironmentVariable("GAME_ENTER_PARAMS", enterParams);
            SceneManager.sceneLoaded += onLoad;
            Application.logMessageReceived += onLog;
            try
            {
                Assert.True(Host.Program.Start("manage"));
                Engine.RunUntil(() => until(run), 10);
            }
            finally
            {
                // Cleanup runs even if Start or RunUntil throws, so handlers and variables don't
                // carry over into the next test.
                SceneManager.sceneLoaded -= onLoad;
                Application.logMessageReceived -= onLog;
                UniEvent.RemoveListener<ResourceEventMessageDefine.StatesChange>(onState);
                // Passing null to SetEnvironmentVariable deletes the variable.
                Environment.SetEnvironmentVariable("GAME_ENTER_GAME", null);
                Environment.SetEnvironmentVariable("GAME_ENTER_PARAMS", null);
            }
            return run;
        }

        [Fact]
        public void FishRunsThePatchStatesInOrderUpToTheMissingHotAssembly()
        {
            // Stopping on StartGame alone could end the run before the expected
            // BadImageFormatException error is logged, so both are required.
            Run run = StartManage("Fish", "{\"token\":\"hall-token\"}", r => r.states.Contains(EResourceStates.StartGame) && r.errors.Count > 0);

            Assert.Equal(new[] { "manage", "launcher" }, run.loaded);
            // Assert.Equal compares element by element, so a skipped, repeated or reordered state
            // fails.
            Assert.Equal(new[]
            {
                EResourceStates.ResourceInit, EResourceStates.ResourceManifest, EResourceStates.CheckAppVersion,
                EResourceStates.CreateDownloader, EResourceStates.ClearUnusedFiles, EResourceStates.StartGame,
            }, run.states);
            Assert.Contains(run.errors, e => e.Contains("BadImageFormatException"));
            Assert.Equal("hall-token", GamePlugin.PluginLogin.HallPluginToken);
        }

        [Fact]
        public void CardGamesLoadTheMainScene()
        {
            Run run = StartManage("DDZ", "{\"token\":\"hall-token\"}", r => r.loaded.Contains("main"));

            Assert.Equal(new[] { "manage", "main" }, run.loaded);
        }

        [Fact]
        public void NoEnterParametersStaysInTheShell()
        {
            // A condition that never holds makes the run go to the RunUntil limit, giving the
            // shell time to load anything it would.
            Run run = StartManage("Fish", "", r => false);

            Assert.Equal(new[] { "manage" }, run.loaded);
            Assert.Equal(GamePlugin.PluginGameType.None, GamePlugin.Manage.Instance.currentGame);
        }
    }
}
