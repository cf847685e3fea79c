/*
 * Starts the splash scene and records the Time.time at which the launcher scene finishes loading,
 * giving up after three seconds of frames. The launcher must arrive between 1 and 1.1 seconds and
 * still be loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void SplashLoadsTheLauncherAfterOneSecond()
        {
            float loadedAt = -1f;
            System.Action<Scene, LoadSceneMode> loaded = (scene, mode) => { if (scene.name == "launcher") loadedAt = Time.time; };
            SceneManager.sceneLoaded += loaded;
            try
            {
                Assert.True(Host.Program.Start("splash"));
                Engine.RunUntil(() => loadedAt >= 0f, 3);
            }
            finally { SceneManager.sceneLoaded -= loaded; }

            Assert.InRange(loadedAt, 1f, 1.1f);
            Assert.True(SceneManager.GetSceneByName("launcher").isLoaded);
        }
    }
}
