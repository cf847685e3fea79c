using System.Linq;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FeatureEventTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in: the lobby asked for the glory road's config (it is on); the lobby's title
        /// button opens the glory road on its rules, and its rank tab lists the server's ranking with the player's own row.
        /// </summary>
        [Fact]
        public void TheRankListOpensWithThePlayersOwnRow()
        {
            EndgameTests.StartSignedIn();
            var glory = MonoSingleton<GloryRoadMgr>.Instance;
            // The lobby asked for the glory road's config as it opened (UILobbyView.CallOnEnable).
            Assert.True(Engine.RunUntil(() => glory.IsEnable(), 5, paced: true));
            Press("touxianIcon");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIGloryRoadMainView>(), 5, paced: true));
            var main = DDZUIMgr.Instance.GetWindowView<UIGloryRoadMainView>();
            Assert.True(Engine.RunUntil(() => main.isRuleDataInitOver, 5, paced: true));

            main.transform.Find("ContentRoot/LeftTab/Viewport/Content").GetChild(1).GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => glory.ranklist.Count > 0, 5, paced: true));
            GloryRoadRankInfo own = glory.GetMyRankInfo();
            Assert.Contains(glory.ranklist, row => row.rank == own.rank && row.name == own.name);
            Text ownName = null;
            Assert.True(Engine.RunUntil(() => (ownName = Object.FindObjectOfType<GloryRoadRankView>()?.transform.Find("bottom/GloryRankCell/usernameAndLevel/name").GetComponent<Text>()) != null && ownName.text != "", 5, paced: true));
            // The bottom row is the player's own (the server's record of the bound name), cut to six letters.
            Assert.Equal(own.name.Substring(0, 6) + "...", ownName.text);
        }

        /// <summary>
        /// From the card games' start, signed in: the battle pass opens at the player's level (1); the first level's free
        /// reward is claimed (the row's claim button goes, the reward pops up) and the second level, not reached, stays
        /// locked with no claim button: its claim is refused at the server.
        /// </summary>
        [Fact]
        public void TheBattlePassGivesTheRewardOfALevelReachedAndRefusesALockedOne()
        {
            EndgameTests.StartSignedIn();
            var pass = Singleton<DoushenMgr>.Instance;
            PressIcon("doushen");
            UIDoushenView_haiyangdamaoxian view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIDoushenView_haiyangdamaoxian>()) != null && view.m_currentLevelTxt_Text.text == "1", 5, paced: true));
            ItemRewardDoushen_haiyangdamaoxian Row(int level) => view.GetComponentsInChildren<ItemRewardDoushen_haiyangdamaoxian>(true).First(r => r.GetLevel() == level && r.gameObject.activeSelf);
            ItemRewardDoushen_haiyangdamaoxian first = Row(1), second = Row(2);
            Assert.True(first.m_getCommentBtn_GameObject.activeSelf);
            Assert.False(second.m_getCommentBtn_GameObject.activeSelf);
            Assert.True(second.m_lockImg_GameObject.activeSelf);

            // The first row's free claim button.
            FeatureMailTests.PressButton(first, "_getCommentBtn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIDoushenRewardPopups>(), 5, paced: true));
            Assert.Equal(1, pass.GetFreeLevelReward(1).state);
            Assert.False(first.m_getCommentBtn_GameObject.activeSelf);

            // The second level's claim, sent anyway, is refused: nothing is marked taken, at the server either.
            int infos = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"doushen_info\""));
            pass.SendReqSingleReward(2, "free");
            pass.SendReqDoushenInfo(false);
            Assert.True(Engine.RunUntil(() => Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"doushen_info\"")) == infos + 1, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.Equal(0, pass.GetFreeLevelReward(2).state);
            Assert.Equal(1, pass.GetFreeLevelReward(1).state);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's game manual icon opens the dark-cards pass (AnPaiBattlePassView) at
        /// the player's level (no hand played); the first tier's free reward glows in the list and is claimed (it pops up, the
        /// tier shows taken); the second tier, not reached, does not glow, and its claim, sent anyway, is refused.
        /// </summary>
        [Fact]
        public void TheGameManualGivesTheRewardOfATierReachedAndRefusesALockedOne()
        {
            EndgameTests.StartSignedIn();
            var manual = MonoSingleton<AnPaiBattlePassMgr>.Instance;
            PressIcon("gameManual");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<AnPaiBattlePassView>(), 5, paced: true));
            var view = DDZUIMgr.Instance.GetWindowView<AnPaiBattlePassView>();
            Assert.Equal("0", view.m_txt_count_Text.text);
            Assert.Equal(GameServer.CardGameServer.AnPaiTiers, manual.GetMaxLevel());

            // A tier's free reward in the pass's list: the first, reached, glows, and is claimed as its press asks.
            Transform Free(int tier) => view.m_MScrollView.transform.GetChild(tier).GetChild(0).Find("AnPaiRewardItem");
            Assert.True(Free(0).Find("m_UIReward_Light_GameObject").gameObject.activeSelf);
            // Its icon (the item list's eighth entry, MButton7) claims it while it glows.
            FeatureMailTests.PressButton(Free(0), "MButton7");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIAnPaiRewardPopups>() && manual.GetLevelReward(0)?.recvStat[0] == 1, 5, paced: true));

            // The second, not reached, does not glow (its press shows the reward's tip); its claim, sent anyway, is refused.
            Assert.False(Free(1).Find("m_UIReward_Light_GameObject").gameObject.activeSelf);
            int infos = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"gameManualInfo\""));
            manual.SendReqSingleReward(1, 0);
            manual.SendReqAnPaiBattlePassInfo();
            Assert.True(Engine.RunUntil(() => Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"gameManualInfo\"")) == infos + 1, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.Equal(0, manual.GetLevelReward(1).recvStat[0]);
            Assert.Equal(1, manual.GetLevelReward(0).recvStat[0]);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's privilege button opens the privilege at the player's level (0, no
        /// recharge); its reward is claimed (the reward pops up, the level shows taken) and the next level, not reached, shows
        /// its promote button, no claim: its claim, sent anyway, is refused at the server.
        /// </summary>
        [Fact]
        public void ThePrivilegeGivesTheRewardOfItsLevelAndRefusesALockedOne()
        {
            EndgameTests.StartSignedIn();
            var privilege = MonoSingleton<PrivilegeMgr>.Instance;
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            lobby.GetComponentsInChildren<Button>(true).First(b => b.name == "Button" && b.transform.parent.name == "BtnVip").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIPrivilege>() && privilege.Info != null, 5, paced: true));
            Assert.Equal("0", privilege.CurLevel);
            var view = DDZUIMgr.Instance.GetWindowView<UIPrivilege>();
            Transform bottom = view.transform.Find("ContentRoot/main/bottom");
            Assert.True(Engine.RunUntil(() => bottom.Find("claim").gameObject.activeSelf, 5, paced: true));

            bottom.Find("claim/button").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && privilege.IsRewardClaimed(0), 5, paced: true));
            Assert.True(bottom.Find("already_claim").gameObject.activeSelf);

            // The next level's tab: not reached, its promote button shows and no claim.
            view.transform.Find("ContentRoot/left/Scroll View/Viewport/Content/privilegeTab1").GetComponent<Button>().onClick.Invoke();
            Assert.True(bottom.Find("promote").gameObject.activeSelf);
            Assert.False(bottom.Find("claim").gameObject.activeSelf);
            int infos = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"dizhu_privilege_info\""));
            privilege.SendReqClaimReward(1);
            // The client asks for the info again after the claim's reply: the level is not taken.
            Assert.True(Engine.RunUntil(() => Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"dizhu_privilege_info\"")) == infos + 1, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.False(privilege.IsRewardClaimed(1));
            Assert.True(privilege.IsRewardClaimed(0));
        }

        /// <summary>
        /// From the card games' start, signed in: the lucky wheel's spins come with the red points; the wheel opens, its start
        /// button spins to the prize the server picked, which pops up and is paid out on OK; with no spin left the start
        /// button is refused (the day's spins are used up) and the server is not asked.
        /// </summary>
        [Fact]
        public void TheLuckyWheelSpinsToTheServersPrizeAndRefusesASpinWithoutSpinsLeft()
        {
            EndgameTests.StartSignedIn();
            var wheel = Singleton<UITurnplateMgr>.Instance;
            // The lobby's red-point query, as it opens, reports the spins left.
            Assert.True(Engine.RunUntil(() => wheel.timesLeft == GameServer.CardGameServer.TurnplateSpins, 5, paced: true));
            // A jump to the turntable opens it (JumpMgr's To_Turntable, from data the game server does not send); the reward
            // window whose button also opens it (UIRewardIntegrateView) is opened by nothing in the tree.
            wheel.OpenWindow(true);
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITurnplateView>() && wheel.rewardsListResult != null, 5, paced: true));
            var view = DDZUIMgr.Instance.GetWindowView<UITurnplateView>();
            Button start = view.transform.Find("ContentRoot/Contents/Buttons/btn_start").GetComponent<Button>();

            start.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsADSView>() && UIRewardPopupsMgr.Instance.okBtnCallback != null, 10, paced: true));
            TpRewardItem prize = wheel.resultReward;
            Assert.Contains(prize.count, GameServer.CardGameServer.TurnplatePrizes);
            Assert.Equal((long)prize.count, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            UIRewardPopupsMgr.Instance.okBtnCallback();
            Assert.True(Engine.RunUntil(() => wheel.timesLeft == 0 && wheel.resultReward == null, 5, paced: true));

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            start.onClick.Invoke();
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.Equal("今日转盘次数已用完", tip);
            Assert.Equal(1, Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("get_turnplate_result_reward")));
        }

        /// <summary>
        /// From the card games' start, signed in: the fortune wheel opens on the player's entry ticket (the lobby's hyll list's
        /// get button asks); its draw button spins the wheel to the slot the server picked, whose coins pop up and are paid;
        /// the luxury wheel's spin, with no bonus coupon, is refused (the coupons are short) and pays nothing.
        /// </summary>
        [Fact]
        public void TheFortuneWheelSpinsToTheServersSlotAndRefusesASpinWithoutCoupons()
        {
            EndgameTests.StartSignedIn();
            var wheel = MonoSingleton<TurntableGameMgr>.Instance;
            // The lobby's hyll icon opens the fortune list, whose wheel's get button (UIMoreFortuneItem's eighth part) opens it.
            PressIcon("hyll");
            UIRuntimeComponents fortune = null;
            Assert.True(Engine.RunUntil(() => (fortune = DDZUIMgr.Instance.GetWindowView<UIMoreFortuneView>()?.GetComponentsInChildren<UIMoreFortuneItem>().Select(i => i.GetComponent<UIRuntimeComponents>())
                .FirstOrDefault(l => (l.m_objects[2] as Text)?.text == "Fortune wheel")) != null, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            ((MButton)fortune.m_objects[7]).onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UITurntableGame>(), 5, paced: true));
            var view = DDZUIMgr.Instance.GetWindowView<UITurntableGame>();
            long chips = FeatureMailTests.Chips();

            FeatureMailTests.PressButton(view, "drawBtnLow");
            // The wheel turns, stops on the server's slot and shows the breakdown (its close button held while it shows); its
            // collect button pops the coins up.
            Assert.True(Engine.RunUntil(() => wheel.turntableGamePlayResult != null && !view.m_closeTurntableBtn_MButton.interactable, 10, paced: true));
            Assert.True(view.m_detailPanel_GameObject.activeSelf);
            TurntableGameRewardPackageResult spin = wheel.turntableGamePlayResult;
            Assert.InRange(spin.turntableIndex, 0, GameServer.CardGameServer.TurntableGameSlots - 1);
            FeatureMailTests.PressButton(view, "btnCollect");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 5, paced: true));
            Assert.Equal(spin.reward.count, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + spin.reward.count, 5, paced: true));

            // The luxury wheel's spin, with no coupon: refused, nothing paid.
            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            FeatureMailTests.PressButton(view, "drawBtnLuxury");
            Assert.True(Engine.RunUntil(() => tip == "您的加成券不足", 5, paced: true));
            Assert.Equal(0, wheel.turntableGameResult.buffItem.count);
            Assert.Equal(chips + spin.reward.count, UserData.Instance.chip);
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's blind box icon opens the decoration store on its blind box tab
        /// (ActBlindBoxMain) with the player's key; the open button brings up the boxes (ActBlindBoxDrawUI), a box pressed
        /// with the key shows the server's prize and the key is used; a box pressed without a key opens the key's purchase
        /// (ActBlindBoxBuy) and asks the server nothing.
        /// </summary>
        [Fact]
        public void TheBlindBoxOpensABoxWithAKeyAndRefusesOneWithout()
        {
            EndgameTests.StartSignedIn();
            var box = MonoSingleton<ActBlindBoxMgr>.Instance;
            PressIcon("blindBox");
            ActBlindBoxMain main = null;
            Assert.True(Engine.RunUntil(() => (main = Object.FindObjectOfType<ActBlindBoxMain>()) != null && box.blindBoxInfoResult != null, 10, paced: true));
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>());
            Assert.Equal(GameServer.CardGameServer.BlindBoxKeys, box.blindBoxInfoResult.blindBoxItemCount);
            long chips = FeatureMailTests.Chips();

            FeatureMailTests.PressButton(main, "btn_open");
            ActBlindBoxDrawUI draw = null;
            Assert.True(Engine.RunUntil(() => (draw = Object.FindObjectOfType<ActBlindBoxDrawUI>()) != null, 5, paced: true));
            Assert.False(main.m_btn_open_MButton.gameObject.activeSelf);

            // The player touches the boxes where the last one stands on the screen (the boxes' art is missing: they stand together).
            Transform last = draw.m_Bone001_Transform.Find("MH_015").GetChild(0);
            var touch = new UnityEngine.EventSystems.PointerEventData(null) { position = box.GetCamera().WorldToScreenPoint(last.Find("manghe/pot_l").position) };
            var mask = EventTriggerListener.GetListener(draw.m_mask_GameObject);
            mask.OnPointerDown(touch);
            mask.OnPointerUp(touch);
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 10, paced: true));
            var prize = box.blindBoxOpenResult.rewards.Single();
            Assert.Equal((long)prize.count, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.Contains(GameServer.CardGameServer.BlindBoxSlots - 1, box.blindBoxInfoResult.openIndex);
            Assert.Equal(0, box.blindBoxInfoResult.blindBoxItemCount);
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + prize.count, 5, paced: true));

            // The prize closed, the boxes left are touched again, without a key: the purchase opens, nothing is opened.
            var popup = DDZUIMgr.Instance.GetWindowView<UIRewardPopupsView>();
            Button ok = popup.GetComponentsInChildren<Button>(true).First(b => b.name == "btn_ok");
            Assert.True(Engine.RunUntil(() => ok.gameObject.activeInHierarchy, 5, paced: true));
            ok.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 5, paced: true));
            var opened = box.blindBoxOpenResult;
            Transform next = draw.m_Bone001_Transform.Find("MH_014").GetChild(0);
            touch.position = box.GetCamera().WorldToScreenPoint(next.Find("manghe/pot_l").position);
            mask.OnPointerDown(touch);
            mask.OnPointerUp(touch);
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<ActBlindBoxBuy>(), 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Assert.Same(opened, box.blindBoxOpenResult);
            Assert.Equal(chips + prize.count, UserData.Instance.chip);
        }

        /// <summary>
        /// From the card games' start, signed in: the video collection opens with the server's categories and videos, the
        /// first video is made ready in the player, and its play button plays it to its end (the button comes back).
        /// </summary>
        [Fact]
        public void TheVideoCollectionPlaysAVideoToItsEnd()
        {
            EndgameTests.StartSignedIn();
            // Nothing in the tree opens the video collection.
            DDZUIMgr.Instance.OpenWindow<UIVideoCollectionView>();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIVideoCollectionView>(), 5, paced: true));
            var view = DDZUIMgr.Instance.GetWindowView<UIVideoCollectionView>();
            Text name = view.transform.Find("ContentRoot/LeftNode/tittleNode/videoName").GetComponent<Text>();
            Assert.True(Engine.RunUntil(() => name.text == GameServer.CardGameServer.Videos[0].name, 5, paced: true));
            Assert.Equal(2, view.transform.Find("ContentRoot/Right/RightTab/Viewport/RightGroup").childCount);

            var player = Object.FindObjectOfType<UIVideoClickPlayView>();
            var video = player.transform.Find("ContentRoot/VideoPlayer").GetComponent<UnityEngine.Video.VideoPlayer>();
            Button play = player.transform.Find("ContentRoot/PlayBtn").GetComponent<Button>();
            Engine.RunUntil(() => false, 0.5f, paced: true);
            // The press acts once its click sound is over.
            play.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => video.isPlaying, 2, paced: true));
            Assert.False(play.gameObject.activeSelf);
            Assert.True(Engine.RunUntil(() => !video.isPlaying && play.gameObject.activeSelf, 5, paced: true));
            Assert.Equal(video.length, video.time);
        }

        /// <summary>
        /// From the card games' start, signed in: the seasonal events' collection opens with the events the server lists, one
        /// button each, and each event's window in turn. The puzzle sign-in's button opens its window with the server's pieces,
        /// today's piece is claimed (its reward pops up) and a second claim the same day is refused. The Bajie wheel's button
        /// opens the wheel (UIBajieTurnTableView) with the server's cells; its single draw, on the player's raffle coin, runs
        /// the ring to the cell the server picked, whose coins pop up and are paid; a draw with no coin left is refused and
        /// offers the coins' pack (UIFestivalZPBuy). The four-beasts wheel's button opens its window (UISIXiangMain) on the
        /// server's plate. The monopoly button opens its window (UIDFWMainView) on the server's map; a roll on the player's
        /// dice moves the player and pays the cell, a roll with no dice left is refused. The battle pass's button gives its
        /// manager the server's pass at the player's level; its first level's free reward is claimed, the second is refused.
        /// </summary>
        [Fact]
        public void TheSeasonalEventsOpenInTurnAndEachGivesItsRewardOnce()
        {
            EndgameTests.StartSignedIn();
            PressIcon("activityCollection");
            Transform buttons = null;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIActivityCollectionView>()
                && (buttons = DDZUIMgr.Instance.GetWindowView<UIActivityCollectionView>().GetComponentInChildren<ActivityCollectionComponent>()?.transform.Find("ContentRoot/Center/Btns")) != null
                && buttons.childCount == 1 + GameServer.CardGameServer.ActivityEvents.Length, 5, paced: true));

            buttons.GetChild(1).GetComponent<UISoundButton>().onClick.Invoke();
            var puzzle = Singleton<ActivityPuzzleMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIActivityPuzzleView311>(), 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.PuzzlePieces, puzzle.puzzleInfo.pieces.Count);
            Assert.True(puzzle.puzzleInfo.todayCanReceive);

            var view = DDZUIMgr.Instance.GetWindowView<UIActivityPuzzleView311>();
            FeatureMailTests.PressButton(view, "btnClaim");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 5, paced: true));
            Assert.Equal(2, puzzle.puzzleInfo.pieces[0].state);
            Assert.Equal(1, puzzle.puzzleInfo.pieces[1].state);
            Assert.False(puzzle.puzzleInfo.todayCanReceive);

            string tip = null;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, (EventCenter.EventStringHandler)(text => tip = text));
            FeatureMailTests.PressButton(view, "btnClaim");
            Assert.Equal("明日才能免费领取拼图块~", tip);

            // The Bajie wheel, the next event, once the piece's reward and the puzzle are closed: its window with the server's cells.
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            DDZUIMgr.Instance.CloseWindow<UIActivityPuzzleView311>();
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 5, paced: true));
            long chips = FeatureMailTests.Chips();
            buttons.GetChild(1 + System.Array.IndexOf(GameServer.CardGameServer.ActivityEvents, "ba_jie_zhuan_pan")).GetComponent<UISoundButton>().onClick.Invoke();
            var wheel = MonoSingleton<BajieTurnTableMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIBajieTurnTableView>() && wheel.BajieTurnTableBasePackageResult != null, 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.BajieGrids, wheel.BajieTurnTableBasePackageResult.grids.Select(g => g.count));

            var wheelView = DDZUIMgr.Instance.GetWindowView<UIBajieTurnTableView>();
            FeatureMailTests.PressButton(wheelView, "_hunt1_btn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 15, paced: true));
            var draw = wheel.BajieTurnTableGachaGetPackageResult;
            Assert.Equal(GameServer.CardGameServer.BajieGrids[draw.rewardIndex], UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + GameServer.CardGameServer.BajieGrids[draw.rewardIndex], 5, paced: true));
            Assert.Equal(0, UserData.Instance.raffleCoin);

            // No coin left: the draw is refused and the coins' pack is offered (billing answers unpaid).
            FeatureMailTests.PressButton(wheelView, "_hunt1_btn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFestivalZPBuy>(), 5, paced: true));
            Assert.Equal(2, wheel.BajieTurnTableGachaGetPackageResult.code);

            // The four-beasts wheel, the next event: its window with the server's plate.
            DDZUIMgr.Instance.CloseWindow<UIFestivalZPBuy>();
            DDZUIMgr.Instance.CloseWindow<UIBajieTurnTableView>();
            Engine.RunUntil(() => false, 0.5f, paced: true);
            buttons.GetChild(1 + System.Array.IndexOf(GameServer.CardGameServer.ActivityEvents, "si_xiang_zhuan_pan")).GetComponent<UISoundButton>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISIXiangMain>(), 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.SiXiangSlotChips, Singleton<SiXiangZhuanPanMgr>.Instance.MainData.plateInfo.bottomChips);
            // The plate shows the slots from the pointer's, the first (slot 0) under it.
            var slot = DDZUIMgr.Instance.GetWindowView<UISIXiangMain>().m_gift_RectTransform.GetChild(0).GetComponent<SIXiangMain_table_item>();
            Assert.Equal(GameCommon.ConvertLongNum2DisplayStr(GameServer.CardGameServer.SiXiangSlotChips[0]), slot.m_animalText_Text.text);

            // The monopoly board, the last event: its window on the server's map; a roll on the player's dice moves the
            // player and pays the cell landed on, a roll with no dice left is refused.
            DDZUIMgr.Instance.CloseWindow<UISIXiangMain>();
            Engine.RunUntil(() => false, 0.5f, paced: true);
            buttons.GetChild(1 + System.Array.IndexOf(GameServer.CardGameServer.ActivityEvents, "monopoly")).GetComponent<UISoundButton>().onClick.Invoke();
            var board = MonoSingleton<DaFuWengMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIDFWMainView>() && board.dfwMapInfoResult != null, 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.MonopolyGrids, board.dfwMapInfoResult.gridValueList);
            Assert.Equal(GameServer.CardGameServer.MonopolyDice, board.dfwMapInfoResult.diceCount);
            chips = FeatureMailTests.Chips();
            // No press in the tree rolls the plain dice (the dice view's press rolls the chosen points, ctrlDice).
            board.SendUseDiceInfo(board.dfwMapInfoResult.mapType, "dice");
            Assert.True(Engine.RunUntil(() => board.dfwUseDiceInfoResult != null, 5, paced: true));
            int landed = board.dfwUseDiceInfoResult.location;
            Assert.Equal(board.dfwUseDiceInfoResult.dicePoint, landed);
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == chips + GameServer.CardGameServer.MonopolyGrids[landed], 5, paced: true));
            Assert.Equal(0, board.dfwMapInfoResult.diceCount);
            tip = null;
            board.SendUseDiceInfo(board.dfwMapInfoResult.mapType, "dice");
            Assert.True(Engine.RunUntil(() => tip == GameServer.CardGameServer.MonopolyNoDice, 5, paced: true));
            Assert.Equal(landed, board.dfwUseDiceInfoResult.location);

            // The battle pass: its button opens the window of the server's period at the player's level (level 1 reached, level
            // 2 locked); the first level's free reward is claimed through its row's button and pops up, the second, not
            // reached, is refused.
            var pass = MonoSingleton<FireBattlePassMgr>.Instance;
            DDZUIMgr.Instance.CloseWindow<UIDFWMainView>();
            Engine.RunUntil(() => false, 0.5f, paced: true);
            buttons.GetChild(1 + System.Array.IndexOf(GameServer.CardGameServer.ActivityEvents, "battle_pass")).GetComponent<UISoundButton>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIXiandanBattlePassView312>(), 5, paced: true));
            Assert.Equal(GameServer.CardGameServer.FirePassPeriod, pass.fireBattlePassRewardPackageResult.periodId);
            Assert.Equal(1, pass.GetCurrentLevel());
            ItemRewardFirePass Row(int level) => DDZUIMgr.Instance.GetWindowView<UIXiandanBattlePassView312>().GetComponentsInChildren<ItemRewardFirePass>()
                .SingleOrDefault(r => r.m_levelTxt_Text.text == pass.GetNodeExp(level - 1).ToString());
            Assert.True(Engine.RunUntil(() => Row(2)?.m_LockImg_GameObject.activeSelf == true, 5, paced: true));
            Assert.False(Row(1).m_LockImg_GameObject.activeSelf);
            // Each row's free reward button (its eventID 1, as the prefab sets it).
            void Claim(int level) => Row(level).GetComponent<UIRuntimeComponents>().ButtonList.First(b => b != null && b.eventID == 1)
                .OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            // A button just shown takes no press for its click cooldown (MButton.ClickedCDTime).
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Claim(1);
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFireBattlePassRewardPopups>() && pass.GetFreeLevelReward(1).recvStat[0] == 1, 5, paced: true));
            Claim(2);
            Assert.True(Engine.RunUntil(() => tip == GameServer.CardGameServer.FirePassLocked, 5, paced: true));
            Assert.Equal(0, pass.GetFreeLevelReward(2).recvStat[0]);
        }

        /// <summary>
        /// The player presses the lobby's activity icon of that name, once the lobby shows it (the hall info's icon layout); the
        /// server's unlocked answer opens the icon's window through its manager (UILobbyView.CheckLobbyIconLockCallBack).
        /// </summary>
        internal static void PressIcon(string name)
        {
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            LobbyActivityIconSingle icon = null;
            Assert.True(Engine.RunUntil(() => (icon = lobby.GetComponentsInChildren<LobbyActivityIconSingle>(true).FirstOrDefault(i => i.name == name)) != null, 5, paced: true));
            icon.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>The player presses the lobby's button of that name.</summary>
        static void Press(string name)
        {
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            lobby.GetComponentsInChildren<Button>(true).First(b => b.name == name).onClick.Invoke();
        }
    }
}
