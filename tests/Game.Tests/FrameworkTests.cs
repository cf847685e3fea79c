// The card games' framework: the event bus, frame-time timers and the game-server connection.
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using Xunit;
using Timer = DDZ.UI.Timer;

namespace Game.Tests
{
    public class FrameworkTests : EngineTest
    {
        [Fact]
        public void EventReachesItsRegisteredListenersOnly()
        {
            var got = new List<string>();
            EventCenter.EventNoneHandler none = () => got.Add("none");
            EventCenter.EventStringHandler text = s => got.Add("string " + s);
            EventCenter.EventIntHandler number = n => got.Add("int " + n);
            // Handlers are keyed by an int id and typed by their delegate. Id 5120 holds both a
            // string and an int handler, but sending it with a string reaches only the string one.
            EventCenter.Instance.Register(3000, none);
            EventCenter.Instance.Register(5120, text);
            EventCenter.Instance.Register(5120, number);
            EventCenter.Instance.Register(4206, none);
            // Unregistering the same delegate removes it, so the later send of 4206 adds nothing.
            EventCenter.Instance.Unregister(4206, none);

            EventCenter.Instance.SendEvent(3000);
            EventCenter.Instance.SendEvent(5120, "coin");
            EventCenter.Instance.SendEvent(4206);

            Assert.Equal(new[] { "none", "string coin" }, got);
            // Destroy ends the test so these registrations are not seen by the next one.
            EventCenter.Destroy();
        }

        [Fact]
        public void TimerFiresOnFrameTime()
        {
            bool fired = false;
            // DelayCallBack returns a handle. The 0.2-second timer is destroyed before any frame
            // runs, so its Assert.Fail must never fire.
            Timer.DelayCallBack(0.5f, _ => fired = true);
            var cancelled = Timer.DelayCallBack(0.2f, _ => Assert.Fail("a destroyed timer ran"));
            Timer.DestroyTimer(cancelled);

            // Timers are checked against Time.time only when Timer.Update is called after each
            // step. At 0.45 seconds the 0.5-second timer has not fired yet, and by 0.55 it has.
            while (Time.time < 0.45f) { Engine.Step(); Timer.Update(); }
            Assert.False(fired);
            while (Time.time < 0.55f) { Engine.Step(); Timer.Update(); }
            Assert.True(fired);
        }

        [Fact]
        public void TimerEventRepeatsItsCountThenStops()
        {
            int calls = 0;
            // With a count of 3 the event fires every 0.1 seconds three times, then stops even
            // though a full second of frames runs.
            EventCenter.Instance.SendTimerHandlerEvent(50007, () => calls++, 0.1f, 3);
            while (Time.time < 1f) { Engine.Step(); EventCenter.Instance.Update(); }
            Assert.Equal(3, calls);

            // With no count the event keeps repeating. Started near 1.0 seconds, it fires at about
            // 1.1, 1.2 and 1.3, taking calls to 6, and after RemoveTimerEvent nothing more arrives
            // up to 2 seconds.
            EventCenter.Instance.SendTimerHandlerEvent(50008, () => calls++, 0.1f);
            while (Time.time < 1.35f) { Engine.Step(); EventCenter.Instance.Update(); }
            EventCenter.Instance.RemoveTimerEvent(50008);
            while (Time.time < 2f) { Engine.Step(); EventCenter.Instance.Update(); }
            Assert.Equal(6, calls);
            EventCenter.Destroy();
        }
    }
}
