// Tests share one engine (its state is static): they run one at a time, each from a clean engine.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest() { Engine.Reset(); }
        public void Dispose() { Engine.Reset(); }
    }
}
