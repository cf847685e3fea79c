using System;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using Host;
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
            EndgameTests.StartSignedIn(nameof(MailIsListedItsAttachmentTakenAndAMailDeleted));
            var mail = Singleton<UIEmailMgr>.Instance;
            // Asked as the lobby's opening asks on a first start only (LobbyMgr.lobbyRefresh).
            mail.UpdateEmailList();
            Assert.True(Engine.RunUntil(() => mail.emailDataList.Count == 2, 5, paced: true));
            long chips = Chips();

            Press(Lobby(), "btn_mail");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIEmailView>() && Cells().Count == 2, 5, paced: true));
            // The mail with its attachment unclaimed comes first; its cell opens the detail window.
            EmailItem welcome = mail.emailDataList[0];
            Assert.Equal("Welcome", welcome.title);
            Press(Cell("Welcome"), "img_bg");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIEmailDetailView>(), 5, paced: true));
            Press(Window<UIEmailDetailView>(), "btn_get");
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + CardGameServer.MailWelcomeChips, 5, paced: true));
            Assert.Equal(1, welcome.received);

            // The same attachment again, asked anyway (a taken mail's detail button deletes it): the server refuses it and
            // the chips stay.
            List<string> tips = Tips();
            mail.GetEmailReward(welcome, Cell("Welcome").gameObject);
            Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f);
            Assert.Equal(chips + CardGameServer.MailWelcomeChips, UserData.Instance.chip);

            // The notice: its detail button deletes it.
            Press(Cell("Notice"), "img_bg");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIEmailDetailView>(), 5, paced: true));
            Press(Window<UIEmailDetailView>(), "btn_get");
            Assert.True(Engine.RunUntil(() => mail.emailDataList.Count == 1 && mail.emailDataList[0] == welcome, 5, paced: true));
        }

        /// <summary>
        /// The lobby's welfare button opens the welfare list; its sign-in entry opens the week's sign-in, today's day is
        /// claimed (the chips change, the day shows signed); a second claim of today is refused.
        /// </summary>
        [Fact]
        public void TodaysSignInIsClaimedOnce()
        {
            EndgameTests.StartSignedIn(nameof(TodaysSignInIsClaimedOnce));
            long chips = Chips();
            OpenWelfareEntry("signIn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UICheckInView>(), 5, paced: true));
            var signIn = MonoSingleton<UICheckInMgr>.Instance;
            Assert.Equal(1, signIn.checkInfoResult.series[0].state);

            // Today's day (the first of the week): its cell claims it.
            Window<UICheckInView>().Find("m_dayGroup_RectTransform").GetChild(0).GetComponent<MButton>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + CardGameServer.SignInDayChips, 5, paced: true));
            Assert.True(Engine.RunUntil(() => signIn.checkInfoResult.series[0].state == 2, 5, paced: true));
            Assert.Equal(1, signIn.checkInfoResult.addUpDays);

            // Today again, asked anyway (a signed day's cell takes no press): no rewards, the tip says so and the chips stay.
            List<string> tips = Tips();
            signIn.SendMsgGetReward(2, 0);
            Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            Assert.Empty(signIn.signInGetRewardsResult.rewards);
            Assert.Equal(chips + CardGameServer.SignInDayChips, UserData.Instance.chip);
        }

        /// <summary>
        /// Once the player has signed in today, the welfare list's task entry shows the task "sign in today" done; its
        /// reward is taken (the chips change, the task shows taken); a second claim of it is refused with the server's
        /// message. Below the relief line the list's relief is offered and taken; above it the entry is refused.
        /// </summary>
        [Fact]
        public void AWelfareTaskRewardIsTakenOnce()
        {
            EndgameTests.StartSignedIn(nameof(AWelfareTaskRewardIsTakenOnce));
            long chips = SignInToday();

            OpenWelfareEntry("activeTask");
            WelfareTaskItem task = null;
            Assert.True(Engine.RunUntil(() => (task = DDZUIMgr.Instance.GetWindowView<WelfareTask>()?.GetComponentsInChildren<WelfareTaskItem>().FirstOrDefault(t => t.name == "cellView_0")) != null, 5, paced: true));
            var welfare = MonoSingleton<WelfareMgr>.Instance;
            Assert.Equal(1, welfare.welfareTaskResult.taskList[0].state);
            Assert.True(task.m_getBtn.gameObject.activeSelf);
            task.m_getBtn.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + CardGameServer.WelfareTaskChips, 5, paced: true));
            Assert.True(Engine.RunUntil(() => welfare.welfareTaskResult.taskList[0].state == 2 && task.m_getedObj.activeSelf, 5, paced: true));

            // Its claim again, asked anyway (the taken task shows no get button).
            List<string> tips = Tips();
            welfare.SendMsgTaskGetReward(1, 0);
            Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            Assert.Equal("reward taken already", tips[0]);
            Assert.Equal(chips + CardGameServer.WelfareTaskChips, UserData.Instance.chip);

            // Below the relief line the list's relief entry offers the relief (UIStartupFundView); its OK button pops the
            // coins up and they come. Above the line the entry, asked again as the list refreshes, shows the server's tip.
            chips = UserData.Instance.chip;
            Assert.True(chips < CardGameServer.ReliefLine);
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            OpenWelfareEntry("startup_fund");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIStartupFundView>(), 5, paced: true));
            var relief = DDZUIMgr.Instance.GetWindowView<UIStartupFundView>();
            Assert.Equal($"{CardGameServer.ReliefChips * 0.0001}万", relief.m_coinText_Text.text);
            PressButton(relief, "btn_ok");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && UserData.Instance.chip == chips + CardGameServer.ReliefChips, 5, paced: true));
            Assert.Equal(CardGameServer.ReliefChips, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            WelfareLobbyItem entry = null;
            Assert.True(Engine.RunUntil(() => (entry = DDZUIMgr.Instance.GetWindowView<WelfareLobby>()?.GetComponentsInChildren<WelfareLobbyItem>().FirstOrDefault(i => Entry(i)?.typeId == "startup_fund" && Entry(i).state == 0)) != null, 5, paced: true));
            tips.Clear();
            entry.OpenView();
            Assert.Equal(CardGameServer.ReliefRefused, tips.Single());
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.False(DDZUIMgr.Instance.GetWindowActive<UIStartupFundView>());
            Assert.Equal(chips + CardGameServer.ReliefChips, UserData.Instance.chip);
        }

        /// <summary>
        /// Once the player has signed in, the achievement icon opens the task window on its achievements, "sign in"
        /// reached with its red points; its reward is taken (the chips change) and its red points go; a claim of all
        /// with nothing left to take is refused with the client's tip.
        /// </summary>
        [Fact]
        public void AnAchievementRewardIsTakenAndItsRedPointGoes()
        {
            EndgameTests.StartSignedIn(nameof(AnAchievementRewardIsTakenAndItsRedPointGoes));
            long chips = SignInToday();

            // The achievement icon (UIAchievementTaskTableView.IconClickFunc), which nothing in the tree opens.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIAchievementTaskTableView>();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIAchievementTaskTableView>(), 5, paced: true));
            Press(Window<UIAchievementTaskTableView>(), "StaticIcon");
            AchievementTaskItem item = null;
            Assert.True(Engine.RunUntil(() => (item = DDZUIMgr.Instance.GetWindowView<UITaskView>()?.GetComponentsInChildren<AchievementTaskItem>().FirstOrDefault(t => t.name == "taskItem0")) != null, 5, paced: true));
            Transform task = Window<UITaskView>();
            Assert.True(task.Find("ContentRoot/Left/Achievement/redPointSimple").gameObject.activeSelf);
            GameObject redPoint = task.GetComponentsInChildren<Transform>(true).First(t => t.name == "img_redpoint").gameObject;
            Assert.True(redPoint.activeSelf);
            Assert.Equal("Sign in", item.transform.Find("text_task_name").GetComponent<Text>().text);

            Press(item.transform, "btn_receive");
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + CardGameServer.AchievementChips, 5, paced: true));
            Assert.True(Engine.RunUntil(() => !redPoint.activeSelf && MonoSingleton<UITaskMgr>.Instance.TaskInfoFindTypeIdRedPoint("achievementSystem") == 0, 10, paced: true));

            List<string> tips = Tips();
            Press(task, "btn_receive_all");
            Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            Assert.Equal(chips + CardGameServer.AchievementChips, UserData.Instance.chip);
        }

        /// <summary>
        /// The lobby's more button opens the modes view; its rules button opens the rules on the tab of the play mode its quick
        /// start picked (the classic), with a tab for each play mode the server seats.
        /// </summary>
        [Fact]
        public void TheRulesOfAPlayModeOpen()
        {
            EndgameTests.StartSignedIn(nameof(TheRulesOfAPlayModeOpen));
            // The lobby's more button opens the modes view, whose rules button (UIModeView.InfoBtnFunc) opens the rules.
            Lobby().GetComponentsInChildren<Button>(true).Single(button => button.name == "playModeMore").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIModeView>(), 5, paced: true));
            Press(Window<UIModeView>(), "btn_info");
            Transform tabs = null;
            Assert.True(Engine.RunUntil(() => (tabs = DDZUIMgr.Instance.GetWindowView<UIGameRuleView>()?.m_LeftContent_RectTransform) != null && tabs.childCount == CardGameServer.RulePlayModes.Length, 5, paced: true));
            Transform classic = tabs.GetChild(0);
            Assert.True(classic.Find("selected").gameObject.activeSelf);
            Assert.Equal("Classic", classic.Find("selected/Text").GetComponent<Text>().text);
            Assert.False(tabs.GetChild(1).Find("selected").gameObject.activeSelf);
        }

        /// <summary>
        /// The lobby's settings button opens the settings; the music slider is moved, and after a new start of the card
        /// games the settings show it where it was left and the music plays at that volume. Closed, the settings send the
        /// table sharing they show, on where the player never chose.
        /// </summary>
        [Fact]
        public void AMusicVolumeSetIsKeptOverANewStart()
        {
            EndgameTests.StartSignedIn(nameof(AMusicVolumeSetIsKeptOverANewStart));
            float volume = SoundMgr.Instance.GetSoundVolume() == 0.25f ? 0.75f : 0.25f;
            // The lobby's bottom bar settings button (UILobbyView.SettingBtnFunc).
            PressBottom("setting");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISettingView>(), 5, paced: true));
            Window<UISettingView>().Find("ContentRoot/RightView/view1/soundSlider").GetComponent<Slider>().value = volume;

            Engine.Reset();
            EndgameTests.StartSignedIn(nameof(AMusicVolumeSetIsKeptOverANewStart));
            PressBottom("setting");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISettingView>(), 5, paced: true));
            Assert.Equal(volume, Window<UISettingView>().Find("ContentRoot/RightView/view1/soundSlider").GetComponent<Slider>().value);
            Assert.Contains(volume, SoundMgr.Instance.GetComponentsInChildren<AudioSource>(true).Select(a => a.volume));

            Window<UISettingView>().Find("ContentRoot/bgWindow/UIWindowBigBg/bg/btn_close").GetComponent<Button>().onClick.Invoke();
            string set = null;
            var requests = Host.CardGameStandIns.Server.Requests;
            Assert.True(Engine.RunUntil(() => { lock (requests) set = requests.LastOrDefault(r => r.Contains("\"tableShare\"") && r.Contains("\"set\"")); return set != null; }, 5, paced: true));
            Assert.Contains("\"share\":1", set);
            Assert.Contains("\"accept\":1", set);
        }

        /// <summary>
        /// At the classic table, entered from the lobby, the chat button opens the server's phrases; a locked privilege
        /// phrase is refused with its tip and not sent; a free phrase sent shows on the player's own seat.
        /// </summary>
        [Fact]
        public void APhraseSentAtTheClassicTableShowsOnThePlayersSeat()
        {
            EndgameTests.StartSignedIn(nameof(APhraseSentAtTheClassicTableShowsOnThePlayersSeat));
            // The lobby's classic entry, then the secondary hall's first room (its button of event 1).
            Lobby().GetComponentsInChildren<LobbyEnterBtn>().First(entry => entry.PlayMode == "123").GetComponent<Button>().onClick.Invoke();
            // The room's entry, once the room layout has set it (its title).
            SecondaryHallItem room = null;
            Assert.True(Engine.RunUntil(() => (room = DDZUIMgr.Instance.GetWindowView<UISecondaryHallView>()?.GetComponentsInChildren<SecondaryHallItem>().FirstOrDefault()) != null
                && room.transform.Find("m_title_Text").GetComponent<Text>().text != "", 5, paced: true));
            // The entry's click cooldown as it shows (MButton.OnEnable) runs out first.
            Engine.RunUntil(() => false, 1, paced: true);
            room.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITableJD>() && MonoSingleton<JingdianManager>.Instance.mySeatId == 1, 10, paced: true));

            Press(Window<UITableJD>(), "ChatBtn");
            VoiceBtn[] lines = null;
            Assert.True(Engine.RunUntil(() => (lines = DDZUIMgr.Instance.GetWindowView<ChatPanelView>()?.GetComponentsInChildren<VoiceBtn>(true)) is { Length: 3 }, 5, paced: true));
            int sent = Sent("\"action\":\"chat\"");
            List<string> tips = Tips();
            Press(Line(lines, "Nice one, partner").transform, "chatBtn");
            Assert.Equal(new[] { "特权1专属" }, tips);
            Press(Line(lines, "Well played").transform, "chatBtn");
            Assert.False(DDZUIMgr.Instance.GetWindowActive<ChatPanelView>());

            // The server's table_chat comes from seat 1, the player's: its head shows the phrase, the others' heads nothing.
            Assert.True(Engine.RunUntil(() => Said(Seat(1)) == "Well played", 5, paced: true));
            Assert.Equal("", Said(Seat(2)) + Said(Seat(3)));
            Assert.Equal(sent + 1, Sent("\"action\":\"chat\""));
        }

        /// <summary>
        /// The rating's feedback window (as the rating window's complaint button opens it): a submit without Chinese
        /// text is refused with its tip and the window stays; a submit with text closes it with the thanks.
        /// </summary>
        [Fact]
        public void AFeedbackWithoutTextIsRefusedAndOneWithTextIsSent()
        {
            EndgameTests.StartSignedIn(nameof(AFeedbackWithoutTextIsRefusedAndOneWithTextIsSent));
            List<string> tips = Tips();
            UIFiveStarTipView view = OpenFeedback();
            MButton submit = view.GetComponent<UIRuntimeComponents>().ButtonList.First(button => button != null && button.eventID == 2);
            view.m_InputField.text = "   ";
            submit.onClick.Invoke();
            Assert.Equal(new[] { "提交失败，请输入文字内容提交哦~" }, tips);
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UIFiveStarTipView>());

            view.m_InputField.text = "出牌太慢了";
            submit.onClick.Invoke();
            Assert.Equal("感谢您的反馈~ 我们会努力改善您的体验！", tips.Last());
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIFiveStarTipView>(), 5, paced: true));
        }

        static UIFiveStarTipView OpenFeedback()
        {
            // The rating window's complaint button (UIFiveStarView), a window the server's pop-ups bring, which the game
            // server does not send.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIFiveStarTipView>();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFiveStarTipView>(), 5, paced: true));
            // The buttons' click cooldown as they show (MButton.OnEnable) runs out first.
            Engine.RunUntil(() => false, 1, paced: true);
            return DDZUIMgr.Instance.GetWindowView<UIFiveStarTipView>();
        }

        /// <summary>
        /// The lobby's share window: its share to chats finds WeChat not installed on the host app
        /// (HallInterface.IsWXAppInstalled), says so, and asks the server for no share.
        /// </summary>
        [Fact]
        public void AShareWithoutWeChatIsRefusedWithItsNotice()
        {
            EndgameTests.StartSignedIn(nameof(AShareWithoutWeChatIsRefusedWithItsNotice));
            // The lobby's share (UILobbyView.ShareToWx), which no button of the tree calls.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<HallShareView>();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<HallShareView>(), 5, paced: true));
            int asked = Sent("hall_share3");
            Press(Window<HallShareView>(), "buyBtnB");
            Transform notice = MonoSingleton<UINoticeTip>.Instance.UIGameObject.transform;
            Assert.True(notice.gameObject.activeSelf && notice.Find("OneButton").gameObject.activeSelf);
            Assert.Equal("您手机未安装微信，要安装微信才可以登录哦", notice.Find("Content").GetComponent<Text>().text);
            Engine.RunUntil(() => false, 1, paced: true);
            Assert.Equal(asked, Sent("hall_share3"));
        }

        static JDHeadPlayerInfo Seat(int seatId) => Window<UITableJD>().GetComponentsInChildren<JDHeadPlayerInfo>()
            .First(head => (int)typeof(JDHeadPlayerInfo).GetField("thisSeatId", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(head) == seatId);

        /// <summary>The chat text a seat's head shows.</summary>
        static string Said(JDHeadPlayerInfo head) => string.Concat(head.GetComponentsInChildren<UIChatCom>(true).Select(chat => chat.transform.Find("ChatInfo/Text").GetComponent<Text>().text));

        static VoiceBtn Line(VoiceBtn[] lines, string text) => lines.First(line => line.transform.Find("Text").GetComponent<Text>().text == text);

        /// <summary>The lobby's welfare button, then the welfare list's entry of that type.</summary>
        static void OpenWelfareEntry(string typeId)
        {
            PressBottom("benefit");
            WelfareLobbyItem entry = null;
            Assert.True(Engine.RunUntil(() => (entry = DDZUIMgr.Instance.GetWindowView<WelfareLobby>()?.GetComponentsInChildren<WelfareLobbyItem>().FirstOrDefault(i => Entry(i)?.typeId == typeId)) != null, 5, paced: true));
            PressButton(entry, "bg");
        }

        static WelfareListInfo Entry(WelfareLobbyItem item)
            => (WelfareListInfo)typeof(WelfareLobbyItem).GetField("curData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(item);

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

        /// <summary>
        /// The player presses the window's button of that name (one of its lists' buttons, or another of its MButtons), which
        /// takes no press for its click cooldown as it shows (MButton.ClickedCDTime).
        /// </summary>
        internal static void PressButton(Component window, string name)
        {
            MButton button = window.GetComponentsInChildren<UIRuntimeComponents>(true).Prepend(window.GetComponent<UIRuntimeComponents>())
                .Where(list => list != null).SelectMany(list => list.ButtonList).Concat(window.GetComponentsInChildren<MButton>(true)).First(b => b != null && b.name == name);
            Engine.RunUntil(() => false, 0.4f, paced: true);
            button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
        }

        /// <summary>The player presses the lobby's bottom bar button that the hall info lists by that name (and labels with it).</summary>
        internal static void PressBottom(string button)
        {
            Text label = null;
            Assert.True(Engine.RunUntil(() => (label = Lobby().GetComponentsInChildren<Text>().FirstOrDefault(t => t.name == "name" && t.text.Replace("<size=26>", "").Replace("</size>", "") == button)) != null, 5, paced: true));
            label.transform.parent.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// The lobby's sign-in icon opens the week's sign-in; today's cell is claimed and the window closed: the player's chips
        /// after it.
        /// </summary>
        static long SignInToday()
        {
            long chips = Chips();
            FeatureEventTests.PressIcon("signIn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UICheckInView>(), 5, paced: true));
            Window<UICheckInView>().Find("m_dayGroup_RectTransform").GetChild(0).GetComponent<MButton>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + CardGameServer.SignInDayChips, 5, paced: true));
            PressButton(DDZUIMgr.Instance.GetWindowView<UICheckInView>(), "_closeBtn");
            return UserData.Instance.chip;
        }

        /// <summary>The player's chips, as the server's player data reports them now.</summary>
        internal static long Chips()
        {
            UserData.Instance.chip = -1;
            UpdateUserData.Instance.SendMsg_UserInfo();
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip >= 0, 5, paced: true));
            return UserData.Instance.chip;
        }

        /// <summary>How many requests the game server received that hold this text.</summary>
        static int Sent(string text)
        {
            lock (CardGameStandIns.Server.Requests) return CardGameStandIns.Server.Requests.Count(request => request.Contains(text));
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
