/*
 * Shows a one- or two-bundle entry-ticket or chip gift offer read from
 * RuChangKaMgr.entryTicketGiftBundle and drives its purchase. Awake closes the loading view, fills
 * the left and right slots in InitView, and wires every button to OnButtonClick. The buy buttons
 * route through OnClickBuy, which spends diamonds, asks the store for a pay method, or starts a
 * direct purchase, and remembers the bundle in clickGiftdata. A pay-success event carrying that
 * bundle's id closes the window, and the close button also runs the bankrupt or startup-fund
 * follow-up. Analytics calls carry a gift-type name that the subclass swaps, and OnDestroy nulls
 * the manager's bundle list so it is not reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.Table;

namespace DDZ.UI
{
    public class UIGiftRuChangKaZhuanYun : UIBaseView
    {
        public GameObject m_bgB_GameObject;
        public Text m_TextChipLeft_Text;
        public Text m_TextMutilLeft_Text;
        public Image m_ImageIconL_Image;
        public Text m_TextCountL_Text;
        public Text m_TextChipR_Text;
        public Text m_TextRCKR_Text;
        public Image m_ImageIconR_Image;
        public Text m_TextYuanJia_Text;
        public Text m_TextCountR_Text;
        public GameObject m_gift_1_GameObject;
        public GameObject m_yuanJiaNodeLeft_GameObject;
        public Text m_TextYuanJiaLeft_Text;
        public Text m_txtDiamond_Text;
        public GameObject m_btn_diamond_GameObject;
        public GameObject m_diamondGObjLeft_GameObject;
        public Text m_TextRMBCountL_Text;
        public GameObject m_diamondGObjR_GameObject;
        public Text m_TextRMBCountR_Text;
        public GameObject m_gift_0_GameObject;
        public GameObject m_TextBeiShuL_GameObject;
        public GameObject m_TextRuChangKaR_GameObject;
        public GameObject m_TextBeiShuR_GameObject;
        public GameObject m_TextRuChangKaL_GameObject;
        public Text m_TextRCKL_Text;
        public Text m_TextMutilR_Text;
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
        {
            // Binds all 26 fields from successive CurrentObject() calls after Reset(). An `as`
            // cast yields null on a type mismatch, which only surfaces when InitView or
            // UpdateUserDataInfo touches that field.
            UIRuntimeComponents ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            ui.Reset();
            
            m_bgB_GameObject = ui.CurrentObject() as GameObject; 
            m_TextChipLeft_Text = ui.CurrentObject() as Text; 
            m_TextMutilLeft_Text = ui.CurrentObject() as Text; 
            m_ImageIconL_Image = ui.CurrentObject() as Image; 
            m_TextCountL_Text = ui.CurrentObject() as Text; 
            m_TextChipR_Text = ui.CurrentObject() as Text; 
            m_TextRCKR_Text = ui.CurrentObject() as Text; 
            m_ImageIconR_Image = ui.CurrentObject() as Image; 
            m_TextYuanJia_Text = ui.CurrentObject() as Text; 
            m_TextCountR_Text = ui.CurrentObject() as Text; 
            m_gift_1_GameObject = ui.CurrentObject() as GameObject; 
            m_yuanJiaNodeLeft_GameObject = ui.CurrentObject() as GameObject; 
            m_TextYuanJiaLeft_Text = ui.CurrentObject() as Text; 
            m_txtDiamond_Text = ui.CurrentObject() as Text; 
            m_btn_diamond_GameObject = ui.CurrentObject() as GameObject; 
            m_diamondGObjLeft_GameObject = ui.CurrentObject() as GameObject; 
            m_TextRMBCountL_Text = ui.CurrentObject() as Text; 
            m_diamondGObjR_GameObject = ui.CurrentObject() as GameObject; 
            m_TextRMBCountR_Text = ui.CurrentObject() as Text; 
            m_gift_0_GameObject = ui.CurrentObject() as GameObject; 
            m_TextBeiShuL_GameObject = ui.CurrentObject() as GameObject; 
            m_TextRuChangKaR_GameObject = ui.CurrentObject() as GameObject; 
            m_TextBeiShuR_GameObject = ui.CurrentObject() as GameObject; 
            m_TextRuChangKaL_GameObject = ui.CurrentObject() as GameObject; 
            m_TextRCKL_Text = ui.CurrentObject() as Text; 
            m_TextMutilR_Text = ui.CurrentObject() as Text; 
        }


        /// <summary>
        /// This is public so the subclass's button helpers work on the same list. RegisterButton
        /// replaces it with the runtime component's list.
        /// </summary>
        public List<MButton>       ButtonList = new List<MButton>();
        /// <summary>
        /// AddButtonListener clears a button's listeners before adding OnButtonClick, so repeated
        /// registration, as in the subclass, still leaves one handler per button.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents ui = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = ui.ButtonList;
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                var mButton = ButtonList[index];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// Walking backward keeps the remaining indices valid while RemoveButtonListener removes
        /// entries from this same list.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int index = ButtonList.Count - 1; index >= 0; index--)
            {
                var mButton = ButtonList[index];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }
        #region View
        protected override void Awake()
        {
            // Because the loading view is closed first, it is already closed even if a later step,
            // such as an int.Parse in InitView, throws.
            MonoSingleton<UILoadingView>.Instance.CloseLoading();
            base.Awake();
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// Nothing is registered here; the event subscriptions live in OnAddListener and
        /// OnRemoveListener.
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {}


        /// <summary>
        /// Values are matched against each button's integer eventID. An id outside 1 to 4 matches
        /// no case, and the click is ignored.
        /// </summary>
        public enum MButtonEventID
        {
            btn_diamond=1,//store/product_type_diamond_title
            MButtonLeft=2,//去购买
            MButtonR=3,//去购买
            MButtonClose=4,
        }
        
        /// <summary>
        /// These are the analytics gift-type names: this class sends GAStringZhuanYun, and the
        /// coin-shortfall subclass sends GAStringBuGou.
        /// </summary>
        public string GAStringBuGou = "jinbibugou";
        public string GAStringZhuanYun = "zhuanyun";
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // Clicks for which the button reports HasBeenClicked() are dropped before any purchase
            // or close starts.
            if (mButton.HasBeenClicked())
                return;
            var clickType = (MButtonEventID)mButton.eventID;
            switch (clickType)
            {
                case MButtonEventID.MButtonLeft:
                    OnClickBuy(0,GAStringZhuanYun);
                    break;
                case MButtonEventID.MButtonR:
                    OnClickBuy(1,GAStringZhuanYun);
                    break;
                case MButtonEventID.MButtonClose:
                    // The window is closed first, and then the bankrupt or startup-fund follow-up
                    // runs, which may apply for a fund or open another window.
                    DDZUIMgr.Instance.CloseWindow<UIGiftRuChangKaZhuanYun>(true);
                    OpenBankruptWindow();
                    break;
                case MButtonEventID.btn_diamond:
                    OnBtnBuyDiamond();
                    break;
            }
        }
        /// <summary>
        /// This starts as an empty gift, so BuySucess and the success analytics can read it before
        /// any purchase. OnClickBuy overwrites it with the last bundle a buy was attempted for.
        /// </summary>
        RuChangKaGift clickGiftdata = new RuChangKaGift();
        /// <summary>
        /// 购买
        /// </summary>
        /// <param name="btnIndex">0,左按钮，1，右按钮</param>
        public void OnClickBuy(int btnIndex,string giftType)
        {
            // Sends the click analytics first, then buys according to buy_type. A buy_type other
            // than exchange or direct sends nothing to the store but still becomes clickGiftdata.
            void buyFunc(RuChangKaGift bundle,string e)
            {
                //埋点：点击购买
                MonoSingleton<GAHelper>.Instance.GAGiftChargeClick(e, bundle.id, bundle.price);
                if (bundle.buy_type.Equals("exchange"))
                {
                    // For the pay amount, a flexibleChip bundle passes its own price (price "60"
                    // gives "60"), and any other exchange bundle passes "1".
                    string ssPayAmount = bundle.clientParams.entryBundleType.Equals("flexibleChip") ? bundle.price : "1";
                    // price must parse as an int or int.Parse throws here. With 100 diamonds and
                    // price "60", the request goes straight to BuyProduct. With 40 diamonds, the
                    // else branch builds the product info string and asks the store for a pay
                    // method, passing the price and the current balance.
                    if (UserData.Instance.diamond >= int.Parse(bundle.price))
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(bundle.buy_type, bundle.id, bundle.price, bundle.name, ssPayAmount, "");
                    }
                    else
                    {
                        string productInfoStr = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(
                            bundle.buy_type, bundle.id, bundle.name, bundle.price, bundle.pic, "", ssPayAmount, "");
                        MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(int.Parse(bundle.price), UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", productInfoStr);
                    }
                }
                else if (bundle.buy_type.Equals("direct"))
                {
                    // Direct purchases always pass "1" as the pay amount and never check the
                    // diamond balance.
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(bundle.buy_type, bundle.id, bundle.price, bundle.name, "1","");
                }
                
                // This is set after the request is sent, so a later success event with this id is
                // matched by BuySucess.
                clickGiftdata = bundle;
            }

            var count = MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle.Count;
            // With one bundle, both buttons buy it regardless of btnIndex. With two bundles, index
            // 0 buys the first and index 1 the second. Other indexes, and counts other than 1 or
            // 2, do nothing.
            switch (count)
            {
                case 1:
                    RuChangKaGift singleBundle = MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle[0];
                    buyFunc(singleBundle, giftType);
                    break;
                case 2:
                    if (btnIndex == 0)
                    {
                        RuChangKaGift leftBundle = MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle[0];
                        buyFunc(leftBundle, giftType);
                    }
                    else if (btnIndex == 1)
                    {
                        RuChangKaGift rightBundle = MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle[1];
                        buyFunc(rightBundle, giftType);
                    }
                    break;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Buttons are detached before ClearGiftData nulls the manager's list. After that, a
            // later InitView finds null and returns early.
            UnRegisterButton();
            ClearGiftData();
        }
        #endregion

        #region event

        public override void OnAddListener()
        {
            // The subclass overrides both this method and OnRemoveListener, so its registrations
            // replace these two. Each pair must register and unregister the same two handlers.
            GARuChangKaShowGift(GAStringZhuanYun);
            EventCenter.Instance.Register(EventCenter.Event.SKClientMessage_PaySucceedRefresh, BuySucess);
            EventCenter.Instance.Register(EventCenter.Event.RefreshHallUserDataInfo, UpdateUserDataInfo);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventCenter.Event.SKClientMessage_PaySucceedRefresh, BuySucess);
            EventCenter.Instance.Unregister(EventCenter.Event.RefreshHallUserDataInfo, UpdateUserDataInfo);
        }

        private void BuySucess(string proId)
        {
            // Only a success for the last bundle a buy was attempted for closes the window;
            // successes for other products are ignored.
            if (clickGiftdata.id == proId)
            {
                GARuChangKaBuyGiftSuccess(GAStringZhuanYun);
                DDZUIMgr.Instance.CloseWindow<UIGiftRuChangKaZhuanYun>(true);
            }
        }
        #endregion
        #region data

        /// <summary>
        /// 初始化UI表现
        /// </summary>
        public void InitView()
        {
            // A null list skips everything, including the diamond balance refresh at the end.
            if (RuChangKaMgr.Instance.entryTicketGiftBundle == null)
                return;
            
            var giftCount = RuChangKaMgr.Instance.entryTicketGiftBundle.Count;            
            // Counts other than 1 and 2 fill no slot and only refresh the diamond balance.
            switch (giftCount)
            {
                case 1:
                    //左边
                    RuChangKaGift bundle = RuChangKaMgr.Instance.entryTicketGiftBundle[0];
                    // The icon falls back to "coin" when the bundle gives no picture name.
                    string textPicName = "coin";
                    if (!string.IsNullOrEmpty(bundle.clientParams.entryBundlePicName))
                    {
                        textPicName = bundle.clientParams.entryBundlePicName;
                    }

                    // With one bundle, chip and flexibleChip bundles fill the left slot and hide
                    // gift_1. Any other entry type fills the right slot and hides gift_0, so the
                    // single offer sits on the side that matches its kind.
                    if (bundle.clientParams.entryBundleType.Equals("chip") || bundle.clientParams.entryBundleType.Equals("flexibleChip"))
                    {
                        m_TextBeiShuL_GameObject.SetActiveEx(true);
                        m_TextRuChangKaL_GameObject.SetActiveEx(false);
                        m_gift_1_GameObject.SetActiveEx(false);
                        m_TextChipLeft_Text.text = bundle.clientParams.entryBundleTitle;//筹码
                        m_TextMutilLeft_Text.text = GameCommon.ConvertLongNum2DisplayStr(bundle.clientParams.entryBundleCount); //倍率
                        GameCommon.LoadImageByItemId(m_ImageIconL_Image, "product", textPicName, "imagePath");
                        // The original-price node starts hidden and reappears only when
                        // originPrice is set.
                        m_yuanJiaNodeLeft_GameObject.SetActiveEx(false);
                        if (bundle.buy_type.Equals("exchange"))
                        {
                            m_diamondGObjLeft_GameObject.SetActiveEx(true);
                            m_TextRMBCountL_Text.gameObject.SetActiveEx(false);
                            // Exchange prices are diamond amounts, parsed as int and formatted for
                            // display. Direct prices are shown as the raw price string with a 元
                            // suffix.
                            m_TextCountL_Text.text = GameCommon.ConvertLongNum2DisplayStr(int.Parse(bundle.price));
                            if (!string.IsNullOrEmpty(bundle.clientParams.originPrice))
                            {
                                m_yuanJiaNodeLeft_GameObject.SetActiveEx(true);
                                m_TextYuanJiaLeft_Text.text = GameCommon.ConvertLongNum2DisplayStr(int.Parse(bundle.clientParams.originPrice));
                            }
                        }
                        else if (bundle.buy_type.Equals("direct"))
                        {
                            m_diamondGObjLeft_GameObject.SetActiveEx(false);
                            m_TextRMBCountL_Text.gameObject.SetActiveEx(true);
                            m_TextRMBCountL_Text.text = bundle.price+ "元";
                            if (!string.IsNullOrEmpty(bundle.clientParams.originPrice))
                            {
                                m_yuanJiaNodeLeft_GameObject.SetActiveEx(true);
                                m_TextYuanJiaLeft_Text.text = bundle.clientParams.originPrice + "元";
                            }
                        }
                    }
                    else
                    {
                        m_TextRuChangKaR_GameObject.SetActiveEx(true);
                        m_TextBeiShuR_GameObject.SetActiveEx(false);
                        m_gift_0_GameObject.SetActiveEx(false);
                        m_TextChipR_Text.text = bundle.clientParams.entryBundleTitle; //入场卡
                        m_TextRCKR_Text.text = GameCommon.ConvertLongNum2DisplayStr(bundle.clientParams.entryBundleCount); //入场卡
                        GameCommon.LoadImageByItemId(m_ImageIconR_Image, "product", textPicName, "imagePath");
                        if (bundle.buy_type.Equals("exchange"))
                        {
                            m_diamondGObjR_GameObject.SetActiveEx(true);
                            m_TextRMBCountR_Text.gameObject.SetActiveEx(false);
                            m_TextCountR_Text.text = GameCommon.ConvertLongNum2DisplayStr(int.Parse(bundle.price));
                            // Unlike the left slot, the right slot has no original-price node to
                            // hide, so an empty originPrice leaves the text blank.
                            m_TextYuanJia_Text.text = string.IsNullOrEmpty(bundle.clientParams.originPrice) ? "" : GameCommon.ConvertLongNum2DisplayStr(int.Parse(bundle.clientParams.originPrice));
                        }
                        else if (bundle.buy_type.Equals("direct"))
                        {
                            m_diamondGObjR_GameObject.SetActiveEx(false);
                            m_TextRMBCountR_Text.gameObject.SetActiveEx(true);
                            m_TextRMBCountR_Text.text = bundle.price+ "元";
                            m_TextYuanJia_Text.text = bundle.clientParams.originPrice+"元";
                        }
                    }
                    
                    break;
                case 2:
                    // index maps list position to slot: 0 fills the left side and 1 fills the
                    // right.
                    int index = 0;
                    foreach (RuChangKaGift gift in RuChangKaMgr.Instance.entryTicketGiftBundle)
                    { 
                        string textPicName2 = "coin";
                        if (!string.IsNullOrEmpty(gift.clientParams.entryBundlePicName))
                        {
                            textPicName2 = gift.clientParams.entryBundlePicName;
                        }

                        // The entry type only decides which label node is visible and whether the
                        // card-count text is filled. The line after this branch writes the count
                        // into the multiplier text in either case.
                        if (index == 0)
                        {
                            if (gift.clientParams.entryBundleType.Equals("chip") || gift.clientParams.entryBundleType.Equals("flexibleChip"))
                            {
                                m_TextBeiShuL_GameObject.SetActiveEx(true);
                                m_TextRuChangKaL_GameObject.SetActiveEx(false);
                                m_TextMutilLeft_Text.text = GameCommon.ConvertLongNum2DisplayStr(gift.clientParams.entryBundleCount); //倍率
                            }
                            else
                            {
                                m_TextRuChangKaL_GameObject.SetActiveEx(true);
                                m_TextBeiShuL_GameObject.SetActiveEx(false);
                                m_TextRCKL_Text.text = GameCommon.ConvertLongNum2DisplayStr(gift.clientParams.entryBundleCount); //入场卡
                            }
                            m_TextChipLeft_Text.text = gift.clientParams.entryBundleTitle;//筹码
                            m_TextMutilLeft_Text.text = GameCommon.ConvertLongNum2DisplayStr(gift.clientParams.entryBundleCount); //倍率
                            GameCommon.LoadImageByItemId(m_ImageIconL_Image, "product", textPicName2, "imagePath");
                            
                            // This is hidden before the buy_type branch, so a bundle without
                            // originPrice shows no original price on the left.
                            m_yuanJiaNodeLeft_GameObject.SetActiveEx(false);
                            if (gift.buy_type.Equals("exchange"))
                            {
                                m_diamondGObjLeft_GameObject.SetActiveEx(true);
                                m_TextRMBCountL_Text.gameObject.SetActiveEx(false);
                                m_TextCountL_Text.text = GameCommon.ConvertLongNum2DisplayStr(int.Parse(gift.price));
                                if (!string.IsNullOrEmpty(gift.clientParams.originPrice))
                                {
                                    m_yuanJiaNodeLeft_GameObject.SetActiveEx(true);
                                    m_TextYuanJiaLeft_Text.text = GameCommon.ConvertLongNum2DisplayStr(int.Parse(gift.clientParams.originPrice));
                                }
                            }
                            else if (gift.buy_type.Equals("direct"))
                            {
                                m_diamondGObjLeft_GameObject.SetActiveEx(false);
                                m_TextRMBCountL_Text.gameObject.SetActiveEx(true);
                                m_TextRMBCountL_Text.text = gift.price + "元";
                                if (!string.IsNullOrEmpty(gift.clientParams.originPrice))
                                {
                                    m_yuanJiaNodeLeft_GameObject.SetActiveEx(true);
                                    m_TextYuanJiaLeft_Text.text = gift.clientParams.originPrice + "元";
                                }
                            }
                        }
                        else if (index == 1)
                        {
                            // The right slot mirrors the left: the count always lands in the right
                            // multiplier text after this branch. Its original-price text is set
                            // directly instead of toggling a node.
                            if (gift.clientParams.entryBundleType.Equals("chip") || gift.clientParams.entryBundleType.Equals("flexibleChip"))
                            {
                                m_TextBeiShuR_GameObject.SetActiveEx(true);
                                m_TextRuChangKaR_GameObject.SetActiveEx(false);
                                m_TextMutilR_Text.text = GameCommon.ConvertLongNum2DisplayStr(gift.clientParams.entryBundleCount); //倍率
                            }
                            else
                            {
                                m_TextRuChangKaR_GameObject.SetActiveEx(true);
                                m_TextBeiShuR_GameObject.SetActiveEx(false);
                                m_TextRCKR_Text.text = GameCommon.ConvertLongNum2DisplayStr(gift.clientParams.entryBundleCount); //入场卡
                            }

                            m_TextChipR_Text.text = gift.clientParams.entryBundleTitle;//筹码
                            m_TextMutilR_Text.text = GameCommon.ConvertLongNum2DisplayStr(gift.clientParams.entryBundleCount); //倍率

                            GameCommon.LoadImageByItemId(m_ImageIconR_Image, "product", textPicName2, "imagePath");
                            if (gift.buy_type.Equals("exchange"))
                            {
                                m_diamondGObjR_GameObject.SetActiveEx(true);
                                m_TextRMBCountR_Text.gameObject.SetActiveEx(false);
                                // The same int.Parse requirement applies here to price and to any
                                // non-empty originPrice.
                                m_TextCountR_Text.text = GameCommon.ConvertLongNum2DisplayStr(int.Parse(gift.price));
                                m_TextYuanJia_Text.text = string.IsNullOrEmpty(gift.clientParams.originPrice) ? "" : GameCommon.ConvertLongNum2DisplayStr(int.Parse(gift.clientParams.originPrice));
                            }
                            else if (gift.buy_type.Equals("direct"))
                            {
                                m_diamondGObjR_GameObject.SetActiveEx(false);
                                m_TextRMBCountR_Text.gameObject.SetActiveEx(true);
                                m_TextRMBCountR_Text.text = gift.price+ "元";
                                m_TextYuanJia_Text.text = gift.clientParams.originPrice+ "元";
                            }
                        }

                        index++;
                    }
                    break;
            }
            UpdateUserDataInfo();
        }

        /// <summary>
        /// With two bundles, the show event reports the second bundle's id and price. With any
        /// other count it reports the first, so the list must hold at least one entry when
        /// OnAddListener runs.
        /// </summary>
        public void GARuChangKaShowGift(string name)
        {
            if (MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle.Count == 2)
            {
                MonoSingleton<GAHelper>.Instance.GAGiftShow(name, MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle[1].id, MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle[1].price);
            }
            else
            {
                MonoSingleton<GAHelper>.Instance.GAGiftShow(name, MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle[0].id, MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle[0].price);
            }
        }
        
        /// <summary>
        /// This reports whatever clickGiftdata holds, so it belongs after OnClickBuy has set it, as
        /// in BuySucess after the id match.
        /// </summary>
        public void GARuChangKaBuyGiftSuccess(string name)
        {
            MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess(name, clickGiftdata.id, clickGiftdata.price);
        }
        /// <summary>
        /// This nulls the manager's shared list for every reader, not only this window. InitView
        /// here and the subclass's InitDiffView both treat null as nothing to show.
        /// </summary>
        public void ClearGiftData()
        {
            MonoSingleton<RuChangKaMgr>.Instance.entryTicketGiftBundle = null;
        }
        private void OpenBankruptWindow()
        {
            // Reads the last game-win data held by GameFinishGiftMgr; without it, nothing happens.
            TableCallGameWin callGameWin = MonoSingleton<GameFinishGiftMgr>.Instance._gameWinData;
            if (callGameWin == null)
                return;

            if (callGameWin.@params != null && callGameWin.@params.todoTask != null &&
                callGameWin.@params.todoTask.@params != null &&
                callGameWin.@params.todoTask.@params.userInfiniteCoinInfo != null)
            {
                // A userInfiniteCoinInfo.userState of 3 or 4 ends the method before the bankrupt
                // state is read. Any missing link in the params chain lets it continue.
                if (callGameWin.@params.todoTask.@params.userInfiniteCoinInfo.userState == 3 ||
                    callGameWin.@params.todoTask.@params.userInfiniteCoinInfo.userState == 4)
                {
                    return;
                }
            }
            BankruptChipState bankruptChipState = callGameWin.bankruptChipState;
            if (bankruptChipState == null)
                return;

            bool haveStartupFund = bankruptChipState.haveStartupFund;
            bool bPushState = bankruptChipState.bankruptWindow;
            // An available startup fund is applied for and takes priority over the push window.
            // Only when there is no fund does bankruptWindow open UIStartupFundTipView.
            if (haveStartupFund)
            {
                MonoSingleton<StartupFundMgr>.Instance.SendApplyStartupFund();
            }
            else if (bPushState)
            {
                GameCommon.ColorDebug("fenrovia say 打开破产推送界面");
                DDZUIMgr.Instance.OpenWindow<UIStartupFundTipView>();
            }

            // Clearing bankruptChipState after acting means a second close with the same game-win
            // data does nothing. If neither flag was set, the state is kept.
            if (haveStartupFund || bPushState)
            {
                callGameWin.bankruptChipState = null;
            }
        }

        protected void OnBtnBuyDiamond()
        {
            MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
        }
        
        /// <summary>
        /// This is also the RefreshHallUserDataInfo handler, so the balance text follows diamond
        /// changes while the window is open. It needs m_txtDiamond_Text to be bound.
        /// </summary>
        protected void UpdateUserDataInfo()
        {
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        #endregion

    }
}
