using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FeatureActivityTests : EngineTest
    {

        /// <summary>
        /// From the card games' start, signed in: the bottom bar's activity button opens the board with the server's activities
        /// and notices as its tabs; the first notice's text is asked for and shown, and a second notice tab shows its own.
        /// </summary>
        [Fact]
        public void TheBoardShowsTheServersActivitiesAndNotices()
        {
            EndgameTests.StartSignedIn();
            PressBottom("btn_activity");
            UIBulletinActivityView board = null;
            Assert.True(Engine.RunUntil(() => (board = DDZUIMgr.Instance.GetWindowView<UIBulletinActivityView>()) != null && board.gameObject.activeInHierarchy, 5, paced: true));
            Transform notices = board.transform.Find("ContentRoot/Bulletin/bulletinList/Viewport/itemPanel");
            Transform activities = board.transform.Find("ContentRoot/Activity/activityList/Viewport/itemPanel");
            Text title = board.transform.Find("ContentRoot/Bulletin/bulletinScrollView/title/wenzi").GetComponent<Text>();
            Text content = board.transform.Find("ContentRoot/Bulletin/bulletinScrollView/Viewport/Content").GetComponent<Text>();
            Assert.True(Engine.RunUntil(() => content.text == CardGameServer.BoardNotices[0].content, 5, paced: true));
            Assert.Equal(CardGameServer.BoardNotices[0].desc, title.text);
            Assert.Equal(CardGameServer.BoardNotices.Length, notices.childCount);
            Assert.Equal(CardGameServer.BoardActivities.Select(a => a.actId), Enumerable.Range(0, activities.childCount).Select(i => activities.GetChild(i).name));

            FeatureShopTests.Press(board.transform, "btn_bulletin");
            notices.GetChild(1).GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => content.text == CardGameServer.BoardNotices[1].content, 5, paced: true));
        }

        /// <summary>
        /// From the card games' start, signed in: the bottom bar's collect button opens the collection on its roles tab; the
        /// first shelf, whose roles the player owns, is claimed (its coins pop up and are paid) and its reward goes; the second,
        /// not reached, shows no claim, and its claim, sent anyway, is refused, as is the first's again.
        /// </summary>
        [Fact]
        public void TheCollectionPaysAShelfReachedOnceAndRefusesOneNotReached()
        {
            EndgameTests.StartSignedIn();
            var collection = Singleton<UICollectionMgr>.Instance;
            PressBottom("btn_collect");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UICollectionView>() && collection.CurrCollectionInfoTab == "roleCollectInfo", 5, paced: true));
            long chips = FeatureMailTests.Chips();
            var view = DDZUIMgr.Instance.GetWindowView<UICollectionView>();
            MButton Shelf(string id) => view.m_role_GameObject.GetComponentsInChildren<MButton>(true).FirstOrDefault(b => (b.paramObject as RoleCollectionSubTarget)?.shelfId == id);
            Assert.True(Engine.RunUntil(() => Shelf("starter") != null, 5, paced: true));

            // The first shelf's reward, reached: its press claims it; the coins pop up and are paid, and the shelf's reward goes
            // (the client drops it from its list, then the tab's info shows it taken).
            int infos = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"roleCollectInfo\""));
            // A shown button takes presses after its short guard.
            Engine.RunUntil(() => false, 1, paced: true);
            MButton starter = Shelf("starter");
            Assert.True(starter.transform.parent.gameObject.activeSelf);
            starter.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 10, paced: true));
            Assert.Equal(CardGameServer.RoleShelves[0].coins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.True(Engine.RunUntil(() => Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"roleCollectInfo\"")) > infos
                && ((RoleCollectionPackage)collection.CurrCollectionInfoPackage).result.targets["starter"].FirstOrDefault()?.received == 1, 5, paced: true));
            Assert.Equal(chips + CardGameServer.RoleShelves[0].coins, FeatureMailTests.Chips());

            // The second, not reached, offers no claim; its claim, sent anyway, and the first's again are refused.
            Assert.Equal(0, ((RoleCollectionPackage)collection.CurrCollectionInfoPackage).result.targets["classic"][0].redPoint);
            collection.SendReqRoleSingleReward("classic", 1);
            collection.SendReqRoleSingleReward("starter", 1);
            Assert.Equal(chips + CardGameServer.RoleShelves[0].coins, FeatureMailTests.Chips());
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's survey icon opens the survey's start with its reward; its start
        /// button opens the questions; sent with a question unanswered, it is refused with the survey's tip; answered, it is
        /// sent, the thanks show and the reward is paid; the survey then names no reward, and a second send pays nothing.
        /// </summary>
        [Fact]
        public void TheSurveyIsAnsweredAndSentForItsRewardOnce()
        {
            EndgameTests.StartSignedIn();
            long chips = FeatureMailTests.Chips();
            PressIcon("surveySystem");
            UIWenjuanStartView start = null;
            Assert.True(Engine.RunUntil(() => (start = DDZUIMgr.Instance.GetWindowView<UIWenjuanStartView>()) != null
                && MonoSingleton<UIWenjuanMgr>.Instance.wenjuanSurveyInfo?.rewards.Count == 1, 5, paced: true));
            Assert.Equal(CardGameServer.SurveyCoins, MonoSingleton<UIWenjuanMgr>.Instance.wenjuanSurveyInfo.rewards[0].count);
            FeatureShopTests.Press(start.transform, "btn_startWJ");
            UIWenjuanView survey = null;
            Transform questions = null;
            Assert.True(Engine.RunUntil(() => (survey = DDZUIMgr.Instance.GetWindowView<UIWenjuanView>()) != null
                && (questions = survey.transform.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == "WenjuanContent")) != null
                && questions.childCount == CardGameServer.SurveyQuestions.Length, 5, paced: true));

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            questions.GetChild(0).GetComponentsInChildren<Toggle>(true)[1].isOn = true;
            FeatureShopTests.Press(survey.transform, "btn_submit");
            Assert.Equal("有题目还未作答，请完成后提交:)", tip);
            questions.GetChild(1).GetComponentsInChildren<Toggle>(true)[0].isOn = true;
            FeatureShopTests.Press(survey.transform, "btn_submit");
            Assert.True(Engine.RunUntil(() => MonoSingleton<UIWenjuanMgr>.Instance.wenjuanDoneInfo != null, 5, paced: true));
            Assert.True(survey.transform.GetComponentsInChildren<Transform>(true).First(t => t.name == "WenjuanSuccess").gameObject.activeSelf);
            Assert.Equal(chips + CardGameServer.SurveyCoins, FeatureMailTests.Chips());

            MonoSingleton<UIWenjuanMgr>.Instance.SendWenjuanResult();
            MonoSingleton<UIWenjuanMgr>.Instance.SendMsgForWenjuanBonus();
            Assert.True(Engine.RunUntil(() => MonoSingleton<UIWenjuanMgr>.Instance.wenjuanSurveyInfo.rewards.Count == 0, 5, paced: true));
            Assert.Equal(chips + CardGameServer.SurveyCoins, FeatureMailTests.Chips());
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's carnival icon opens the carnival on its sign-in (today's day
        /// waits): today's claim pays the day's coins once (they pop up), the day then shows taken and a second claim is
        /// refused; its daily box opens with the player's key for a prize, and with no key left is refused with its tip.
        /// </summary>
        [Fact]
        public void TheCarnivalPaysTodaysSignInOnceAndOpensItsBoxWithAKey()
        {
            EndgameTests.StartSignedIn();
            var carnival = MonoSingleton<CarnivalMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("activityCarnival");
            UICommonActivityView view = null;
            Transform day1 = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UICommonActivityView>()) != null
                && (day1 = view.GetComponentsInChildren<UICarnivalSignInItem>(true).Select(c => c.transform).FirstOrDefault(c => c.Find("title").GetComponent<Text>().text == "Day 1")) != null, 5, paced: true));
            Assert.True(day1.Find("claim_btn").gameObject.activeSelf);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            day1.Find("claim_btn").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && carnival.SignInInfo.signinTasks.Any(t => t.taskId == "day_1" && t.state == 2), 5, paced: true));
            Assert.Equal(CardGameServer.CarnivalDayCoins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            // The list, redrawn, offers no other claim: the days ahead are not reached.
            Assert.True(Engine.RunUntil(() => view.GetComponentsInChildren<UICarnivalSignInItem>().Where(c => c.transform.Find("title").GetComponent<Text>().text != "").All(c => !c.transform.Find("claim_btn").gameObject.activeSelf), 5, paced: true));
            Assert.Equal(chips + CardGameServer.CarnivalDayCoins, FeatureMailTests.Chips());
            carnival.SendSignClaimReq("signinTask", "");
            Assert.Equal(chips + CardGameServer.CarnivalDayCoins, FeatureMailTests.Chips());

            // The daily box's tab: its open button uses the key for one of its prizes, which pops up and is paid.
            chips += CardGameServer.CarnivalDayCoins;
            UIRewardPopupsMgr.Instance.okBtnCallback?.Invoke();
            DDZUIMgr.Instance.CloseWindow<UIRewardPopupsView>();
            FeatureShopTests.Press(view.transform, "dailyBox_btn");
            UICarnivalDailyBox box = null;
            Assert.True(Engine.RunUntil(() => (box = view.GetComponentInChildren<UICarnivalDailyBox>()) != null && box.dailyBoxResult?.haveCount == CardGameServer.CarnivalKeys, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            box.m_openBtn.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && !box.m_maskObj.activeSelf, 10, paced: true));
            long prize = UIRewardPopupsMgr.Instance.rewardList.Single().count;
            Assert.Contains(prize, CardGameServer.CarnivalBoxCoins);
            Assert.Equal(chips + prize, FeatureMailTests.Chips());
            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            box.m_openBtn.onClick.Invoke();
            Assert.Equal("神秘钥匙数量不足", tip);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's exclusive sign-in icon opens its days on the first, today's;
        /// its press pays the day's coins (they pop up) and marks it taken; the next day's press, the same day, is refused
        /// with the server's message.
        /// </summary>
        [Fact]
        public void TheExclusiveSignInPaysTodaysDayOnce()
        {
            EndgameTests.StartSignedIn();
            long chips = FeatureMailTests.Chips();
            PressIcon("exclusiveSignIn");
            UIDaldalinSignInView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIDaldalinSignInView>()) != null && view.gameObject.activeInHierarchy, 5, paced: true));
            Transform first = view.m_ui_content_RectTransform.GetChild(0);
            Assert.True(first.Find("unChecked").gameObject.activeSelf);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            view.m_ui_daily_info1_MButton.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && first.Find("select").gameObject.activeSelf, 5, paced: true));
            Assert.Equal(CardGameServer.ExclusiveSignInCoins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.False(first.Find("unChecked").gameObject.activeSelf);
            Assert.Equal(chips + CardGameServer.ExclusiveSignInCoins, FeatureMailTests.Chips());

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            view.m_ui_daily_info2_MButton.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => tip == CardGameServer.ExclusiveSignInTaken, 5, paced: true));
            Assert.Equal(chips + CardGameServer.ExclusiveSignInCoins, FeatureMailTests.Chips());
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's year collection icon opens the puzzle; a locked cell's exchange,
        /// confirmed, takes the player's piece and the cell shows held; the first milestone, reached, pays its coins once (a
        /// second claim is refused with the server's message); a second cell's exchange, with no piece left, is refused.
        /// </summary>
        [Fact]
        public void TheYearCollectionExchangesAPieceAndPaysAMilestoneOnce()
        {
            EndgameTests.StartSignedIn();
            var puzzle = Singleton<UIPuzzleMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("yearCollect");
            UIPuzzleView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIPuzzleView>()) != null && view.m_list_MScrollView.transform.GetComponentsInChildren<UIRuntimeComponents>().Length >= CardGameServer.YearCollectCells, 5, paced: true));
            // A cell's parts: its exchange button is its fourth; the exchange window's confirm is its ninth.
            MButton Part(UIRuntimeComponents list, int index) => (MButton)list.m_objects[index];
            UIRuntimeComponents Cell(int i) => view.m_list_MScrollView.transform.GetComponentsInChildren<UIRuntimeComponents>().Where(c => c.gameObject != view.m_list_MScrollView.gameObject).ElementAt(i);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Part(Cell(0), 3).onClick.Invoke();
            Assert.True(view.m_exchange_GameObject.activeSelf);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Part(view.m_exchange_GameObject.GetComponent<UIRuntimeComponents>(), 8).onClick.Invoke();
            Assert.True(Engine.RunUntil(() => puzzle.PuzzleInfoResult.puzzle[0].isHave && puzzle.PuzzleInfoResult.pieceCount == 0, 5, paced: true));
            Assert.Equal(1, puzzle.GetHavePuzzleCount());

            // The first milestone's button, once the new cell's fly-in is over.
            MButton first = view.m_progressReward1_GameObject.GetComponent<MButton>();
            Assert.True(Engine.RunUntil(() => puzzle.PuzzleInfoResult.process[0].state == 1, 5, paced: true));
            Engine.RunUntil(() => false, 3, paced: true);
            first.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && puzzle.PuzzleInfoResult.process[0].state == 2, 5, paced: true));
            Assert.Equal(CardGameServer.YearCollectMilestones[0].coins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.Equal(chips + CardGameServer.YearCollectMilestones[0].coins, FeatureMailTests.Chips());
            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            puzzle.SendReqGetProgressReward(CardGameServer.YearCollectMilestones[0].needCount);
            Assert.True(Engine.RunUntil(() => tip == CardGameServer.YearCollectNotReached, 5, paced: true));

            Part(Cell(1), 3).onClick.Invoke();
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Part(view.m_exchange_GameObject.GetComponent<UIRuntimeComponents>(), 8).onClick.Invoke();
            Assert.Equal("道具不足！请前往对局获取", tip);
            Assert.Equal(chips + CardGameServer.YearCollectMilestones[0].coins, FeatureMailTests.Chips());
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's lucky egg icon opens the eggs with their pack unbought (billing
        /// answers unpaid); an egg's press is refused with the server's message.
        /// </summary>
        [Fact]
        public void TheLuckyEggRefusesABreakWithoutItsPack()
        {
            EndgameTests.StartSignedIn();
            PressIcon("luckyEgg");
            UILuckyEggView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UILuckyEggView>()) != null && view.gameObject.activeInHierarchy, 5, paced: true));
            Assert.False(MonoSingleton<LuckyEggManager>.Instance.LuckyEggInfo.haveBuy);
            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            view.GetComponentsInChildren<MButton>(true).First(b => b.name == "Egg0").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => tip == CardGameServer.LuckyEggUnbought, 5, paced: true));
            Assert.Null(MonoSingleton<LuckyEggManager>.Instance.LuckyEggRewardResult);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's daily treasure hunt icon opens its machine with the player's lucky
        /// coin; a draw of one uses it for the prize the server picked, which pops up and is paid; with no coin left a draw is
        /// refused with its tip, and the server is asked no more.
        /// </summary>
        [Fact]
        public void TheDailyTreasureHuntDrawsWithItsCoinAndRefusesADrawWithout()
        {
            EndgameTests.StartSignedIn();
            var hunt = Singleton<DailyTreasureHuntMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("dailyGacha");
            UIDailyTreasureHuntView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIDailyTreasureHuntView>()) != null && view.gameObject.activeInHierarchy, 5, paced: true));
            Assert.Equal(CardGameServer.DailyGachaTickets, hunt.GetTicketCount());
            MButton Button(string name) => view.GetComponentsInChildren<MButton>(true).First(b => b.name == name);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Button("_hunt1_btn").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 20, paced: true));
            long prize = UIRewardPopupsMgr.Instance.rewardList.Single().count;
            Assert.Contains(prize, CardGameServer.DailyGachaPrizes);
            Assert.Equal(chips + prize, FeatureMailTests.Chips());
            Assert.Equal(0, hunt.GetTicketCount());

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Button("_hunt1_btn").onClick.Invoke();
            Assert.Equal("幸运币不足", tip);
            Assert.Equal(1, Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("daily_gacha_gacha_get")));
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's chip challenge icon opens its tiers on the one the player's coins
        /// fit; its challenge button signs the player up (the server's record names the tier); the next tier's, above the
        /// player's coins, is refused with its prompt and sends nothing.
        /// </summary>
        [Fact]
        public void TheChipChallengeSignsUpToTheTierThePlayersCoinsFit()
        {
            // An account of the test's own, whose coins no other test's hands have moved.
            EndgameTests.StartSignedIn(nameof(TheChipChallengeSignsUpToTheTierThePlayersCoinsFit));
            var challenge = MonoSingleton<CoinGoMgr>.Instance;
            PressIcon("chipChallenge");
            CoinGoReady view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<CoinGoReady>()) != null && view.GetComponentsInChildren<CoinGoPage>().Length == CardGameServer.ChipChallengeTiers.Length, 5, paced: true));
            Assert.Equal(0, challenge.coinGoChallengeInfoResul.matchIndex);
            CoinGoPage Page(int tier) => view.GetComponentsInChildren<CoinGoPage>().Single(p => p.curSelectPage == tier);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Page(0).m_challenge_UISoundButton.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => challenge.isSignin && challenge.coinGoChallengeInfoResul.signState == 1, 5, paced: true));

            int signUps = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("chip_challenge_signup"));
            Page(1).m_challenge_UISoundButton.onClick.Invoke();
            Assert.True(MonoSingleton<UINoticeTip>.Instance.UIGameObject.activeInHierarchy);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.Equal(signUps, Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("chip_challenge_signup")));
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's newcomer guide icon opens its book on its first day's tasks; the
        /// sign-in task, done, is claimed from its row for its points (they pop up); the first point reward, now reached,
        /// pays its coins from its press, and its claim again is refused with the server's message. The advanced and the
        /// excellent guides' icons open their books on their own records, their first reward not reached.
        /// </summary>
        [Fact]
        public void TheGuideBooksPayADoneTasksPointsAndAPointRewardReachedOnce()
        {
            EndgameTests.StartSignedIn();
            var guide = Singleton<NewcomerGuideActMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("newcomerGuideAct");
            UINewcomerGuideActView view = null;
            NewcomerGuideActTaskItem signIn = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UINewcomerGuideActView>()) != null
                && (signIn = view.GetComponentsInChildren<NewcomerGuideActTaskItem>().FirstOrDefault(c => ((Text)c.GetComponent<UIRuntimeComponents>().m_objects[0]).text == "Sign in")) != null, 5, paced: true));
            // A task row's parts: its claim button is its tenth; a point reward's button is its first.
            var claim = (UISoundButton)signIn.GetComponent<UIRuntimeComponents>().m_objects[9];
            Assert.True(claim.gameObject.activeSelf);
            claim.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && guide.actInfo.points == CardGameServer.GuideActTaskPoints, 5, paced: true));
            UIRewardPopupsMgr.Instance.okBtnCallback?.Invoke();
            DDZUIMgr.Instance.CloseWindow<UIRewardPopupsView>();

            var first = (UISoundButton)view.transform.Find("pointReward").GetChild(0).GetComponent<UIRuntimeComponents>().m_objects[0];
            first.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && guide.actInfo.rewards[0].state == 1, 5, paced: true));
            Assert.Equal(CardGameServer.GuideActRewards[0].coins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.Equal(chips + CardGameServer.GuideActRewards[0].coins, FeatureMailTests.Chips());
            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            guide.ReqNewcomerGuideActPointReward(0);
            Assert.True(Engine.RunUntil(() => tip == CardGameServer.GuideActRewardRefused, 5, paced: true));
            Assert.Equal(chips + CardGameServer.GuideActRewards[0].coins, FeatureMailTests.Chips());

            DDZUIMgr.Instance.CloseWindow<UINewcomerGuideActView>();
            PressIcon("advancedGuideAct");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<NewPlayerBookFuXingView>() && guide.actInfo.points == 0, 5, paced: true));
            PressIcon("excellentGuideAct");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<NewPlayerBookDalleLorView>(), 5, paced: true));
            Assert.Equal(0, guide.actInfo.rewards[0].state);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's good fortune icon opens its hall with its fortune wheel and
        /// its coin gifts; the good luck's receive button asks the coin check, whose true coin, picked, receives the gift's
        /// coins (they pop up); the gift then waits, and its check again is refused with the hall's tip.
        /// </summary>
        [Fact]
        public void TheGoodFortuneHallGivesItsGoodLuckOnceItsCoinCheckIsPassed()
        {
            EndgameTests.StartSignedIn();
            var hall = MonoSingleton<UIMoreFortuneMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("hyll");
            // A gift's parts: its name is its third, its receive button its eighth.
            UIRuntimeComponents goodLuck = null;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIMoreFortuneView>()
                && (goodLuck = DDZUIMgr.Instance.GetWindowView<UIMoreFortuneView>().GetComponentsInChildren<UIMoreFortuneItem>().Select(i => i.GetComponent<UIRuntimeComponents>())
                    .FirstOrDefault(l => (l.m_objects[2] as Text)?.text == "Good luck")) != null, 5, paced: true));
            var receive = (MButton)goodLuck.m_objects[7];
            Assert.True(receive.gameObject.activeSelf);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            receive.onClick.Invoke();
            UINoticeGame check = null;
            Assert.True(Engine.RunUntil(() => (check = DDZUIMgr.Instance.GetWindowView<UINoticeGame>()) != null && check.gameObject.activeInHierarchy, 5, paced: true));
            // The true coin (its button's id), as the check shows it.
            int trueCoin = (int)typeof(UINoticeGame).GetField("_trueBtnId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(check);
            Engine.RunUntil(() => false, 0.5f, paced: true);
            check.GetComponentsInChildren<MButton>().First(b => b.eventID == trueCoin && b.name.StartsWith("btn_")).onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 5, paced: true));
            Assert.Equal(CardGameServer.MoreFortuneCoins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.Equal(chips + CardGameServer.MoreFortuneCoins, FeatureMailTests.Chips());
            Assert.True(Engine.RunUntil(() => hall.GetMoreFortuneItemInfo(MoreFortuneType.GoodLuck).countDown > 0, 5, paced: true));

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            hall.SendRequestCanReceiveGoodLuckInfo();
            Assert.True(Engine.RunUntil(() => tip == "未倒领取时间", 5, paced: true));
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's play-mode challenge icon opens the challenge with its free gift;
        /// the gift's button pays its coins once (they pop up, the button goes), and its claim again is refused with the
        /// server's message.
        /// </summary>
        [Fact]
        public void ThePlayModeChallengeGivesItsFreeGiftOnce()
        {
            EndgameTests.StartSignedIn();
            var challenge = MonoSingleton<PlayModeChallengeMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("playModeChallenge");
            UIPlayModeChallengeView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIPlayModeChallengeView>()) != null && view.m_FreeGiftBtn_GameObject.activeSelf, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            view.GetComponentsInChildren<MButton>(true).First(b => b.name == "FreeGiftBtn").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && !view.m_FreeGiftBtn_GameObject.activeSelf, 5, paced: true));
            Assert.Equal(CardGameServer.PlayModeChallengeGiftCoins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.Equal(chips + CardGameServer.PlayModeChallengeGiftCoins, FeatureMailTests.Chips());

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            challenge.SendGetFreeGift();
            Assert.True(Engine.RunUntil(() => tip == CardGameServer.PlayModeChallengeGiftTaken, 5, paced: true));
            Assert.Equal(chips + CardGameServer.PlayModeChallengeGiftCoins, FeatureMailTests.Chips());
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's lucky hunt icon opens the hunt, whose info from the server shows
        /// each chest with the player's keys. The gold chest's box opened with its key finds the treasure, whose prize the
        /// player picks and is paid; another box of that chest is refused with the hunt's message, and the wood chest, with
        /// no key, opens no box and sends the player to the key shop.
        /// </summary>
        [Fact]
        public void TheLuckyHuntShowsItsChestsWithThePlayersKeys()
        {
            EndgameTests.StartSignedIn();
            var hunt = MonoSingleton<UILuckyHuntMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("luckyHunt");
            UILuckyHuntView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UILuckyHuntView>()) != null && hunt.luckyHuntInfo != null
                && view.m_box_golden_LuckyHuntBoxItem.gameObject.activeSelf, 5, paced: true));
            Assert.Equal(CardGameServer.LuckyHuntKeys[2], hunt.GetBoxInfo("gold").keyNum);
            Assert.Equal("特权加赠<color=#FAEC5D>0%</color>", view.m_detailTxt_Text.text);

            // The buttons wait out their click cooldown once shown.
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(view.m_box_golden_LuckyHuntBoxItem, "boxBtn");
            UILuckyHuntRewardView room = null;
            Assert.True(Engine.RunUntil(() => (room = DDZUIMgr.Instance.GetWindowView<UILuckyHuntRewardView>()) != null, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(room, "btnBox3");
            UILuckyHuntSelectView select = null;
            Assert.True(Engine.RunUntil(() => (select = DDZUIMgr.Instance.GetWindowView<UILuckyHuntSelectView>()) != null
                && DDZUIMgr.Instance.GetWindowActive<UILuckyHuntSelectView>(), 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.Equal(CardGameServer.LuckyHuntPrizes.Length, select.m_extendContent_RectTransform.childCount);
            select.m_extendContent_RectTransform.GetChild(2).GetComponentsInChildren<MButton>(true).First().onClick.Invoke();
            Press(select, "okBtn");
            Assert.True(Engine.RunUntil(() => FeatureMailTests.Chips() == chips + CardGameServer.LuckyHuntPrizes[2], 5, paced: true));
            Assert.True(Engine.RunUntil(() => hunt.GetBoxInfo("gold").rewarded == 1 && hunt.GetBoxInfo("gold").openedBox.SequenceEqual(new[] { 3 }), 5, paced: true));

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            Press(room, "btnBox4");
            Assert.True(Engine.RunUntil(() => hunt.luckyHuntOpenBoxResult.code == 5 && tip == "已经找到地主的小金库啦！", 5, paced: true));
            Press(room, "leftBtn");
            Assert.Equal("copper", hunt.curOpenBoxType);
            int shops = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"lucky_hunt_key_promotion\""));
            Press(room, "btnBox1");
            Assert.True(Engine.RunUntil(() => hunt.luckyHuntOpenBoxResult.code == 2
                && Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"lucky_hunt_key_promotion\"")) == shops + 1, 5, paced: true));
            Assert.Empty(hunt.GetBoxInfo("copper").openedBox);
            Assert.Equal(chips + CardGameServer.LuckyHuntPrizes[2], FeatureMailTests.Chips());
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's dragon palace icon opens the palace on its pool and the player's
        /// ticket; a draw of one uses it for a prize of the pool, paid at once, and a draw with no ticket left is refused by
        /// the palace.
        /// </summary>
        [Fact]
        public void TheDragonPalaceDrawsAPrizeForItsTicket()
        {
            EndgameTests.StartSignedIn();
            var palace = DDZ.Singleton<DragonPalaceMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("treasure");
            UIDragonPalaceView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIDragonPalaceView>()) != null && palace.IsEnable()
                && view.m_ticketTxt_Text.text == CardGameServer.TreasureTickets.ToString(), 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(view, "_huntBtn1");
            Assert.True(Engine.RunUntil(() => view.m_ticketTxt_Text.text == "0" && FeatureMailTests.Chips() > chips, 5, paced: true));
            Assert.Contains(FeatureMailTests.Chips() - chips, CardGameServer.TreasurePool);

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            int draws = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"lottery_draw\""));
            Engine.RunUntil(() => false, 1, paced: true);
            Press(view, "_huntBtn1");
            Assert.True(Engine.RunUntil(() => tip == "探宝券不足", 5, paced: true));
            Assert.Equal(draws, Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"lottery_draw\"")));
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's marbles icon opens the board on the player's marble; a launcher's
        /// fire uses it, the ball runs its recorded path into a hole, whose coins are paid at once and shown; a fire with no
        /// marble left asks nothing of the server and opens the marbles' shop.
        /// </summary>
        [Fact]
        public void TheMarblesFireABallIntoAHoleForTheMarble()
        {
            EndgameTests.StartSignedIn();
            var marbles = DDZ.Singleton<ActivityBalinkoMgr>.Instance;
            long chips = FeatureMailTests.Chips();
            PressIcon("marblesGame");
            UIBalinkoView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIBalinkoView>()) != null && view.gameObject.activeInHierarchy, 5, paced: true));
            Assert.Equal(CardGameServer.MarblesBalls, marbles.marblesInfo.colorfulBallCount);
            UISoundButton Fire() => view.transform.Find("bg/anchor/normal/ui_btn_group/ui_btn_start_3").GetComponent<UISoundButton>();
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Fire().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIBalinkoShowRewardsView>(), 20, paced: true));
            Assert.Contains(FeatureMailTests.Chips() - chips, CardGameServer.MarblesHoles);
            Assert.Equal(0, marbles.marblesInfo.colorfulBallCount);

            int draws = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"marbles_draw\""));
            Fire().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFestivalZPBuy>(), 5, paced: true));
            Assert.Equal(draws, Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"marbles_draw\"")));
        }

        /// <summary>The player presses the window's button of that name.</summary>
        static void Press(Component window, string name) => window.GetComponentsInChildren<MButton>(true).First(b => b.name == name).onClick.Invoke();

        /// <summary>The player presses the lobby's activity icon of that name.</summary>
        internal static void PressIcon(string name)
        {
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            LobbyActivityIconSingle icon = null;
            Assert.True(Engine.RunUntil(() => (icon = lobby.GetComponentsInChildren<LobbyActivityIconSingle>(true).FirstOrDefault(i => i.name == name)) != null, 5, paced: true));
            icon.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>The player presses the lobby's bottom-bar button of that name.</summary>
        internal static void PressBottom(string name)
        {
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            Button button = null;
            Assert.True(Engine.RunUntil(() => (button = lobby.GetComponentsInChildren<Button>(true).FirstOrDefault(b => b.name == name && b.gameObject.activeSelf)) != null, 5, paced: true));
            button.onClick.Invoke();
        }
    }
}
