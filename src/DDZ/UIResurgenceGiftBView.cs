/*
 * Shows a two-product revive gift after a game, drawn from GameFinishGiftMgr's
 * _gameWinData.reviveBundle. initView fills both product cards through RefreshUI. When
 * UIBulletinActivityMgr holds a nonzero tomorrowGiftTip_MaxChip, it also shows the
 * DDZ_zhaocaishu_libao_diaopai tag, then wires the diamond button. Each buy button calls
 * OnClickBuyBtn with its card index, which stores _curClick so that BuySuccess can report that
 * product. Closing after a purchase or with the close button both run QuickStartResPopupMgr's
 * popups. The close button also reports a cancel to the arena when the buy scene matches, then may
 * start the bankrupt follow-up flow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using DDZ.Table;
using DG.Tweening;
using UnityEngine.UI;

namespace DDZ
{
    public class UIResurgenceGiftBView : UIBaseView
    {
        /// <summary>
        /// Index of the last clicked card, 0 or 1. It stays -1 until a buy button is pressed, and
        /// then GetOneGiftData returns null and BuySuccess skips analytics.
        /// </summary>
        private int _curClick = -1;

        private GameObject DDZ_zhaocaishu_libao_diaopai;
        public override void initView()
        {
            base.initView();

            Transform contentRoot = transform.Find("ContentRoot");
            contentRoot.Find("close_btn").GetComponent<Button>().onClick.AddListener(CloseWindowOnlyByBtn);
            DDZ_zhaocaishu_libao_diaopai = contentRoot.Find("DDZ_zhaocaishu_libao_diaopai").gameObject;
            bg_Image = contentRoot.Find("bg").GetComponent<Image>();
            caishen_GameObject = bg_Image.transform.Find("caishen").gameObject;
            m_btn_diamond_MButton = contentRoot.Find("btn_diamond").GetComponent<DDZ.UI.MButton>();
            m_txtDiamond_Text = contentRoot.Find("btn_diamond/_txtDiamond").GetComponent<Text>();

            ResurgenceGiftData giftData = null;
            giftData = GameFinishGiftMgr.Instance._gameWinData.reviveBundle;

            RefreshUI();
            // Bundle analytics are sent only when the bundle has an up or down flag and upDownInfo
            // is present.
            if (giftData != null)
            {
                if (giftData.upFlag || giftData.downFlag)
                {
                    if (giftData.upDownInfo != null)
                    {
                        GAHelper.Instance.GAResurgenceGift(giftData);
                    }
                }
            }
            //刷新
            if (UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip != 0)
            {
                // A nonzero coin value is needed to reach here; the diamond value only decides the
                // layout.
                long coin = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip;
                long diamond = UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond;
                DDZ_zhaocaishu_libao_diaopai.transform.Find(string.Format("mask/diaopai/diaopai/diaopai/coin/coin_txt")).GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(coin);
                
                // With no diamond value, the diamond entry is hidden and the coin entry is centred
                // at x 0. With one, the coin entry moves to x -46 to make room beside it. Both
                // keep y at -16.4.
                if (diamond == 0)
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(false);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -16.4f);

                }
                else
                {
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/diamond").gameObject.SetActiveEx(true);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find(string.Format("mask/diaopai/diaopai/diaopai/diamond/diamond_txt")).GetComponent<Text>().text = GameCommon.ConvertLongNum2DisplayStr(diamond);
                    DDZ_zhaocaishu_libao_diaopai.transform.Find("mask/diaopai/diaopai/diaopai/coin").GetComponent<RectTransform>().anchoredPosition = new Vector2(-46, -16.4f);
                }
                DDZ_zhaocaishu_libao_diaopai.SetActiveEx(true);

            }
            caishen_GameObject.gameObject.SetActive(true);
            contentRoot.Find("bg/tip").gameObject.SetActive(true);
            GameCommon.LoadImage(bg_Image, "UI/Atlas/ResurgenceGift/gift_b_bg.png");
            GameCommon.LoadImage(contentRoot.Find("bg/tittle").GetComponent<Image>(), "UI/Atlas/ResurgenceGift/gift_b_title.png");
            contentRoot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            // Opens the store on its diamond page.
            m_btn_diamond_MButton.AddListener((p) =>
            {
                OnbtnBuyDiamond();
            });
        }

        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(CsEvents.SuccessBuyIapByUnifySys, BuySuccess);
            EventCenter.Instance.Register(CsEvents.UpdateInfo, UpdateUserDataInfo);
        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            EventCenter.Instance.Unregister(CsEvents.SuccessBuyIapByUnifySys, BuySuccess);
            EventCenter.Instance.Unregister(CsEvents.UpdateInfo, UpdateUserDataInfo);
            // Clearing these means the tag appears again only if the values are set anew before
            // the next opening.
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxChip = 0;
            UIBulletinActivityMgr.Instance.tomorrowGiftTip_MaxDiamond = 0;
        }

        /// <summary>
        /// Closes on any purchase success event, since proId is never compared; the analytics use
        /// the card stored in _curClick.
        /// </summary>
        private void BuySuccess(string proId)
        {
            ResurgenceGiftProduct giftData = GetOneGiftData(_curClick);
            if (giftData != null)
            {
                GAHelper.Instance.GAGiftChargeSuccess("bankruptcy", giftData.productId, giftData.price.ToString());
            }

            // The arena is told the gift was paid for only when the buy scene equals arena_charge_
            // followed by the current room id, for example arena_charge_5 in room 5.
            if (string.Equals(GAHelper.Instance.GetNewBuyScene(), string.Format("arena_charge_{0}", RoomMgr.Instance.curRoomId)))
            {
                DDZArenaMgr.Instance.SendChargeMsg(DDZArenaMgr.Instance.arenaChargeInfo.roomId, (int)CallGameWinType.CALL_GAME_WIN_PAY_PACKAGE); 
            }

            CloseWindowBySuccess();
        }

        private GameObject caishen_GameObject;
        private Image  bg_Image;
        public DDZ.UI.MButton m_btn_diamond_MButton;
        public Text m_txtDiamond_Text;
        /// <summary>
        /// Fills the gift_0 and gift_1 cards. The loop copies i into index so that each button's
        /// closure keeps its own card number instead of the final loop value. Cards without data
        /// keep their prefab text but still get a listener, which then does nothing because
        /// GetOneGiftData returns null.
        /// </summary>
        private void RefreshUI()
        {
            Transform contentRoot = transform.Find("ContentRoot");
            for (int i = 0; i < 2; i++)
            {
                int index = i;
                Transform target = contentRoot.Find(string.Format("right/gift_{0}", index));
                Text price_Text = target.Find("buy_btn/price").GetComponent<Text>();
                Text price_diamond_Text = target.Find("buy_btn/price_diamond").GetComponent<Text>();
                Text discountNum_Text = target.Find("main/discount/Text").GetComponent<Text>();
                Text chipPrivNum_Text = target.Find("main/content/Text").GetComponent<Text>();
                Text chipNum_Text = target.Find("main/content/Text2").GetComponent<Text>();

                target.Find("buy_btn").GetComponent<Button>().onClick.AddListener(() => { OnClickBuyBtn(index); });
                ResurgenceGiftProduct giftData = GetOneGiftData(index);
                if (giftData != null)
                {
                    // Shows the rate in larger rich text, followed by the multiplier suffix.
                    discountNum_Text.text = string.Format(string.Format("<size=40>{0}</size>倍",
                        giftData.rate));
                    chipPrivNum_Text.text =
                        GameCommon.ConvertLongNum2DisplayStrStore(giftData.privilegeChipCount);
                    chipNum_Text.text = GameCommon.ConvertLongNum2DisplayStrStore(giftData.chipCount);
                    // Exchange products are priced in diamonds and use the diamond price label.
                    // Any other buyType shows a money price with a yuan suffix, for example price
                    // 6 shows 6元.
                    if (giftData.buyType == "exchange")
                    {
                        price_Text.gameObject.SetActiveEx(false);
                        price_diamond_Text.gameObject.SetActiveEx(true);
                        price_diamond_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(giftData.price);
                    }
                    else
                    {
                        price_Text.gameObject.SetActiveEx(true);
                        price_diamond_Text.gameObject.SetActiveEx(false);
                        price_Text.text = string.Format("{0}元", giftData.price);
                    }

                    // The show event is reported on each refresh, and only for the first card.
                    if (index == 0)
                    {
                        GAHelper.Instance.GAGiftShow("bankruptcy", giftData.productId, giftData.price.ToString());
                    }
                }
            }
            UpdateUserDataInfo();
        }

        /// <summary>
        /// Returns a product only when the bundle has exactly two newProducts and index is 0 or 1.
        /// A null bundle or list, any other count, or an index such as the initial -1 gives null.
        /// </summary>
        private ResurgenceGiftProduct GetOneGiftData(int index)
        {
            ResurgenceGiftData giftData = null;
            giftData = GameFinishGiftMgr.Instance._gameWinData.reviveBundle;

            if (giftData != null && giftData.newProducts != null && giftData.newProducts.Count == 2 && index >= 0 && index < 2)
            {
                return giftData.newProducts[index];
            }

            return null;
        }

        /// <summary>
        /// Exchange products are bought outright when the balance covers the price (for example 300
        /// held against 200); otherwise the store is asked for a pay method for the full price.
        /// Both paths then send click analytics with the discount. Money products either show a
        /// confirmation first or buy directly.
        /// </summary>
        private void OnClickBuyBtn(int index)
        {
            ResurgenceGiftProduct giftData = GetOneGiftData(index);
            if (giftData != null)
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                _curClick = index;
                if (giftData.buyType == "exchange")
                {
                    if (UserData.Instance.diamond >= giftData.price)
                    {
                        StoreMgr.Instance.BuyProduct(giftData.buyType, giftData.productId, giftData.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                    }
                    else
                    {
                        string categoryParams = StoreMgr.Instance.GetExchangeProductInfoStr(giftData.buyType, giftData.productId, giftData.des, giftData.price.ToString(), "", "", "1");
                        StoreMgr.Instance.SendReqStoreQueryPayMethod(giftData.price, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", categoryParams);
                    }
                    //钻石购买埋点
                    GAHelper.Instance.GAGiftChargeClick("bankruptcy", giftData.productId, giftData.price.ToString(), new List<string> { "param01", giftData.discount.ToString() });
                }
                else
                {
                    // When showConfirmation is set, the click analytics and the purchase wait for
                    // the player to confirm in the tip, and nothing is sent before that.
                    if (GameFinishGiftMgr.Instance._gameWinData.reviveBundle.showConfirmation)
                    {
                        // The message shows the money price and price × 1000 diamonds, for example
                        // 6 and 6000.
                        StartCoroutine(LoadUIRechargeTip($"是否用【<color=#FB4949>{giftData.price}</color>元】充值【<color=#FB4949>{giftData.price * 1000}</color>钻石】？\n充值成功后将为您自动购买该礼包", giftData));
                        return;
                    }
                    GAHelper.Instance.GAGiftChargeClick("bankruptcy", giftData.productId, giftData.price.ToString());
                    StoreMgr.Instance.BuyProductDirect(giftData.productId, giftData.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
                }
            }
        }

        /// <summary>
        /// Unlike the close button, success sends no arena cancel and does not start the bankrupt
        /// follow-up.
        /// </summary>
        private void CloseWindowBySuccess()
        {
            DDZUIMgr.Instance.CloseWindow<UIResurgenceGiftBView>();
            QuickStartResPopupMgr.Instance.QuickStartResPops();
        }

        private void CloseWindowOnlyByBtn()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            DDZUIMgr.Instance.CloseWindow<UIResurgenceGiftBView>();
            QuickStartResPopupMgr.Instance.QuickStartResPops();
            
            // Uses the same scene match as BuySuccess, but reports a cancelled purchase instead.
            if (string.Equals(GAHelper.Instance.GetNewBuyScene(), string.Format("arena_charge_{0}", RoomMgr.Instance.curRoomId)))
            {
                DDZArenaMgr.Instance.SendChargeMsg(DDZArenaMgr.Instance.arenaChargeInfo.roomId, (int)CallGameWinType.CALL_GAME_WIN_CANCEL_BUY); 
            }

            OpenBankruptWindow();
        }

        /// <summary>
        /// Waits one frame, loads the tip prefab asynchronously and places an instance under the
        /// scene object named TopLayer. Both buttons destroy the tip, and only the confirm button
        /// buys.
        /// </summary>
        IEnumerator LoadUIRechargeTip(string content, ResurgenceGiftProduct data)
        {
            yield return null;
            
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/UIRechargeTip.prefab", typeof(GameObject), (pref) =>
            {
                var topLayer = GameObject.Find("TopLayer");
                GameObject go = GameObject.Instantiate(pref as GameObject, topLayer.transform);
                go.TryAddComponent<UIRechargeTip>().ShowTip(content, () => 
                {
                    SoundMgr.Instance.PlayVoice("btn_click_positive");
                    GAHelper.Instance.GAGiftChargeClick("bankruptcy", data.productId, data.price.ToString());
                    StoreMgr.Instance.BuyProductDirect(data.productId, data.price.ToString(), "revive", "1", "", SKProductType.XYNormal);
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
        /// Stops when there is no win data, when the user's infinite-coin task is in the play-game
        /// or can-claim state, or when bankruptChipState is missing. Otherwise a startup fund is
        /// applied for before the bankrupt window would be opened. When either one acts,
        /// bankruptChipState is cleared, so a later close does not repeat it.
        /// </summary>
        private void OpenBankruptWindow()
        {
           TableCallGameWin gameWin = GameFinishGiftMgr.Instance._gameWinData;
            if (gameWin == null)
            {
                return;
            }

            //如果是打码量没打完的，就不弹出来
            if (gameWin.@params != null && gameWin.@params.todoTask != null &&  
                gameWin.@params.todoTask.@params != null && gameWin.@params.todoTask.@params.userInfiniteCoinInfo != null)
            {
                if(gameWin.@params.todoTask.@params.userInfiniteCoinInfo.userState == (int)ArenaFreeChipUserState.USER_STATE_PLAY_GAME ||
                   gameWin.@params.todoTask.@params.userInfiniteCoinInfo.userState == (int)ArenaFreeChipUserState.USER_STATE_CAN_CLAIM)
                    return;
            }

            BankruptChipState chipState = gameWin.bankruptChipState;
            if (chipState == null)
            {
                return;
            }

            bool haveStartupFund = chipState.haveStartupFund;
            bool bankruptWindow = chipState.bankruptWindow;
            if (haveStartupFund)
            {
                StartupFundMgr.Instance.SendApplyStartupFund();
            }
            else if(bankruptWindow)
            {
                GameCommon.ColorDebug("devuser say 打开破产推送界面");
                DDZUIMgr.Instance.OpenWindow<UIStartupFundTipView>();
            }
            if (haveStartupFund || bankruptWindow)
            {
                gameWin.bankruptChipState = null;
            }
        }

        #region 钻石相关
        private void OnbtnBuyDiamond()
        {
            StoreMgr.Instance.ShowStoreViewInGameOutSide("diamond");
        }
        
        /// <summary>
        /// Bound to CsEvents.UpdateInfo and also called at the end of RefreshUI, so the label shows
        /// the balance from the first frame on.
        /// </summary>
        private void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        #endregion
    }
}
