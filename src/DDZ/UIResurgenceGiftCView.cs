/*
 * Shows one revive gift offer built from GameFinishGiftMgr's _gameWinData.reviveBundle, a diamond
 * balance button, and an optional hanging tag panel filled from UIBulletinActivityMgr's
 * tomorrowGiftTip values. initView sets up the close and diamond buttons, fills the gift card
 * through RefreshUI and loads the background art. OnAddListener and OnRemoveListener add and
 * remove the pay-success and balance-refresh subscriptions as a pair. A buy click records
 * _curClick, then buys with diamonds, asks the store for a pay method, or buys with money,
 * possibly after a confirmation popup. A pay-success event while _curClick is set closes the
 * window; the close button may instead open a bankruptcy follow-up.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class UIResurgenceGiftCView : DDZ.UI.UIBaseView
    {
        /// <summary>
        /// Hanging tag panel. It is switched on only when tomorrowGiftTip_MaxChip is nonzero;
        /// otherwise it keeps the prefab's state.
        /// </summary>
        private GameObject DDZ_zhaocaishu_libao_diaopai;
        private GameObject caishen_GameObject;
        private Image bg_Image;

        public DDZ.UI.MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;

        public override void initView()
        {
            base.initView();
            Transform m_instance = transform.Find("ContentRoot");

            m_instance.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);

            DDZ_zhaocaishu_libao_diaopai = m_instance.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;

            bg_Image = m_instance.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;
            m_btn_diamond_MButton = m_instance.Find("btn_diamond").GetComponent<DDZ.UI.MButton>();
            m_txtDiamond_Text = m_instance.Find("btn_diamond/_txtDiamond").GetComponent<Text>();
            DDZ.Table.ResurgenceGiftData gData = null;
            // The bundle is read here only to decide the analytics call below. RefreshUI and
            // GetOneGiftData look it up again on their own.
            gData = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle;

            RefreshUI();

            if (gData != null)
            {
                // The resurgence analytics event is sent only when the bundle has upFlag or
                // downFlag set and upDownInfo is present.
                if (gData.upFlag || gData.downFlag)
                {
                    if (gData.upDownInfo != null)
                    {
                        MonoSingleton<GAHelper>.Instance.GAResurgenceGift(gData);
                    }
                }
            }

            // A zero diamond amount hides the diamond slot and centres the coin at x 0. A nonzero
            // amount shows both, with the coin moved to x -46 to sit beside the diamond.
            if (DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                long maxChip = DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                long maxDiamond = DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin/coin_txt").GetComponent<Text>().text = maxChip.ConvertLongNum2DisplayStr();

                if (maxDiamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);
                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond/diamond_txt").GetComponent<Text>().text = maxDiamond.ConvertLongNum2DisplayStr();
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46, -16.4f);
                }

                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);
            }

            caishen_GameObject.gameObject.SetActive(true);
            bg_Image.transform.Find("tip").gameObject.SetActive(true);

            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png");
            GameCommon.LoadImage(m_instance.Find("bg/tittle").GetComponent<Image>(), "UI/Atlas/ResurgenceGift/gift_b_title.png");

            Transform nRectObject = m_instance.transform;

            // Resets ContentRoot to the anchor origin, whatever offset the prefab carries.
            nRectObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            m_btn_diamond_MButton.AddListener(_ => OnbtnBuyDiamond());
        }

        public override void OnAddListener()
        {
            base.OnAddListener();

            // Each Register here is matched by an Unregister in OnRemoveListener. Those calls pass
            // new delegates for the same methods, which C# treats as equal for removal.
            EventCenter.Instance.Register(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
            EventCenter.Instance.Register(1100, new EventCenter.EventNoneHandler(UpdateUserDataInfo));
        }

        public override void OnRemoveListener()
        {
            base.OnRemoveListener();

            EventCenter.Instance.Unregister(UIEventType.UI_GIFT_PAY_SUCCESS, new EventCenter.EventStringHandler(BuySuccess));
            EventCenter.Instance.Unregister(1100, new EventCenter.EventNoneHandler(UpdateUserDataInfo));

            // Clears the tip amounts on teardown so the tag panel is skipped on the next open
            // unless something sets them again.
            DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            DDZ.UI.UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }
        /// <summary>
        /// -1 means no gift purchase is pending. OnClickBuyBtn sets it to the clicked index, and
        /// OnbtnBuyDiamond sets it back to -1, so BuySuccess ignores pay-success events after a
        /// trip to the diamond store.
        /// </summary>
        private int _curClick = -1;
        /// <summary>
        /// On success, logs the charge for the pending gift. When the current buy scene equals
        /// "arena_charge_" plus the room id, it also sends the arena a charge result of 1, then
        /// closes through the success path.
        /// </summary>
        private void BuySuccess(string proId)
        {
            if (_curClick != -1)
            {
                DDZ.Table.ResurgenceGiftProduct giftData = GetOneGiftData(_curClick);
                if (giftData != null)
                {
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("bankruptcy", giftData.productId, giftData.price.ToString());
                }
                if (string.Equals(MonoSingleton<GAHelper>.Instance.GetNewBuyScene(), string.Format("arena_charge_{0}", DDZ.UI.RoomMgr.Instance.curRoomId)))
                {
                    DDZ.UI.DDZArenaMgr.Instance.SendChargeMsg(DDZ.UI.DDZArenaMgr.Instance.arenaChargeInfo.roomId, 1);
                }
                CloseWindowBySuccess();
            }
        }

        /// <summary>
        /// Fills the single gift card at index 0 and binds its buy button. If GetOneGiftData
        /// returns null, the texts keep their prefab values and no show event is sent.
        /// </summary>
        private void RefreshUI()
        {
            int index = 0;
            Transform nRectObject = transform.Find("ContentRoot");
            Transform giftNode = nRectObject.Find("right/gift_0");

            Text priceText = giftNode.Find($"buy_btn/price").GetComponent<Text>();
            Text priceDiamondText = giftNode.Find($"buy_btn/price_diamond").GetComponent<Text>();

            Text DiscountText = giftNode.Find("main/discount/Text").GetComponent<Text>();
            Text ValueText = giftNode.Find("main/content/Text").GetComponent<Text>();
            Text Value2Text = giftNode.Find("main/content/Text2").GetComponent<Text>();

            Transform btnBuyNode = giftNode.Find("buy_btn");
            Button btnBuy = btnBuyNode.GetComponent<Button>();
            // The lambda captures index, so every click buys entry 0.
            btnBuy.onClick.AddListener(() =>
            {
                OnClickBuyBtn(index);
            });

            DDZ.Table.ResurgenceGiftProduct giftData = GetOneGiftData(index);
            if (giftData != null)
            {
                DiscountText.text = string.Format($"<size=38>{giftData.rate}</size>倍");
                ValueText.text = $"{giftData.privilegeChipCount.ConvertLongNum2DisplayStrStore()}";
                Value2Text.text = $"{giftData.chipCount.ConvertLongNum2DisplayStrStore()}";
                // For "exchange" gifts the price is shown in diamonds with
                // ConvertLongNum2DisplayStrNew and the money label is hidden. For every other buy
                // type, the raw price is shown with a currency suffix.
                if (giftData.buyType == "exchange")
                {
                    priceText.gameObject.SetActiveEx(false);
                    priceDiamondText.gameObject.SetActiveEx(true);
                    priceDiamondText.text = $"{giftData.price.ConvertLongNum2DisplayStrNew()}";
                }
                else
                {
                    priceText.gameObject.SetActiveEx(true);
                    priceDiamondText.gameObject.SetActiveEx(false);
                    priceText.text = $"{giftData.price}元";
                }

                MonoSingleton<GAHelper>.Instance.GAGiftShow("bankruptcy", giftData.productId, giftData.price.ToString());
            }

            UpdateUserDataInfo();
        }

        /// <summary>
        /// Returns newProducts[index] only when the bundle exists and holds exactly one product.
        /// With no bundle, no list or any other count, it returns null, which makes RefreshUI skip
        /// filling and OnClickBuyBtn do nothing.
        /// </summary>
        private DDZ.Table.ResurgenceGiftProduct GetOneGiftData(int index)
        {
            DDZ.Table.ResurgenceGiftData gData = null;
            gData = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle;
            if (gData != null && gData.newProducts != null && gData.newProducts.Count == 1)
            {
                return gData.newProducts[index];
            }
            return null;
        }

        /// <summary>
        /// Plays the click sound and records _curClick before any purchase call, so the later
        /// pay-success event can be matched to this gift.
        /// </summary>
        private void OnClickBuyBtn(int index)
        {
            DDZ.Table.ResurgenceGiftProduct giftData = GetOneGiftData(index);
            if (giftData != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _curClick = index;

                if (giftData.buyType == "exchange")
                {
                    // Enough diamonds buys the gift outright. Otherwise the exchange details are
                    // packed into a string and the store is asked for a pay method using price,
                    // balance and isFullPay. Example: price 300 with 120 diamonds takes the
                    // pay-method branch.
                    if (UserData.Instance.diamond >= giftData.price)
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(giftData.buyType, giftData.productId, giftData.price.ToString(), "revive", "1",
                        "", SKProductType.XYNormal);
                    }
                    else
                    {
                        string param = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(giftData.buyType, giftData.productId, giftData.des, giftData.price.ToString()
                            , "", "", "1", "");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(giftData.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop",
                            param);
                    }
                    // The exchange click is logged with an extra pair holding the gift's discount,
                    // after either branch above.
                    MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", giftData.productId, giftData.price.ToString(),
                        new System.Collections.Generic.List<string>() { "param01", giftData.discount.ToString() });
                }
                else
                {
                    // With showConfirmation set, the purchase and its click log happen only in the
                    // popup's confirm callback. The message shows the price and price * 1000
                    // diamonds, so a price of 6 reads 6000.
                    if (MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData.reviveBundle.showConfirmation)
                    {
                        StartCoroutine(LoadUIRechargeTip($"是否用【<color=#FB4949>{giftData.price}</color>元】充值【<color=#FB4949>{giftData.price * 1000}</color>钻石】？\n充值成功后将为您自动购买该礼包",
                            giftData));
                    }
                    else
                    {
                        MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", giftData.productId, giftData.price.ToString());
                        MonoSingleton<StoreMgr>.Instance.BuyProductDirect(giftData.productId, giftData.price.ToString(), "revive", "1",
                            "", SKProductType.XYNormal);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the window after a purchase, then lets QuickStartResPopupMgr run its pending
        /// popups.
        /// </summary>
        private void CloseWindowBySuccess()
        {
            DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIResurgenceGiftCView>();

            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();
        }


        /// <summary>
        /// Close-button path: sound, close and popups first, then an arena charge result of 0 when
        /// the buy scene matches the current room, then the bankruptcy follow-up.
        /// </summary>
        private void CloseWindowOnlyByBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZ.UI.DDZUIMgr.Instance.CloseWindow<UIResurgenceGiftCView>();

            MonoSingleton<QuickStartResPopupMgr>.Instance.QuickStartResPops();

            if (string.Equals(MonoSingleton<GAHelper>.Instance.GetNewBuyScene(), string.Format("arena_charge_{0}", DDZ.UI.RoomMgr.Instance.curRoomId)))
            {
                DDZ.UI.DDZArenaMgr.Instance.SendChargeMsg(DDZ.UI.DDZArenaMgr.Instance.arenaChargeInfo.roomId, 0);
            }
            OpenBankruptWindow();
        }

        private System.Collections.IEnumerator LoadUIRechargeTip(string content, DDZ.Table.ResurgenceGiftProduct data)
        {
            // Waits one frame before starting the prefab load.
            yield return null;
            yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), pref =>
            {
                // The popup is parented under the scene object named "TopLayer". Confirm logs the
                // click, buys directly and destroys the popup; cancel only destroys it.
                var topLayer = GameObject.Find("TopLayer");
                var go = GameObject.Instantiate(pref as GameObject, topLayer.transform);
                var cpttip = go.TryAddComponent<DDZ.UI.UIRechargeTip>();
                cpttip.ShowTip(content, () =>
                  {
                      SoundMgr.Instance.PlayVoice("btn_click_positive");
                      MonoSingleton<GAHelper>.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                      MonoSingleton<StoreMgr>.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1",
                          "", SKProductType.XYNormal);
                      GameObject.Destroy(go);
                      go = null;
                  }, () =>
                  {
                      GameObject.Destroy(go);
                      go = null;
                  });
            });
        }

        /// <summary>
        /// Returns early when there is no win data, when userInfiniteCoinInfo.userState is 3 or 4,
        /// or when bankruptChipState is missing.
        /// </summary>
        private void OpenBankruptWindow()
        {
            DDZ.Table.TableCallGameWin data = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData;
            if (data == null)
                return;

            if (data.@params != null && data.@params.todoTask != null && data.@params.todoTask.@params != null && data.@params.todoTask.@params.userInfiniteCoinInfo != null)
            {
                if (data.@params.todoTask.@params.userInfiniteCoinInfo.userState == 3 ||
                    data.@params.todoTask.@params.userInfiniteCoinInfo.userState == 4)
                    return;
            }

            BankruptChipState bankruptChipStateData = data.bankruptChipState;
            if (bankruptChipStateData == null)
                return;

            bool haveStartupFund = bankruptChipStateData.haveStartupFund;
            bool bankruptWindow = bankruptChipStateData.bankruptWindow;

            // haveStartupFund takes priority: it requests the fund and skips the tip window, even
            // if bankruptWindow is also true.
            if (haveStartupFund)
            {
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            else if (bankruptWindow)
            {
                GameCommon.ColorDebug("devtester say 打开破产推送界面");
                DDZ.UI.DDZUIMgr.Instance.OpenWindow<DDZ.UI.UIStartupFundTipView>();
            }

            // Clearing bankruptChipState after either action keeps a later close from repeating
            // it.
            if (haveStartupFund || bankruptWindow)
                data.bankruptChipState = null;
        }

        private void OnbtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
            _curClick = -1;
        }

        private void UpdateUserDataInfo()
        {
            // Shows the current diamond balance. It runs from RefreshUI and again on each event
            // 1100.
            m_txtDiamond_Text.text = UserData.Instance.diamond.ConvertLongNum2DisplayStr();
        }
    }


}
