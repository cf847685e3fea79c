/*
 * Exercises the fish game's client plumbing under the engine harness. It covers NetCoder's
 * length-prefixed, XOR-ciphered frames and the zipped server replies, and the queued versus
 * immediate paths of the string-keyed EventCenter. It also covers GAction delays run by
 * GActionManager, and ArtPostProcessChange copying its fields into a profile's RadialBlur.
 * NetCoder and EventCenter hold static state, so the frame test resets the seed before and after,
 * and the event test clears every listener in a finally block.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Fish;
using Ionic.Zlib;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FishTests : EngineTest
    {
        [Fact]
        public void FramesCarryAHexLengthAndTheServersZippedPayloadDecodesUnderTheSessionKey()
        {
            // The seed drives the keystream and is shared by every caller, so it is reset and
            // pinned to make the output repeatable.
            NetCoder.ResetSeed();
            NetCoder.seed = 0x1a2b;

            const string sent = "{\"cmd\":\"bind_user\"}";
            var buffer = new byte[256];
            int n = NetCoder.Encode(sent, buffer, 0);
            // Encode returns the bytes written: a four-character ASCII length prefix plus the
            // payload. Here that is 4 + 19 = 23 for the 19-character JSON, and the prefix is hex,
            // so 19 is written as 0013.
            Assert.Equal(4 + sent.Length, n);
            Assert.Equal("0013", Encoding.ASCII.GetString(buffer, 0, 4));
            Assert.Equal(sent.Length, NetCoder.DecodeNumber(buffer));
            // The payload is not left as plain text, and running XorCodeing once more over the
            // same span gives the JSON back.
            Assert.NotEqual(sent, Encoding.UTF8.GetString(buffer, 4, sent.Length));
            NetCoder.XorCodeing(buffer, 4, sent.Length);
            Assert.Equal(sent, Encoding.UTF8.GetString(buffer, 4, sent.Length));

            // The server zips its answer, then applies the session key and the seed's keystream.
            NetCoder.ApplyRecvKey(NetCoder.AddKey("device-uuid"));
            // The reply is built as the server sends it: zlib-compressed, then XORed with the
            // SHA-1 of the device id (the same string passed to AddKey) and with the seed's
            // keystream. Decode has to undo both layers and inflate the result before it can parse
            // the JSON.
            byte[] frame = ZlibStream.CompressBuffer(Encoding.UTF8.GetBytes("{\"cmd\":\"heart_beat\",\"result\":{\"n\":7}}"));
            CryptoUtility.XorCoding(frame, 0, frame.Length, SHA1.HashData(Encoding.UTF8.GetBytes("device-uuid")));
            NetCoder.XorCodeing(frame, 0, frame.Length);
            var answer = NetCoder.Decode(frame, frame.Length);
            Assert.Equal("heart_beat", (string)answer["cmd"]);
            Assert.Equal(7, (int)answer["result"]["n"]);

            // An all-zero prefix decodes to a length of zero.
            Assert.Equal(0, NetCoder.DecodeNumber(Encoding.ASCII.GetBytes("0000")));
            NetCoder.ResetSeed();
        }

        [Fact]
        public void PostedEventsWaitForTheFrameWhileTriggeredOnesArriveAtOnce()
        {
            // Each listener call records its first argument, so the list shows both which
            // deliveries happened and their order.
            var heard = new List<string>();
            System.Action<object[]> listener = args => heard.Add((string)args[0]);
            EventCenter.Listen("SOCKET_CONNECT_SUCCESS", listener);
            try
            {
                // Post only queues the event, while Trigger calls the listeners at once. So just
                // the triggered value is there before Update, and the posted one arrives on the
                // next Update, after it.
                EventCenter.Post("SOCKET_CONNECT_SUCCESS", "posted");
                EventCenter.Trigger("SOCKET_CONNECT_SUCCESS", "triggered");
                Assert.Equal(new[] { "triggered" }, heard);
                EventCenter.inst.Update();
                Assert.Equal(new[] { "triggered", "posted" }, heard);
                // Once ignored, the listener hears nothing more, so the count stays at two.
                EventCenter.Ignore("SOCKET_CONNECT_SUCCESS", listener);
                EventCenter.Trigger("SOCKET_CONNECT_SUCCESS", "ignored");
                Assert.Equal(2, heard.Count);
            }
            finally { EventCenter.inst.ClearAll(); }
        }

        [Fact]
        public void ARepeatedDelayAndCallRunsOncePerRepeatThenStops()
        {
            var go = new GameObject("fnt");
            int calls = 0;
            // Each of the three passes waits 0.1 seconds of frame time before calling back. The
            // first Update, with no time gone by, therefore calls nothing.
            go.RunAction(GAction.Repeat(GAction.Sequence(GAction.DelayTime(0.1f), GAction.CallFunc(() => calls++)), 3));
            GActionManager.inst.Update();
            Assert.Equal(0, calls);
            // Sixty stepped frames must cover all three 0.3-second delays in total. The count
            // stops at three, which shows the repeat ends after its last pass.
            for (int frame = 0; frame < 60; frame++) { Engine.Step(); GActionManager.inst.Update(); }
            Assert.Equal(3, calls);
            // Clears the shared manager so no action carries over into other tests.
            GActionManager.ClearAll();
        }

        [Fact]
        public void ArtSettingsReachTheProfilesRadialBlurEachFrame()
        {
            var profile = ScriptableObject.CreateInstance<UnityEngine.Rendering.PostProcessing.PostProcessProfile>();
            var blur = ScriptableObject.CreateInstance<RadialBlur>();
            profile.settings.Add(blur);
            // The component pushes its fields into the profile's RadialBlur during its frame
            // update, so the values only show up after Engine.Step.
            var art = new GameObject("art").AddComponent<ArtPostProcessChange>();
            art.postProcessVolume = profile;
            art.mRadialBlur = true;
            art.BlurRadius = -0.5f;
            art.RadialCenterX = 0.25f;
            Engine.Step();
            Assert.Equal(-0.5f, blur.BlurRadius.value);
            Assert.Equal(0.25f, blur.RadialCenterX.value);
        }
    }
}
