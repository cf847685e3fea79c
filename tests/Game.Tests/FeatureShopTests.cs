using System;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FeatureShopTests : EngineTest, IDisposable
    {
        /// <summary>Each test leaves the card games, so that no reply still under way reaches the next test's start.</summary>
        void IDisposable.Dispose()
        {
            EndgameTests.Leave();
            Engine.Reset();
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's coin button opens the store on its coin tab with the server's
        /// coin packs, logging no exception; a coin pack costs diamonds the player lacks, so the store offers the diamond
        /// pack that covers them for money; the player takes it and the billing service answers unpaid: the charge fails and
        /// no diamond comes. A gem pack, with no gem, is refused. The first-charge gift pack's buy ends unpaid the same way.
        /// </summary>
        [Fact]
        public void TheStoreOffersCoinsAndItsPaymentEndsUnpaid()
        {
            EndgameTests.StartSignedIn();
            // The app shell names the game it entered, to which the host app's payment results go.
            GamePlugin.Manage.Instance.currentGame = GamePlugin.PluginGameType.DDZ;
            // The store's panels draw their packs as their item's load comes, with no exception on the way.
            var exceptions = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (text, stack, type) => { if (type == LogType.Exception) exceptions.Add(text); };
            Application.logMessageReceived += onLog;
            Transform coins = null;
            try
            {
                Press(DDZUIMgr.Instance.GetWindowView<UILobbyView>().transform, "btn_coin");
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIStoreView>()
                    && (coins = DDZUIMgr.Instance.GetWindowView<UIStoreView>().transform.Find("ContentRoot/Right/node_right/pre_UIStoreCoin/node_scrollviewProduct/Viewport/node_content")).childCount == CardGameServer.CoinPacks.Length, 10, paced: true));
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
            Assert.Empty(exceptions);
            Assert.Equal($"{CardGameServer.CoinPacks[0].coins} coins", coins.GetChild(0).Find("ImageDes/txt_item_desc").GetComponent<Text>().text);

            // The first coin pack's buy button, then the count window's buy button: the player has no diamonds.
            Assert.Equal(0, UserData.Instance.diamond);
            coins.GetChild(0).Find("btn_buy_big/buy_small").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UICountBuyProductsView>(), 5, paced: true));
            DDZUIMgr.Instance.GetWindowView<UICountBuyProductsView>().transform.Find("ContentRoot/BuyProducts").GetComponent<Button>().onClick.Invoke();
            int failed = 0;
            Action chargeFailed = () => failed++;
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            try
            {
                // The shortfall's prompt names the smallest diamond pack that covers it; its confirm pays for it.
                Text prompt = null;
                Assert.True(Engine.RunUntil(() => (prompt = MonoSingleton<UINoticeTip>.Instance.UIGameObject?.GetComponentsInChildren<Text>(true).FirstOrDefault(t => t.text?.Contains("¥") == true)) != null, 5, paced: true));
                Assert.Contains($"¥<color=#FF0000>{CardGameServer.DiamondPacks[0].price}</color>", prompt.text);
                EndgameTests.Confirm();
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister(LorsanexEventType.ChargeFailed, chargeFailed);
            }
            Assert.Equal(0, UserData.Instance.diamond);
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UIStoreView>());

            // The store's gem tab lists the server's gem packs; a pack's buy, with no gem, is refused by the store itself.
            var store = DDZUIMgr.Instance.GetWindowView<UIStoreView>();
            store.toggle_type_gem.onClick.Invoke();
            Transform[] gems = null;
            Assert.True(Engine.RunUntil(() => store.panel_gem.gameObject.activeSelf && (gems = store.panel_gem.GetComponentInChildren<MScrollView>(true)
                .GetComponentsInChildren<UIRuntimeComponents>(true).Select(c => c.transform).Where(t => t.gameObject.activeSelf).ToArray()).Length == CardGameServer.GemPacks.Length, 5, paced: true));
            Assert.Contains(gems[0].GetComponentsInChildren<Text>(true), t => t.text == $"{CardGameServer.GemPacks[0].diamonds} diamonds");
            MButton gemBuy = gems[0].GetComponentsInChildren<MButton>(true).First(b => !b.IsClickCallBackEmpty());
            // A button shown takes clicks after its click cooldown (MButton.ClickedCDTime), as a player's press comes.
            Engine.RunUntil(() => false, 1, paced: true);
            var tips = new System.Collections.Generic.List<string>();
            Action<string> tip = tips.Add;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, tip);
            int storeRequests = Requests("product") + Requests("store");
            try
            {
                gemBuy.onClick.Invoke();
                Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister((int)EEvent.e_ShowTips, tip);
            }
            Assert.Equal("紫宝石不足！请前往预订！", tips[0]);
            Assert.Equal(storeRequests, Requests("product") + Requests("store"));

            // The first-charge gift pack (the lobby's firstChargeV2 icon, open to check_icon_lock): its window offers the
            // pack for its price; its buy button pays for it through the billing service, which answers unpaid again.
            DDZUIMgr.Instance.CloseWindow<UIStoreView>();
            LobbyActivityIconSingle icon = null;
            Assert.True(Engine.RunUntil(() => (icon = DDZUIMgr.Instance.GetWindowView<UILobbyView>().GetComponentsInChildren<LobbyActivityIconSingle>(true).FirstOrDefault(i => i.name == "firstChargeV2")) != null, 5, paced: true));
            icon.GetComponent<Button>().onClick.Invoke();
            UIFirstChargeView gift = null;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIFirstChargeView>()
                && (gift = DDZUIMgr.Instance.GetWindowView<UIFirstChargeView>()).m_PriceText_Text.text == $"{CardGameServer.FirstChargeGift.price} 元", 10, paced: true));
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            try
            {
                FeatureMailTests.PressButton(gift, "BuyButton");
                Assert.True(Engine.RunUntil(() => failed == 2, 10, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister(LorsanexEventType.ChargeFailed, chargeFailed);
            }
            Assert.Equal(0, UserData.Instance.diamond);
        }

        /// <summary>
        /// Each store's top bar leads back where the store was opened from: from the lobby's coin button the bar shows the
        /// player's coins and its close shows the lobby again; its star beans open the decoration store, whose own bar's close
        /// shows the lobby; from the combo-bomb hall's coin button the bar's close shows that hall again, with its rooms.
        /// </summary>
        [Fact]
        public void EachStoresTopBarLeadsBackWhereTheStoreWasOpened()
        {
            EndgameTests.StartSignedIn();
            Transform top = OpenStore(() => Press(DDZUIMgr.Instance.GetWindowView<UILobbyView>().transform, "btn_coin"));
            Assert.Equal(GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip), top.Find("topCoins/btns/btn_coin/txtCoin").GetComponent<Text>().text);
            Press(top, "btn_close");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UILobbyView>() && !DDZUIMgr.Instance.GetWindowActive<UIStoreView>(), 5, paced: true));

            Press(OpenStore(() => Press(DDZUIMgr.Instance.GetWindowView<UILobbyView>().transform, "btn_coin")), "btn_xingdou");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>(), 5, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            Press(FeatureMailTests.Window<UIStoreDecoration>().Find("BgRoot/Top"), "btn_close");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UILobbyView>() && !DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>(), 5, paced: true));

            Transform hall = SecondaryHallButtonTests.Hall(null, "combo_bomb");
            Press(OpenStore(() => FeatureMailTests.PressButton(hall, "_btn_coin")), "btn_close");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UISecondaryHallView>() && !DDZUIMgr.Instance.GetWindowActive<UIStoreView>()
                && FeatureMailTests.Window<UISecondaryHallView>().GetComponentsInChildren<SecondaryHallItem>().Any(), 5, paced: true));
            Assert.Equal("combo_bomb", MonoSingleton<SecondaryHallMgr>.Instance.CurrentPlayMode);
        }

        /// <summary>The store opened by that press, its top bar once it shows.</summary>
        static Transform OpenStore(Action press)
        {
            press();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIStoreView>(), 5, paced: true));
            Engine.RunUntil(() => false, 1, paced: true);
            return FeatureMailTests.Window<UIStoreView>().Find("BgRoot/Top");
        }

        /// <summary>
        /// From the card games' start, signed in: the bag opens on its tab with the player's head frames, the first shown;
        /// its use button wears it (a second press while the wear is under way sends nothing), and the bag shows it worn. Its
        /// props tab lists the player's lucky boxes; using one opens it: its coins come, and the bag holds one less.
        /// </summary>
        [Fact]
        public void TheBagWearsAHeadFrameAndOpensABox()
        {
            EndgameTests.StartSignedIn();
            // The red points, as the lobby asks for them as it opens; then the lobby's bottom bar bag button (OnClickLobbyBag).
            Assert.True(Engine.RunUntil(() => MonoSingleton<RedPointMgr>.Instance.decorationRedInfo != null, 5, paced: true));
            FeatureMailTests.PressBottom("bag");
            var decorations = Singleton<DecorationMgr>.Instance;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIBagMain>() && decorations.showItemInfo.Count == 1
                && decorations.showItemInfo[0].Count == CardGameServer.OwnedHeadFrames.Length, 10, paced: true));
            // The bag's preview of the item shown (the one it adds to its preview object as it wakes).
            var preview = (UIBagOrDecorationPreview_bag)typeof(UIBagMain).GetField("bagOrDecorationPreview", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(DDZUIMgr.Instance.GetWindowView<UIBagMain>());
            Assert.True(preview.m_btn_use_MButton.enabled);

            int sent = Requests("decoration");
            preview.m_btn_use_MButton.onClick.Invoke();
            preview.m_btn_use_MButton.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => decorations.decorationList[CardGameServer.HeadFrameTab].items.Single(i => i.id == CardGameServer.OwnedHeadFrames[0].id).isWore == 1
                && !preview.m_btn_use_MButton.enabled, 5, paced: true));
            Assert.Equal(sent + 1, Requests("decoration"));
            Assert.False(preview.m_touse_GameObject.activeSelf);

            // The props tab (its left tab pressed) lists the player's lucky boxes; a box's use button opens one: its coins
            // pop up and come to the player, and the bag holds one box less; the last one opened, the tab is empty.
            var bag = DDZUIMgr.Instance.GetWindowView<UIBagMain>();
            var props = bag.GetComponentsInChildren<UIBagOrStoreTabItemLeft>(true).Single(t => t.itemData?.defaultChildTabId == CardGameServer.PropTab);
            FeatureMailTests.PressButton(props, "UIBagTabItemLeft");
            long chip = FeatureMailTests.Chips();
            for (int left = CardGameServer.StartingBoxes; left > 0; left--)
            {
                BagPropItem box = null;
                Assert.True(Engine.RunUntil(() => decorations.showItemInfo.Count == 1 && decorations.showItemInfo[0][0].count == left
                    && (box = bag.GetComponentsInChildren<BagPropItem>(true).FirstOrDefault(i => i.name == CardGameServer.LuckyBox.id.ToString() && i.gameObject.activeSelf)) != null, 10, paced: true));
                box.transform.Find("btn_use").GetComponent<Button>().onClick.Invoke();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && UserData.Instance.chip == chip + CardGameServer.BoxCoins, 10, paced: true));
                chip = UserData.Instance.chip;
                DDZUIMgr.Instance.CloseWindow<UIRewardPopupsView>();
            }
            Assert.True(Engine.RunUntil(() => decorations.showItemInfo.Count == 0, 10, paced: true));
        }

        /// <summary>
        /// From the card games' start, signed in: the lobby's avatar opens the profile with the player's record; its rename
        /// button opens the rename window, which refuses an empty name itself, and takes a new one: the server's record
        /// changes and the lobby shows the new name. Its avatar button opens the avatar choice, where another avatar is worn.
        /// </summary>
        [Fact]
        public void TheProfileRenamesThePlayerAndChangesTheAvatar()
        {
            EndgameTests.StartSignedIn();
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            // The hall info the lobby asks for as it opens turns the profile's avatar button on.
            Assert.True(Engine.RunUntil(() => LobbyMgr.Instance.isShowChangeHead, 5, paced: true));
            Press(lobby.transform, "userAvatar");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIPersonalInfoView>(), 10, paced: true));
            var profile = DDZUIMgr.Instance.GetWindowView<UIPersonalInfoView>().GetComponentInChildren<PersonInfoCommon>(true);
            Assert.Equal(UserData.Instance.userId.ToString(), profile.m_id_Text.text);

            // The rename button, shown as the login's hall info leaves it on, asks whether a rename may be made; the window opens.
            Assert.True(profile.m_change_name_GameObject.activeInHierarchy);
            FeatureMailTests.PressButton(profile, "change_name");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<DDZChangeNameView>(), 5, paced: true));
            var rename = DDZUIMgr.Instance.GetWindowView<DDZChangeNameView>().transform;
            InputField field = rename.Find("ContentRoot/InputField").GetComponent<InputField>();
            Button yes = rename.Find("ContentRoot/btn_yes").GetComponent<Button>();
            int sent = Requests("changeName");
            field.text = "";
            yes.onClick.Invoke();
            Engine.RunUntil(() => false, 0.5f);
            Assert.Equal(sent, Requests("changeName"));

            field.text = "Renamed";
            yes.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => UserData.Instance.userName == "Renamed" && !DDZUIMgr.Instance.GetWindowActive<DDZChangeNameView>(), 5, paced: true));
            Assert.Equal("Renamed", lobby.transform.GetComponentsInChildren<Text>(true).First(t => t.name == "txt_userName").text);

            // The avatar button (id selectBtn) opens the avatar choice: the upload, the player's avatars, the worn one
            // selected (it has no change button), and the avatar on sale; a press on the other avatar selects it, and its
            // change button wears it.
            FeatureMailTests.PressButton(profile, "selectBtn");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<PersonalInfoSelectHead>(), 5, paced: true));
            Transform choice = DDZUIMgr.Instance.GetWindowView<PersonalInfoSelectHead>().transform.Find("ContentRoot/pre_UIStoreItem");
            Transform heads = choice.Find("node_scrollviewProduct/Viewport/node_content");
            GameObject change = choice.Find("PanelDes/ButtonChange").gameObject;
            Assert.Equal(1 + CardGameServer.OwnedAvatars.Length + 1, heads.childCount);
            Assert.Equal("使用中", heads.GetChild(1).Find("stateText").GetComponent<Text>().text);
            Assert.False(change.activeSelf);
            // The avatar on sale, selected, is bought for star beans: with none, the choice refuses it itself.
            heads.GetChild(3).Find("btn_select_small").GetComponent<Button>().onClick.Invoke();
            GameObject buy = choice.Find("PanelDes/ButtonObtain").gameObject;
            Assert.True(buy.activeSelf);
            var tips = new System.Collections.Generic.List<string>();
            Action<string> tip = tips.Add;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, tip);
            int decorationRequests = Requests("decoration");
            try
            {
                buy.GetComponent<Button>().onClick.Invoke();
            }
            finally
            {
                EventCenter.Instance.Unregister((int)EEvent.e_ShowTips, tip);
            }
            Assert.Equal($"星豆不足 {CardGameServer.AvatarOnSale.stars} 个", Assert.Single(tips));
            Assert.Equal(decorationRequests, Requests("decoration"));
            heads.GetChild(2).Find("btn_select_small").GetComponent<Button>().onClick.Invoke();
            Assert.True(change.activeSelf);
            change.GetComponent<Button>().onClick.Invoke();
            var avatars = Singleton<DecorationMgr>.Instance.decorationList[CardGameServer.AvatarTab];
            Assert.True(Engine.RunUntil(() => avatars.items.Single(i => i.id == CardGameServer.OwnedAvatars[1].id).isWore == 1, 5, paced: true));
        }

        /// <summary>
        /// From the card games' start, signed in: the board's code entry opens the redeem code window, which refuses an
        /// empty code itself; a code is redeemed once: its coins come to the player, and the same code again is refused.
        /// </summary>
        [Fact]
        public void ARedeemCodeIsRedeemedOnce()
        {
            EndgameTests.StartSignedIn();
            // The bottom bar's activity button opens the board; its code entry's tab (activity_anchor_role) shows its one
            // button, which opens the code window.
            FeatureActivityTests.PressBottom("btn_activity");
            Transform tab = null, content = null;
            static Transform Children(Component board, string name) => board?.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name);
            // The tab, once the board has laid it out (its text) and its first tab's content has come (the tabs take no press
            // while a tab's content is asked).
            Assert.True(Engine.RunUntil(() => (tab = Children(DDZUIMgr.Instance.GetWindowView<UIBulletinActivityView>(), "activity_anchor_role")) != null
                && Children(tab, "unselect_wenzi")?.GetComponent<Text>().text == "Redeem code" && Children(tab.parent.GetChild(0), "selected").gameObject.activeSelf
                && Singleton<UIBulletinActivityMgr>.Instance.isCanClickTab, 5, paced: true));
            tab.GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => (content = Children(DDZUIMgr.Instance.GetWindowView<UIBulletinActivityView>(), "rolePieceInfo")) != null && content.gameObject.activeInHierarchy, 5, paced: true));
            Button code = content.Find("ContentRoot").GetComponent<Button>();
            code.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIExchangeCodeView>(), 5, paced: true));
            var view = DDZUIMgr.Instance.GetWindowView<UIExchangeCodeView>();
            int sent = Requests("act");
            view.m_InputContentTxt_InputField.text = "";
            FeatureMailTests.PressButton(view, "exchangeBtn");
            Engine.RunUntil(() => false, 0.5f);
            Assert.Equal(sent, Requests("act"));

            long chip = FeatureMailTests.Chips();
            view.m_InputContentTxt_InputField.text = "WELCOME";
            FeatureMailTests.PressButton(view, "exchangeBtn");
            Assert.True(Engine.RunUntil(() => !DDZUIMgr.Instance.GetWindowActive<UIExchangeCodeView>() && UserData.Instance.chip == chip + 1000, 5, paced: true));

            var tips = new System.Collections.Generic.List<string>();
            Action<string> tip = tips.Add;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, tip);
            try
            {
                code.onClick.Invoke();
                Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIExchangeCodeView>(), 5, paced: true));
                view = DDZUIMgr.Instance.GetWindowView<UIExchangeCodeView>();
                view.m_InputContentTxt_InputField.text = "WELCOME";
                FeatureMailTests.PressButton(view, "exchangeBtn");
                Assert.True(Engine.RunUntil(() => tips.Count > 0, 5, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister((int)EEvent.e_ShowTips, tip);
            }
            Assert.Equal("WELCOME is redeemed already", tips[0]);
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UIExchangeCodeView>());
            Assert.Equal(chip + 1000, UserData.Instance.chip);
        }

        /// <summary>
        /// From the card games' start, signed in: the match room (the lobby's mode list, then its match button) shows the
        /// player's prize coupon among its prizes; its exchange opens the address form on the server's regions, which
        /// refuses an empty contact itself; the address filled in is kept and shown again in the confirmation, whose
        /// confirm exchanges the coupon at the server ("兑换成功"): the room's prize is then gone, and its exchange is refused.
        /// </summary>
        [Fact]
        public void APrizeCouponIsExchangedForGoodsSentToAnAddress()
        {
            EndgameTests.StartSignedIn();
            // The bag's lists, as the lobby asks for them as it opens.
            Assert.True(Engine.RunUntil(() => MonoSingleton<BagMgr>.Instance.exchangeList?.Any(i => i.id == CardGameServer.PrizeCoupon.id) == true, 10, paced: true));
            // The lobby's mode list entry (heji), then the list's match button.
            EndgameTests.PressEntry("heji");
            mode_btn_common matchMode = null;
            Assert.True(Engine.RunUntil(() => (matchMode = UnityEngine.Object.FindObjectsOfType<mode_btn_common>().FirstOrDefault(m => m.m_modeName_TextMeshProUGUI.text == "match")) != null, 5, paced: true));
            Engine.RunUntil(() => false, 0.5f, paced: true);
            matchMode.GetComponent<UIRuntimeComponents>().ButtonList.Single(b => b.eventID == 1).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            MatchRoomExhangeItem prize = null;
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIMatchRoomView>()
                && (prize = UnityEngine.Object.FindObjectsOfType<MatchRoomExhangeItem>().FirstOrDefault(c => c.gameObject.activeSelf)) != null, 10, paced: true));
            prize.transform.Find("exchangeInfo").GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIExchangeInfoView>(), 10, paced: true));
            Transform form = DDZUIMgr.Instance.GetWindowView<UIExchangeInfoView>().transform.Find("ContentRoot/exchangeReal");
            Assert.True(form.gameObject.activeSelf);

            var tips = FeatureMailTests.Tips();
            form.Find("name").GetComponent<InputField>().text = "";
            Press(form, "btn_confirm");
            Assert.Equal("请输入联系人！", tips.Single());
            Assert.True(DDZUIMgr.Instance.GetWindowActive<UIExchangeInfoView>());

            form.Find("name").GetComponent<InputField>().text = "Li Lei";
            form.Find("phone").GetComponent<InputField>().text = "13800000000";
            form.Find("detail_address").GetComponent<InputField>().text = "1 Long Road";
            // Each region's choice asks the server for the next region's list.
            for (int level = 1; level <= 3; level++)
            {
                var region = form.Find($"address_select/Dropdown{level}").GetComponent<Dropdown>();
                Assert.True(Engine.RunUntil(() => region.options.Count == 2, 5, paced: true));
                region.value = 1;
            }
            Engine.RunUntil(() => false, 0.5f, paced: true);
            Press(form, "btn_confirm");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIExchangeAddrChange>(), 5, paced: true));
            var confirm = DDZUIMgr.Instance.GetWindowView<UIExchangeAddrChange>();
            Assert.Equal("Li Lei", confirm.m_userName.text);
            Assert.Equal("13800000000", confirm.m_phoneNum.text);
            Assert.Equal(string.Concat(CardGameServer.AddressRegions.Select(r => r.name)) + "1 Long Road", confirm.m_address.text);

            confirm.m_confirmBtn.onClick.Invoke();
            Transform notice = null;
            Assert.True(Engine.RunUntil(() => (notice = MonoSingleton<UINoticeTip>.Instance.UIGameObject?.transform) != null && notice.gameObject.activeSelf
                && notice.Find("Content").GetComponent<Text>().text == "兑换成功", 5, paced: true));
            Assert.True(Engine.RunUntil(() => MonoSingleton<MatchMgr>.Instance.matchHFsesInfoRes.hfInfo.Single().id == 0, 5, paced: true));
            tips.Clear();
            prize.transform.Find("exchangeInfo").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("道具数量不足", tips.Single());
        }

        static int Requests(string cmd)
        {
            lock (Host.CardGameStandIns.Server.Requests) return Host.CardGameStandIns.Server.Requests.Count(r => r.Contains($"\"cmd\":\"{cmd}\""));
        }

        /// <summary>Presses the button of that name under the window, as the player does.</summary>
        internal static void Press(Transform window, string name)
            => window.GetComponentsInChildren<Button>(true).First(b => b.name == name).onClick.Invoke();
    }
}
