// Tests share one engine (its state is static): those that run in it are one collection, run one at a time, each from a
// clean engine. The tests that run the host's player processes run beside them.
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest() { Engine.Reset(); }
        public void Dispose() { Engine.Reset(); }
    }
}
