// The card games' socket against the game-server stand-in: a message sent reaches the server in the wire format,
// and the server's reply is decoded and handed to the handler registered for its cmd.
using System.Collections.Generic;
using DDZ;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QMsgServiceTests : EngineTest
    {
        [Fact]
        public void SentMessageIsAnsweredAndTheReplyDispatchedToItsHandler()
        {
            using var server = new CardGameServer();
            QMessageTools.InitRegisterType();
            var states = new List<int>();
            var replies = new List<TMsgBody>();
            QMsgService.Instance.RegisterMsg("user_info", body => replies.Add(body));
            QMsgService.Instance.RegisterMsg("dizhu", body => Assert.Fail("a reply went to another cmd's handler"));

            QMsgService.Instance.ConnectServer("127.0.0.1", server.Port, states.Add);
            Assert.True(Engine.RunUntil(() => { QMsgService.Instance.Update(); return states.Count > 0; }, 5, paced: true));
            Assert.Equal(new[] { 1 }, states);

            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("user_info", ""));
            Assert.True(Engine.RunUntil(() => { QMsgService.Instance.Update(); return replies.Count > 0; }, 5, paced: true));

            // The socket's heartbeat may go first.
            lock (server.Requests) Assert.Contains(server.Requests, r => r.Contains("\"cmd\":\"user_info\""));
            Assert.Equal("user_info", replies[0].Name);
            Assert.IsType<UserInfoVoPackage>(replies[0].registerObj);
            QMsgService.Instance.Destroy();
        }
    }
}
