using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The card games' feature families, each from the start, signed in at the server stand-in.</summary>
    public class FeatureMailTests : EngineTest
    {
        /// <summary>
        /// The lobby's mail button opens the list of the player's mails (asked for as the lobby opened); the welcome
        /// mail's attachment is taken in its detail window and the chips change; a second claim of it is refused; the
        /// notice is read and deleted, and the list loses it.
        /// </summary>
        [Fact]
        public void MailIsListedItsAttachmentTakenAndAMailDeleted()
        {
            EndgameTests.StartSignedIn();
            var mail = Singleton<UIEmailMgr>.Instance;
            mail.UpdateEmailList();
            Assert.True(Engine.RunUntil(() => mail.emailDataList.Count == 2, 5));
            long chips = UserData.Instance.chip;

            Press(Lobby(), "btn_mail");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIEmailView>() && Cells().Count == 2, 5));
            // The mail with its attachment unclaimed comes first; its cell opens the detail window.
            EmailItem welcome = mail.emailDataList[0];
            Assert.Equal("Welcome", welcome.title);
            Press(Cell("Welcome"), "img_bg");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIEmailDetailView>(), 5));
            Press(Window<UIEmailDetailView>(), "btn_get");
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + CardGameServer.MailWelcomeChips, 5));
            Assert.Equal(1, welcome.received);

            // The same attachment again: the server refuses it and the chips stay.
            List<string> tips = Tips();
            mail.GetEmailReward(welcome, Cell("Welcome").gameObject);
            Assert.True(Engine.RunUntil(() => tips.Count > 0, 5));
            Engine.RunUntil(() => false, 0.5f);
            Assert.Equal(chips + CardGameServer.MailWelcomeChips, UserData.Instance.chip);

            // The notice: its detail button deletes it.
            Press(Cell("Notice"), "img_bg");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIEmailDetailView>(), 5));
            Press(Window<UIEmailDetailView>(), "btn_get");
            Assert.True(Engine.RunUntil(() => mail.emailDataList.Count == 1 && mail.emailDataList[0] == welcome, 5));
        }

        static List<EmailItemView> Cells()
            => Window<UIEmailView>().GetComponentsInChildren<EmailItemView>().ToList();

        static Transform Cell(string title)
            => Cells().First(c => c.transform.Find("txt_title").GetComponent<Text>().text == title).transform;

        internal static Transform Lobby() => Window<UILobbyView>();

        internal static Transform Window<T>() where T : UIBaseView
            => DDZUIMgr.Instance.GetWindowView<T>().transform;

        /// <summary>The player presses the button of that name under root.</summary>
        internal static void Press(Transform root, string name)
        {
            Transform button = root.GetComponentsInChildren<Transform>(true).First(t => t.name == name);
            button.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>The tips shown from now on.</summary>
        internal static List<string> Tips()
        {
            var tips = new List<string>();
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, new Action<string>(tips.Add));
            return tips;
        }
    }
}
