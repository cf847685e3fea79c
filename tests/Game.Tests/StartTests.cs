using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : EngineTest
    {
        [Fact]
        public void SplashAsksForTheLauncherAfterOneSecond()
        {
            var requested = new List<(string text, float at)>();
            Application.LogCallback log = (text, stack, type) => { if (text.Contains("'launcher'")) requested.Add((text, Time.time)); };
            Application.logMessageReceived += log;
            try
            {
                Assert.True(Host.Program.Start("splash"));
                Engine.RunUntil(() => requested.Count > 0, 3);
            }
            finally { Application.logMessageReceived -= log; }

            Assert.NotNull(Object.FindObjectOfType<SceneSplash>());
            Assert.Single(requested);
            Assert.InRange(requested[0].at, 1f, 1.1f);
        }
    }
}
