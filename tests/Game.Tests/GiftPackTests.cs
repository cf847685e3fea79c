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
    public class GiftPackTests : EngineTest, IDisposable
    {
        /// <summary>Each test leaves the card games, so that no reply still under way reaches the next test's start.</summary>
        void IDisposable.Dispose()
        {
            EndgameTests.Leave();
            Engine.Reset();
        }

        readonly List<string> tips = new List<string>();
        int failed;

        /// <summary>
        /// From the card games' start, signed in: the gift packs bought for money, each from its lobby icon. The infinite-coin
        /// offer shows its three packs; the first's buy ends unpaid through the billing service. The shake gift's shake offers
        /// its pack, whose buy ends unpaid; the shake used, the icon is refused with the server's word. The Monday gift's
        /// buy with its slots not chosen is refused by the window; each slot chosen, its buy ends unpaid. The mystery shop's
        /// pack, the one-fen purchase's, the comeback pack's, the zero-diamond pack's and the gem workshop's booking end
        /// unpaid the same way; a gem booking past the week's limit is refused with the server's word. The hundred flowers'
        /// bundle, for diamonds the player lacks, offers the diamonds for money, which ends unpaid.
        /// </summary>
        [Fact]
        public void TheGiftPacksForMoneyEndUnpaid()
        {
            Start();
            Action chargeFailed = () => failed++;
            Action<string> tip = tips.Add;
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, tip);
            try
            {
                var infinite = Open<UIWXJBGiftView>("infiniteCoin");
                Assert.Equal($"{CardGameServer.InfiniteCoinPacks[0].price}元买它", Find<Text>(infinite, "ContentRoot/root/leftview/btn_buy/txt_price").text);
                Press(infinite, "ContentRoot/root/leftview/btn_buy");
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
                Press(infinite, "ContentRoot/root/btn_x");

                var shake = Open<SharkChargeViewCommon>("douYiDou");
                Press(shake, "ContentRoot/spine/btn_click");
                SharkChargeGiftViewCommon gift = null;
                Assert.True(Engine.RunUntil(() => (gift = Window<SharkChargeGiftViewCommon>()) != null, 10, paced: true));
                Assert.Equal($"{CardGameServer.DydPack.price}元", Find<Text>(gift, "ContentRoot/btn_buy/price").text);
                Press(gift, "ContentRoot/btn_buy");
                Assert.True(Engine.RunUntil(() => failed == 2, 10, paced: true));
                Press(gift, "ContentRoot/btn_x");
                Press(shake, "ContentRoot/btn_x");
                PressIcon("douYiDou");
                Assert.True(Engine.RunUntil(() => tips.Contains(CardGameServer.DydEmptyTip), 5, paced: true));
                Assert.Null(Window<SharkChargeViewCommon>());

                var monday = Open<ZhouYiGiftShopView>("mondayGift");
                Assert.True(Engine.RunUntil(() => Find<Text>(monday, "ContentRoot/bg_img/haohua/btn_buy/Text").text == $"{CardGameServer.MondayGifts[0].price}元购买", 5, paced: true));
                Press(monday, "ContentRoot/bg_img/haohua/btn_buy");
                Assert.Contains("选满4个道具才能购买", tips);
                Assert.Equal(2, failed);
                for (int slot = 1; slot < 4; slot++)
                {
                    Press(monday, $"ContentRoot/bg_img/haohua/item{slot + 1}/add");
                    Assert.True(monday.transform.Find("SelectPanel").gameObject.activeSelf);
                    Press(monday, "SelectPanel/confirm");
                }
                Press(monday, "ContentRoot/bg_img/haohua/btn_buy");
                Assert.True(Engine.RunUntil(() => failed == 3, 10, paced: true));
                Press(monday, "ContentRoot/bg_img/btn_x");

                // The mystery shop's packs come out one by one; a pack's buy ends unpaid. The one-fen purchase's too.
                var mystery = Open<UIMysteryStoreView>("mysteryShopV2");
                Transform pack = null;
                Assert.True(Engine.RunUntil(() => (pack = Enumerable.Range(0, mystery.m_Content_RectTransform.childCount).Select(mystery.m_Content_RectTransform.GetChild)
                    .FirstOrDefault(t => t.gameObject.activeSelf && t.GetComponentsInChildren<Text>(true).Any(x => x.text == $"¥{CardGameServer.MysteryPacks[0].price}"))) != null, 5, paced: true));
                // A button shown takes clicks after its click cooldown (MButton.ClickedCDTime), as a player's press comes.
                Engine.RunUntil(() => false, 1, paced: true);
                pack.GetComponentsInChildren<MButton>(true).First(b => !b.IsClickCallBackEmpty()).onClick.Invoke();
                Assert.True(Engine.RunUntil(() => failed == 4, 10, paced: true));
                DDZUIMgr.Instance.CloseWindow<UIMysteryStoreView>();
                Press(Open<UIOnePurchaseView>("alipay1fengou"), "ContentRoot/Button");
                Assert.True(Engine.RunUntil(() => failed == 5, 10, paced: true));

                // The comeback pack and the zero-diamond pack: their buy buttons end unpaid.
                var comeback = Open<UIChongHuiDianFengView>("topOnceMore");
                Assert.Equal($"{CardGameServer.TopOnceMorePack.price}元", comeback.m_textRMB_buy_Text.text);
                Engine.RunUntil(() => false, 1, paced: true);
                Find<MButton>(comeback, "btn_buy").onClick.Invoke();
                Assert.True(Engine.RunUntil(() => failed == 6, 10, paced: true));
                Find<MButton>(comeback, "btn_close").onClick.Invoke();
                var zero = Open<UILingZuanGouView>("zeroDiamondBundle");
                Engine.RunUntil(() => false, 1, paced: true);
                Find<MButton>(zero, "btnBuy").onClick.Invoke();
                Assert.True(Engine.RunUntil(() => failed == 7, 10, paced: true));

                // The gem workshop's booking within the week's limit ends unpaid; one past it is refused with the server's word.
                var gems = Open<UIGemShopView>("gemWorkshop");
                Assert.Equal($"{CardGameServer.GemBookings[0].price}元", gems.m_leftPrice_MText.text);
                Engine.RunUntil(() => false, 1, paced: true);
                Find<MButton>(gems, "leftBuyBtn").onClick.Invoke();
                Assert.True(Engine.RunUntil(() => failed == 8, 10, paced: true));
                // A booking holds the next for five seconds (UIGemShopMgr.SendMsgCanBuyInfo).
                Engine.RunUntil(() => false, 5, paced: true);
                Find<MButton>(gems, "rightBuyBtn").onClick.Invoke();
                Assert.True(Engine.RunUntil(() => tips.Contains(CardGameServer.GemOverLimit), 5, paced: true));
                Assert.Equal(8, failed);

                // The hundred flowers' bundle costs diamonds the player lacks: its buy offers the diamond pack that covers
                // them, whose payment ends unpaid.
                var flowers = Open<UIBhdfGiftView>("bhdfGift");
                Engine.RunUntil(() => false, 1, paced: true);
                Find<MButton>(flowers, "btn_bhdf_buy").onClick.Invoke();
                Text prompt = null;
                Assert.True(Engine.RunUntil(() => (prompt = MonoSingleton<UINoticeTip>.Instance.UIGameObject?.GetComponentsInChildren<Text>(true).FirstOrDefault(t => t.text?.Contains("¥") == true)) != null, 5, paced: true));
                Assert.Contains($"¥<color=#FF0000>{CardGameServer.DiamondPacks[0].price}</color>", prompt.text);
                EndgameTests.Confirm();
                Assert.True(Engine.RunUntil(() => failed == 9, 10, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister(LorsanexEventType.ChargeFailed, chargeFailed);
                EventCenter.Instance.Unregister((int)EEvent.e_ShowTips, tip);
            }
        }

        /// <summary>
        /// From the card games' start, signed in: the top bar's monthly-card button opens the cards with the server's offer;
        /// no card is held (billing answers unpaid), so each button buys its card rather than claiming today's reward, and
        /// the normal card's buy ends unpaid.
        /// </summary>
        [Fact]
        public void TheMonthlyCardIsOfferedAndItsPaymentEndsUnpaid()
        {
            Start();
            FeatureShopTests.Press(DDZUIMgr.Instance.GetWindowView<UILobbyView>().transform, "btn_carefreeRights");
            UIYueKaView cards = null;
            Assert.True(Engine.RunUntil(() => (cards = Window<UIYueKaView>()) != null, 10, paced: true));
            Assert.Equal($"{CardGameServer.MonthlyCards[0].price}元<size=25>(30天)</size>", cards.m_btnTextLeft_Text.text);
            Assert.Equal($"{CardGameServer.MonthlyCards[1].price}元<size=25>(30天)</size>", cards.m_btnTextRight_Text.text);
            Action chargeFailed = () => failed++;
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            try
            {
                // A button shown takes clicks after its click cooldown (MButton.ClickedCDTime), as a player's press comes.
                Engine.RunUntil(() => false, 1, paced: true);
                Find<MButton>(cards, "btnLeft").onClick.Invoke();
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister(LorsanexEventType.ChargeFailed, chargeFailed);
            }
            lock (Host.CardGameStandIns.Server.Requests)
                Assert.DoesNotContain(Host.CardGameStandIns.Server.Requests, r => r.Contains("monthlyCardTodayRewards"));
        }

        /// <summary>
        /// From the card games' start, signed in: the recharge rewards, each from its lobby icon. The accumulated-pay event
        /// opens on its first tier, not reached as nothing is paid: its recharge button opens the store's diamonds. The
        /// cumulative recharge's gift box pays its free reward once, and refuses a second claim. The
        /// surprise bundle's first reward is free: its claim pays its coins, and the next, for diamonds the player lacks,
        /// is refused by the bundle, which offers the diamonds for money instead and asks the server for no reward.
        /// </summary>
        [Fact]
        public void TheRechargeRewardsPayWhatIsReachedOnce()
        {
            Start();
            var accumulated = Open<UIActivityLeiChongView>("accumulatePay");
            Assert.Equal($"活动期间累充<color=#fdff00> {CardGameServer.AccumulatePayTiers[0].pay}元 </color>奖励", accumulated.txtDesc.text);
            Assert.True(accumulated.objChongZhi.activeSelf);
            accumulated.btnChongZhi.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => Window<UIStoreView>() != null, 10, paced: true));
            DDZUIMgr.Instance.CloseWindow<UIStoreView>();
            DDZUIMgr.Instance.CloseWindow<UIActivityLeiChongView>();

            // The cumulative recharge's first gift box: its free reward is paid once a day, a second claim refused with the
            // window's own word.
            var recharge = Open<UICumulativeRechargeView>("cumulativeRecharge");
            MButton free = recharge.GetComponent<UIRuntimeComponents>().ButtonList.First(b => b.name == "box");
            Engine.RunUntil(() => false, 1, paced: true);
            free.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>()
                && UserData.Instance.chip == CardGameServer.StartingChips + CardGameServer.RechargeBoxes[0].freeCoins, 10, paced: true));
            TakeRewards();
            Action<string> tip = tips.Add;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, tip);
            try
            {
                Engine.RunUntil(() => false, 1, paced: true);
                free.onClick.Invoke();
                Assert.True(Engine.RunUntil(() => tips.Contains("您今日已领取免费奖励，请明日再来"), 5, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister((int)EEvent.e_ShowTips, tip);
            }
            DDZUIMgr.Instance.CloseWindow<UICumulativeRechargeView>();

            var surprise = Open<UIUnLimitedGiftView>("infiniteSurpriseBundle");
            UIUnLimitedGiftItem first = surprise.m_item1_UIUnLimitedGiftItem;
            // A button shown takes clicks after its click cooldown (MButton.ClickedCDTime), as a player's press comes.
            Engine.RunUntil(() => false, 1, paced: true);
            Find<MButton>(first, "Button").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && UIRewardPopupsMgr.Instance.okBtnCallback != null, 10, paced: true));
            Assert.Equal(CardGameServer.SurpriseCoins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            TakeRewards();
            Assert.True(Engine.RunUntil(() => UserData.Instance.chip == CardGameServer.StartingChips + CardGameServer.RechargeBoxes[0].freeCoins + CardGameServer.SurpriseCoins
                && first.m_txtZS_Text.gameObject.activeSelf && first.m_txtZS_Text.text == CardGameServer.SurpriseDiamonds.ToString(), 10, paced: true));

            // Opened again, the bundle's first reward is the next, for diamonds: its claim offers the diamonds for money.
            Engine.RunUntil(() => false, 2, paced: true);
            Find<MButton>(surprise, "BtnClose").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => Window<UIUnLimitedGiftView>() == null, 5, paced: true));
            surprise = Open<UIUnLimitedGiftView>("infiniteSurpriseBundle");
            first = surprise.m_item1_UIUnLimitedGiftItem;
            Assert.True(first.m_txtZS_Text.gameObject.activeSelf);
            int rewards = SurpriseRequests();
            Engine.RunUntil(() => false, 1, paced: true);
            Find<MButton>(first, "Button").onClick.Invoke();
            Text prompt = null;
            Assert.True(Engine.RunUntil(() => (prompt = MonoSingleton<UINoticeTip>.Instance.UIGameObject?.GetComponentsInChildren<Text>(true).FirstOrDefault(t => t.text?.Contains("¥") == true)) != null, 5, paced: true));
            Assert.Contains($"¥<color=#FF0000>{CardGameServer.DiamondPacks[0].price}</color>", prompt.text);
            Assert.Equal(rewards, SurpriseRequests());
        }

        /// <summary>
        /// From the card games' start, signed in: the comeback event, from its lobby icon, opens on its sign-in at the first
        /// day; its claim-all button pays the day's free rewards, after which nothing is left to claim and a second press
        /// asks the server for nothing. The extra rewards stay locked: their unlock is bought for money, which ends unpaid.
        /// The new comeback event's sign-in pays its first day, and refuses the second, not reached, with the server's word.
        /// </summary>
        [Fact]
        public void TheComebackSignInsPayTheDayOnce()
        {
            Start();
            Open<UIUserBackMain>("goBackBundle");
            var back = MonoSingleton<UIUserBackActivityMgr>.Instance;
            UIUserBackSignIn signIn = null;
            Assert.True(Engine.RunUntil(() => (signIn = UnityEngine.Object.FindObjectOfType<UIUserBackSignIn>()) != null && back.curSignInCanGetRewardNum == 2, 10, paced: true));
            MButton claimAll = signIn.GetComponent<UIRuntimeComponents>().ButtonList.First(b => b.name == "get_rewardBtn");
            Engine.RunUntil(() => false, 1, paced: true);
            claimAll.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && back.curSignInCanGetRewardNum == 0
                && UserData.Instance.chip == CardGameServer.StartingChips + 2 * CardGameServer.GoBackDayCoins, 10, paced: true));
            TakeRewards();
            int claims = GoBackClaims();
            Engine.RunUntil(() => false, 1, paced: true);
            claimAll.onClick.Invoke();
            Engine.RunUntil(() => false, 1, paced: true);
            Assert.Equal(claims, GoBackClaims());

            Action chargeFailed = () => failed++;
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            try
            {
                signIn.GetComponent<UIRuntimeComponents>().ButtonList.First(b => b.name == "payBtn").onClick.Invoke();
                Assert.Contains(MonoSingleton<UINoticeTip>.Instance.UIGameObject.GetComponentsInChildren<Text>(true), t => t.text == $"是否{CardGameServer.GoBackUnlock.price}元开启额外奖励");
                EndgameTests.Confirm();
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister(LorsanexEventType.ChargeFailed, chargeFailed);
            }
            DDZUIMgr.Instance.CloseWindow<UIUserBackMain>();

            // The new comeback event opens on its own sign-in: the first day's get button pays it, the second day's, not
            // reached, is refused with the server's word.
            Open<UIUserBackMainNew>("goBackBundleV3");
            UIUserBackSignInNew newSignIn = null;
            Assert.True(Engine.RunUntil(() => (newSignIn = UnityEngine.Object.FindObjectOfType<UIUserBackSignInNew>()) != null
                && newSignIn.transform.Find("m_signIn2_GameObject")?.GetComponent<UserBackSignInItemNew>() != null, 10, paced: true));
            MButton Get(int day) => newSignIn.transform.Find($"m_signIn{day}_GameObject").GetComponent<UIRuntimeComponents>().ButtonList.First(b => b.name == "btn_get");
            Engine.RunUntil(() => false, 1, paced: true);
            Get(1).onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>()
                && UserData.Instance.chip == CardGameServer.StartingChips + 3 * CardGameServer.GoBackDayCoins, 10, paced: true));
            TakeRewards();
            Action<string> tip = tips.Add;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, tip);
            try
            {
                Get(2).onClick.Invoke();
                Assert.True(Engine.RunUntil(() => tips.Contains(CardGameServer.GoBackNotReached), 5, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister((int)EEvent.e_ShowTips, tip);
            }
        }

        /// <summary>Presses the reward window's OK button until the rewards shown, and any queued after them, are taken.</summary>
        static void TakeRewards()
        {
            Assert.True(Engine.RunUntil(() =>
            {
                if (DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>())
                    DDZUIMgr.Instance.GetWindowView<UIRewardPopupsView>().GetComponentsInChildren<Button>(true).First(b => b.name == "btn_ok").onClick.Invoke();
                return !DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && UIRewardPopupsMgr.Instance.showList.Count == 0;
            }, 5, paced: true));
        }

        static int GoBackClaims()
        {
            lock (Host.CardGameStandIns.Server.Requests) return Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("go_back_bundle_v2_login_reward_get"));
        }

        static int SurpriseRequests()
        {
            lock (Host.CardGameStandIns.Server.Requests) return Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("infiniteSurpriseBundleReward"));
        }

        /// <summary>
        /// From the card games' start, signed in: the legend wish's icon opens the decoration store on its tab, with the
        /// server's wish; a wish without wish cards opens the cards' purchase and asks the server for no draw.
        /// </summary>
        [Fact]
        public void TheLegendWishOffersItsCards()
        {
            Start();
            PressIcon("legendWish");
            LegendWishMain wish = null;
            Assert.True(Engine.RunUntil(() => Window<UIStoreDecoration>() != null && (wish = UnityEngine.Object.FindObjectOfType<LegendWishMain>()) != null
                && LegendWishMgr.Instance.legendWishInfoResult != null, 10, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            wish.GetComponent<UIRuntimeComponents>().ButtonList.First(b => b.name == "btn_open1").onClick.Invoke();
            Assert.True(Engine.RunUntil(() => Window<LegendWishBuy>() != null, 5, paced: true));
            lock (Host.CardGameStandIns.Server.Requests)
                Assert.DoesNotContain(Host.CardGameStandIns.Server.Requests, r => r.Contains("legendWishLottery"));
        }

        /// <summary>
        /// From the card games' start, signed in: the role-piece icon opens the decoration store on its tab, with the
        /// server's draw; a draw without draw coins opens the coins' purchase, whose buy, for diamonds the player lacks,
        /// offers the diamond pack, whose payment ends unpaid. Entered again, the card games reach the lobby.
        /// </summary>
        [Fact]
        public void TheRolePieceDrawOffersItsCoins()
        {
            Start();
            PressIcon("rolePieceInfo");
            JiJiaChouJiangMain draw = null;
            Assert.True(Engine.RunUntil(() => Window<UIStoreDecoration>() != null && (draw = UnityEngine.Object.FindObjectOfType<JiJiaChouJiangMain>()) != null
                && JiJiaChouJiangMgr.Instance.MainData != null, 10, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            draw.m_btn_chou_RectTransform.GetChild(0).GetComponent<MButton>().onClick.Invoke();
            JiJiaChouJiangGouMai buy = null;
            Assert.True(Engine.RunUntil(() => (buy = Window<JiJiaChouJiangGouMai>()) != null, 5, paced: true));
            Action chargeFailed = () => failed++;
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            buy.m_ui_btn_buy_UISoundButton.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => MonoSingleton<UINoticeTip>.Instance.UIGameObject?.GetComponentsInChildren<Text>(true).Any(t => t.text?.Contains("¥") == true) == true, 5, paced: true));
            EndgameTests.Confirm();
            Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));

            EndgameTests.Leave();
            Engine.Reset();
            Start();
        }

        /// <summary>
        /// The card games' start, signed in on an account of the test's own (its rewards and chips its own), the app shell
        /// naming the game it entered (to which payment results go).
        /// </summary>
        static void Start([System.Runtime.CompilerServices.CallerMemberName] string account = null)
        {
            EndgameTests.StartSignedIn(account);
            GamePlugin.Manage.Instance.currentGame = GamePlugin.PluginGameType.DDZ;
        }

        /// <summary>Presses the lobby's activity icon of that name.</summary>
        static void PressIcon(string name)
        {
            LobbyActivityIconSingle icon = null;
            Assert.True(Engine.RunUntil(() => (icon = DDZUIMgr.Instance.GetWindowView<UILobbyView>().GetComponentsInChildren<LobbyActivityIconSingle>(true).FirstOrDefault(i => i.name == name)) != null, 5, paced: true));
            icon.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>Presses the lobby's icon of that name and waits for the window it opens.</summary>
        static T Open<T>(string icon) where T : UIBaseView
        {
            PressIcon(icon);
            T window = null;
            Assert.True(Engine.RunUntil(() => (window = Window<T>()) != null, 10, paced: true));
            return window;
        }

        static T Window<T>() where T : UIBaseView => DDZUIMgr.Instance.GetWindowActive<T>() ? DDZUIMgr.Instance.GetWindowView<T>() : null;

        static T Find<T>(Component window, string path) where T : Component => window.transform.Find(path).GetComponent<T>();

        /// <summary>Presses the window's button at that path, as the player does.</summary>
        static void Press(Component window, string path) => Find<Button>(window, path).onClick.Invoke();
    }
}
